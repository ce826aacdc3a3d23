// Stand-in for WAF's System.Waf.Applications.IView and ViewModel<TView>: only the members this project calls.
using System.Waf.Foundation;

namespace System.Waf.Applications
{
    /// <summary>
    ///     A view that a view model is bound to.
    /// </summary>
    public interface IView
    {
        object DataContext { get; set; }
    }

    /// <summary>
    ///     View model bound to its view through the view's DataContext.
    /// </summary>
    public abstract class ViewModel<TView> : Model where TView : IView
    {
        protected ViewModel(TView view)
        {
            ViewCore = view;
            view.DataContext = this;
        }

        /// <summary>
        ///     Gets the view.
        /// </summary>
        public object View
        {
            get { return ViewCore; }
        }

        /// <summary>
        ///     Gets the view, typed.
        /// </summary>
        protected TView ViewCore { get; }
    }
}
