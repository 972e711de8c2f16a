using System.Windows;
using MVC4WPF;
using Nerddinner.Controllers;
using Nerddinner.Views;

namespace Nerddinner
{
    /// <summary>
    /// Nerddinner's start: the main window with its controller, which builds the account and
    /// dinner panels. Created once the dispatcher runs, so model completions reach the UI thread.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            IWPFControllerWindow mainController = new MainController(new MainWindow());
            mainController.ShowView();
        }
    }
}
