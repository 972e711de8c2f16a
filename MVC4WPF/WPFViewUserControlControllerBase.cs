/*
 * Controller base for user-control views: it narrows the view contract to IWPFViewUserControl and
 * adds no state of its own, so disposal runs its empty release steps and then hands off to the
 * base class.
 */
namespace MVC4WPF
{
    public abstract class WPFViewUserControlControllerBase<VC> : WPFViewControllerBase<VC>, IWPFControllerUserControl
        where VC : IWPFViewUserControl
    {
        protected WPFViewUserControlControllerBase(VC viewContract)
            : base(viewContract)
        { }


        #region Destruction - Resource Management

        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    if (disposing)
                    {
                        DisposeManagedResourcesForWPFViewUserControlControllerBase();
                    }

                    DisposeUnManagedResourcesForWPFViewUserControlControllerBase();
                }
                catch { }
                finally
                {
                    // Runs in finally so the base still releases the view contract, parent window
                    // and change-event handlers and sets _disposed even if the steps above throw;
                    // the _disposed check then makes repeat calls do nothing.
                    base.Dispose(disposing);
                }
            }
        }

        private void DisposeManagedResourcesForWPFViewUserControlControllerBase()
        {
           
        }

        private void DisposeUnManagedResourcesForWPFViewUserControlControllerBase()
        {
        }

        #endregion
    }
}
