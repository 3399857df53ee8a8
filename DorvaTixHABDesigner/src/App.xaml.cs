using System.Windows;
using DorvaTix.LogService;

namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// The designer program: hands the log back end to the LogService, then opens WindowMain.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            Log.Service = DorvaTix.WPFLog.WPFLog.Default;
            base.OnStartup(e);
            new WindowMain().Show();
        }
    }
}
