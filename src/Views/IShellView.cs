namespace Scada.WebEngine.Compiler.Applications.Views
{
    using System;
    using System.ComponentModel;
    using System.Waf.Applications;

    /// <summary>
    ///     Interface for the a Shell View.
    /// </summary>
    public interface IShellView : IView
    {
        /// <summary>
        ///     Gets or sets the horizontal position of the window's left edge, relative to the desktop.
        /// </summary>
        double Left { get; set; }

        /// <summary>
        ///     Gets or sets the vertical position of the window's top edge, relative to the desktop.
        /// </summary>
        double Top { get; set; }

        /// <summary>
        ///     Gets or sets the width of the window.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        ///     Gets or sets the minimum width of the window.
        /// </summary>
        double MinWidth { get; set; }

        /// <summary>
        ///     Gets or sets the height of the window.
        /// </summary>
        double Height { get; set; }

        /// <summary>
        ///     Gets or sets the minimum height of the window.
        /// </summary>
        double MinHeight { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the window is maximized.
        /// </summary>
        bool IsMaximized { get; set; }

        /// <summary>
        ///     Occurs when this window is closing.
        /// </summary>
        event CancelEventHandler Closing;

        /// <summary>
        ///     Occurs when this window is closed.
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        ///     Shows the View.
        /// </summary>
        void Show ();

        /// <summary>
        ///     Closes this view.
        /// </summary>
        void Close ();
    }
}
