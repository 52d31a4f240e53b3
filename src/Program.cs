/*
 * Starts the audit tool: it reads settings from the config file, then the command-line arguments,
 * then the defaults, and points file logging at the result. It then runs the audit headless, in a
 * self-starting progress window, or in the main window. Any exception that escapes this path is
 * shown in an exception form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using torlara.libAudit;
using torlara.standalone.gui;

namespace torlara.standalone
{
    public static class Program
    {
        /// <summary>
        /// Shared settings that SilentApplication and FormProgress read and change directly.
        /// </summary>
        internal static readonly RuntimeConfig runtimeConfig = new RuntimeConfig();
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                Thread.CurrentThread.Name = "Entry thread";
                Logger.normal("CyleLio started.");

                ConfigUtil.loadConfigFile();
                runtimeConfig.parseCommandLineArguments(args);
                runtimeConfig.loadDefaultConfiguration();
                // Copied only after all three loading steps, so the logger sees the final setting.
                Logger.fileLog = runtimeConfig.fileLog;

                if (runtimeConfig.silent)
                {
                    // The constructor builds the runner and calls run itself, and no Windows Forms
                    // message loop is started on this path.
                    new torlara.standalone.cli.SilentApplication();
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    if (runtimeConfig.autorun)
                    {
                        // A null owner combined with autorun makes FormProgress start its own
                        // runner.
                        Application.Run(new FormProgress(null));
                    }
                    else
                    {
                        Application.Run(new FormMain());
                    }
                }

                Logger.normal("Program finished.");
            }
            catch (Exception e)
            {
                // Application.Run starts a new message loop just for the error form, since the
                // earlier loop has already exited.
                Application.Run(new FormException(e));
            }
        }
    }
}
