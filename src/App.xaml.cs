/*
 * Decides at startup whether this process runs the window UI, runs a command line, or quits
 * because another copy is running. A second copy brings the existing window forward and shuts
 * down. With no arguments it reads settings into the global variables, may send a heartbeat,
 * creates the log and shows the main window. With arguments it passes them to the command-line
 * handler and exits.
 */
namespace VDAAssistant.UI
{
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;

    using VDAAssistant.Backend.CommandLine;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        private void App_Startup(object sender, StartupEventArgs e)
        {
            var proc = Process.GetCurrentProcess();

            // The count includes this process, so at most one match means no other process has the
            // same name.
            bool isFirstInstance = Process.GetProcesses().Count(p => p.ProcessName == proc.ProcessName) <= 1;
            if (!isFirstInstance)
            {
                SystemInfoHelper.ShowExistingWindow();
                if (e.Args.Length != 0)
                {
                    new CommandLineHandler().DisplayInstanceExist();
                }

                this.Shutdown();
                return;
            }

            if (e.Args.Length == 0)
            {
                bool fullyDisableCEIP;
                // TryParse leaves false when a key is missing or not a boolean, so CEIP stays on
                // and remote checks stay off.
                bool.TryParse(ConfigurationManager.AppSettings["FullyDisableCEIP"], out fullyDisableCEIP);
                Backend.Global.Variable.FullyDisableCEIP = fullyDisableCEIP;
                bool remoteCheckEnabled;
                bool.TryParse(ConfigurationManager.AppSettings["RemoteCheckEnabled"], out remoteCheckEnabled);
                Backend.Global.Variable.RemoteCheckEnabled = remoteCheckEnabled;
                Backend.Global.Variable.CISServiceUrl = ConfigurationManager.AppSettings["CISServiceUrl"];
                if (!Backend.Global.Variable.FullyDisableCEIP)
                {
                    CEIPHeartBeatHelper.SendHeartBeat();
                }

                // The log must exist before the window opens, since the view models write errors
                // through FileLog.Instance.
                FileLog.Instance = FileLog.CreateLog();
                CommandLineHandler.DisplayHeader();
                var window = new MetroMainWindow();
                window.Show();
            }
            else
            {
                ((ICommandLine)new CommandLineHandler()).Process(e.Args);
                this.Shutdown();
                // Ends the process with the code that Process stored in ReturnCode.
                Environment.Exit(Backend.Global.Variable.ReturnCode);
            }
        }
    }
}
