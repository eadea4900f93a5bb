/*
 * Tests a check-step row's view model: its expand command toggles the details flag, and opening an
 * empty link appends exactly one exception line to the log.
 */
namespace VDAAssistant.Tests
{
    using System.IO;

    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.UI.ViewModels;

    using Xunit;

    public class CheckStepViewModelTests
    {
        [Fact]
        public void ExpandCommandFlipsTheDetails()
        {
            var row = new CheckStepViewModel();

            row.ExpandCommand.Execute(null);
            Assert.True(row.IsExpand);
            row.ExpandCommand.Execute(null);
            Assert.False(row.IsExpand);
        }

        [Fact]
        public void ALinkThatCannotBeOpenedIsLogged()
        {
            // The command's failure path writes through FileLog.Instance, so the shared log must
            // be set first.
            FileLog.Instance = FileLog.CreateLog();
            string log = Path.Combine(Path.GetTempPath(), "RalvoRix_v" + Variable.AppVersion + ".log");
            // Appending an empty string creates the file if it is absent, so the baseline line
            // count can always be read.
            File.AppendAllText(log, "");
            int lines = File.ReadAllLines(log).Length;

            // The live session step's row has no link.
            new CheckStepViewModel().OpenReflinkCommand.Execute("");

            string[] logged = File.ReadAllLines(log);
            // The new line must sit at the old count's index, so it is the only line the command
            // added.
            Assert.Equal(lines + 1, logged.Length);
            Assert.Contains("An exception occurred: ", logged[lines]);
        }
    }
}
