using System;
using System.Linq;
using System.Windows.Forms;
using Launcher;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Launcher launcher = Launcher.Load("launcher.xml");

            // Autostart without showing the launcher if there is already a config file
            // and the user has enabled passing the -s or --silent on the command line.
            bool silent = args.Contains("-s", StringComparer.OrdinalIgnoreCase) ||
                          args.Contains("--silent", StringComparer.OrdinalIgnoreCase);
            // The flags match case-insensitively. Without an existing config the UI opens so that
            // one can be written.
            if (silent && launcher.ExistsConfigFile())
            {
                // The config is rebuilt from the saved options, and nothing is saved afterwards.
                launcher.LaunchGame();
                return;
            }

            // Start the launcher UI.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LauncherForm(launcher));
        }
    }
}
