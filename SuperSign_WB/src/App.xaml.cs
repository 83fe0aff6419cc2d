using System.Windows;

namespace SuperSign_WB
{
    /// <summary>
    /// The program; it opens MainWindow.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
