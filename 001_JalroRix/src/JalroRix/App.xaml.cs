/*
 * Application startup: after base startup it prepares the database in the application directory,
 * purges old question stats exports and finished local analytics, runs the license check, and only
 * then creates and shows the main window.
 */
using JalroRix.Engine;
using GarriVia;
using System.Windows;
using Sgme.Licensing.Net10;

namespace JalroRix
{
    /// <summary>Interaction logic for App.xaml</summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            FirstRunDatabaseSetup.Ensure(AppContext.BaseDirectory);
            QuestionStatsTracker.PurgeLegacyQuestionStatsExports();
            QuestionStatsTracker.PurgeCompletedLocalAnalytics();
            SgmeLicenseGate.CheckOrExit("sgme-online.xml");

            MainWindow win = new MainWindow();
            MainWindow = win;
            MainWindow.Show();
        }
    }
}
