/*
 * Drives the check run end to end through the command-line handler, using registry values seeded
 * through RegistryTest's Seed. Other tests cover CheckRunner's cancellation and worst-result rules
 * and two registry reads of SystemInfoHelper.
 */
namespace VDAAssistant.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using VDAAssistant.Backend.Check;
    using VDAAssistant.Backend.CommandLine;
    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;

    using Xunit;

    public class CheckTests : RegistryTest
    {
        /// <summary>
        /// Console.Out is swapped for a StringWriter so the printed lines can be checked. The
        /// finally block restores the real console even when Process throws, so later tests still
        /// print normally.
        /// </summary>
        private static string RunCommandLine(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                ((ICommandLine)new CommandLineHandler()).Process(args);
            }
            finally
            {
                Console.SetOut(console);
            }

            return output.ToString();
        }

        /// <summary>
        /// The second step expects a Start of 4. A value of 3 gives the mismatch warning, no value
        /// gives the absent warning, and either warning makes the return code 1, while 4 gives 0.
        /// </summary>
        [Theory]
        [InlineData(3, "Warning Start is 3; 4 is expected.", 1)]
        [InlineData(null, "Warning Start is not set; 4 is expected.", 1)]
        [InlineData(4, "Success ", 0)]
        public void CommandLineRunPrintsEachStepAndExitsWithTheOverallResult(object updateStart, string updateLine, int returnCode)
        {
            this.Seed(@"SYSTEM\CurrentControlSet\Services\WSearch", "Start", 4);
            this.Seed(@"SYSTEM\CurrentControlSet\Services\wuauserv", "Start", updateStart);
            this.Seed(@"SYSTEM\CurrentControlSet\Services\Netlogon\Parameters", "DisablePasswordChange", 1);

            // With only -pvs given, the UPM step and the live session step print Skipped.
            string output = RunCommandLine("-check", "-pvs");

            Assert.Contains("1. Windows Search service disabled: Success", output);
            Assert.Contains("2. Windows Update service disabled: " + updateLine, output);
            Assert.Contains("3. Machine account password changes disabled: Success", output);
            Assert.Contains("4. Cached roaming profiles deleted at logoff: Skipped", output);
            Assert.Contains("5. Live session launch: Skipped", output);
            Assert.Equal(returnCode, Variable.ReturnCode);
        }

        [Fact]
        public void UnknownArgumentPrintsTheUsageAndExitsWithMinusOne()
        {
            // An unknown switch stops the run before any step: only the usage is printed and
            // ReturnCode is -1.
            string output = RunCommandLine("-check", "-bogus");

            Assert.Contains("RalvoRix -check [-pvs] [-upm]", output);
            Assert.DoesNotContain("Overall result", output);
            Assert.Equal(-1, Variable.ReturnCode);
        }

        [Fact]
        public void CancelledTokenCancelsEveryStep()
        {
            var steps = CheckRunner.LoadSteps();
            // A token created already cancelled marks every step Cancelled, even steps of disabled
            // groups, because cancellation is checked before the group.
            CheckRunner.Run(steps, new CancellationToken(true));

            Assert.All(steps, s => Assert.Equal(CheckStatus.Cancelled, s.Result));
        }

        [Theory]
        [InlineData(CheckStatus.Cancelled, CheckStatus.Error, CheckStatus.Cancelled)]
        [InlineData(CheckStatus.Error, CheckStatus.Warning, CheckStatus.Error)]
        [InlineData(CheckStatus.Warning, CheckStatus.Skipped, CheckStatus.Warning)]
        [InlineData(CheckStatus.Skipped, CheckStatus.Success, CheckStatus.Success)]
        public void OverallResultTakesTheWorstStep(CheckStatus first, CheckStatus second, CheckStatus overall)
        {
            // In each pair the worse result wins. Skipped with Success gives Success, because
            // Skipped has no rank of its own.
            var steps = new[] { first, second }.Select(r => new CheckStep { Result = r });

            Assert.Equal(overall, CheckRunner.GetOverallResult(steps));
        }

        [Theory]
        [InlineData("Server", true)]
        [InlineData(null, false)]
        public void ServerOSIsReadFromTheInstallationType(string installationType, bool isServer)
        {
            // Only "Server" counts as a server OS, and with null seeded the result is false.
            this.Seed(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "InstallationType", installationType);

            Assert.Equal(isServer, SystemInfoHelper.IsRemoteVDAServerOS());
        }

        [Theory]
        [InlineData("/opt/obrotro/session-client", "/opt/obrotro/session-client")]
        [InlineData(null, "")]
        public void ClientPathIsEmptyWhenTheClientIsAbsent(string clientPath, string expected)
        {
            // With null seeded the path comes back as an empty string, not null.
            this.Seed(@"SOFTWARE\Obrotro\ICA Client", "ClientPath", clientPath);

            Assert.Equal(expected, SystemInfoHelper.GetICAClientPath());
        }
    }
}
