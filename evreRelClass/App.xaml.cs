/*
 * Allows one running instance: startup claims a named mutex, and if another process already holds
 * it, shows a warning and exits.
 */
using System;
using System.Threading;
using System.Windows;
using evreRelClassMessage;

namespace evreRelClass
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private Mutex mutex;

        public App()
        {
            this.Startup += new StartupEventHandler(App_Startup);
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            bool ret;
            // Kept in a field so ownership lasts as long as the app runs.
            mutex = new Mutex(true, "ElectronicNeedleTherapySystem", out ret);
            if (!ret)
            {
                HintMessage.Show(HINT.HAVE_RUN);
                System.Environment.Exit(0);
                return;
            }
        }
    }
}
