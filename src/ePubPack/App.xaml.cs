/*
 * Handles exceptions that reach the WPF dispatcher by showing them in ExceptionViewerDialog, then
 * ends the application with exit code -1.
 */
namespace ePubPack
{
    public partial class App : System.Windows.Application
    {
        private void App_ExceptionHandler(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ExceptionViewerDialog.Show(e.Exception, "An unhandled exception occurred.", "Quit");
            Shutdown(-1);
            e.Handled = true;
        }
    }
}
