/*
 * Builds a MEF container over this assembly and the one holding the application controller, lets
 * the presentation service set the UI culture, then asks the controller to initialize and run. The
 * application shuts down when initialization fails. On exit the controller is shut down before the
 * container that created it is disposed.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using Scada.WebEngine.Compiler.Applications.Controller;
using Scada.WebEngine.Compiler.Applications.Services;

namespace Scada.WebEngine.Compiler.Presentation
{
    /// <summary>
    ///     The program's start: composes the parts and hands over to the application controller.
    /// </summary>
    public partial class App : Application
    {
        private CompositionContainer _container;
        private IApplicationController _controller;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof (IApplicationController).Assembly),
                new AssemblyCatalog(typeof (App).Assembly));
            // DisableSilentRejection makes a part with an unsatisfied import fail with an
            // exception instead of being quietly left out.
            _container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
            var batch = new CompositionBatch();
            // Exports the container itself, so composed parts can import it.
            batch.AddExportedValue(_container);
            _container.Compose(batch);

            // Runs before the controller and anything it pulls in are created, so elements built
            // afterwards get the culture.
            _container.GetExportedValue<IPresentationService>().InitializeCultures();
            _controller = _container.GetExportedValue<IApplicationController>();
            if (!_controller.Initialize())
            {
                Shutdown();
                return;
            }

            _controller.Run();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _controller?.Shutdown();
            _container?.Dispose();
            base.OnExit(e);
        }
    }
}
