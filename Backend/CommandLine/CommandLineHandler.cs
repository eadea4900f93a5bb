namespace VDAAssistant.Backend.CommandLine
{
    using System;
    using System.Threading;

    using VDAAssistant.Backend.Check;
    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;

    /// <summary>
    /// Runs the checks from the command line: RalvoRix -check [-pvs] [-upm].
    /// </summary>
    public class CommandLineHandler : ICommandLine
    {
        /// <summary>
        /// Prints the program's name and version.
        /// </summary>
        public static void DisplayHeader()
        {
            Console.WriteLine(ResourceHelper.TranslateMessage("CommandLine_Header", Variable.AppVersion));
        }

        /// <summary>
        /// Prints that another copy of the program is running.
        /// </summary>
        public void DisplayInstanceExist()
        {
            Console.WriteLine(ResourceHelper.TranslateMessage("CommandLine_Instance_Exist"));
        }

        /// <summary>
        /// Runs every check and leaves the overall result's number in ReturnCode, or prints the
        /// usage and leaves -1 when an argument is unknown.
        /// </summary>
        /// <param name="args">The command-line arguments</param>
        void ICommandLine.Process(string[] args)
        {
            foreach (string arg in args)
            {
                switch (arg)
                {
                    case "-check":
                        break;
                    case "-pvs":
                        Variable.PVSCheckEnabled = true;
                        break;
                    case "-upm":
                        Variable.UPMCheckEnabled = true;
                        break;
                    default:
                        Console.WriteLine(ResourceHelper.TranslateMessage("CommandLine_Usage"));
                        Variable.ReturnCode = -1;
                        return;
                }
            }

            FileLog.Instance = FileLog.CreateLog();
            DisplayHeader();
            var steps = CheckRunner.LoadSteps();
            CheckRunner.Run(steps, CancellationToken.None);
            for (int i = 0; i < steps.Count; i++)
            {
                Console.WriteLine(ResourceHelper.TranslateMessage("CommandLine_Step", i + 1, steps[i].Name, steps[i].Result, steps[i].Message));
            }

            CheckStatus overall = CheckRunner.GetOverallResult(steps);
            Console.WriteLine(ResourceHelper.TranslateMessage("CommandLine_Overall", overall));
            Variable.ReturnCode = (int)overall;
        }
    }
}
