/*
 * Main window whose IsMaximized is mapped onto WindowState.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Scada.WebEngine.Compiler.Applications.Views;

namespace Scada.WebEngine.Compiler.Presentation.Views
{
    /// <summary>
    ///     The program's main window.
    /// </summary>
    [Export(typeof (IShellView))]
    public partial class ShellWindow : Window, IShellView
    {
        public ShellWindow()
        {
            InitializeComponent();
        }

        /// <inheritdoc />
        public bool IsMaximized
        {
            get { return WindowState == WindowState.Maximized; }
            // Setting false restores to Normal, and a minimized window also reads as not
            // maximized.
            set { WindowState = value ? WindowState.Maximized : WindowState.Normal; }
        }
    }
}
