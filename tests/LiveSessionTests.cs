/*
 * Tests the live session path against a local stub service: looking up an application as another
 * user, launching it through the CQL step with stub client programs, uploading results, and
 * sending a heartbeat when nothing is listening. The tests share the static state in Variable, so
 * each one sets the fields it needs. The constructor runs before every test and resets the log,
 * the login user and the application name.
 */
namespace VDAAssistant.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading;

    using VDAAssistant.Backend.Check;
    using VDAAssistant.Backend.CQL;
    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.Backend.Utility;
    using VDAAssistant.CommonInterface;

    using Xunit;

    /// <summary>
    /// Needs the stub server that test.sh starts on port 5080 with the user tester:secret:Notepad.
    /// </summary>
    public class LiveSessionTests
    {
        /// <summary>
        /// Goes four levels up from the test output folder to the stubs folder that holds the fake
        /// client programs.
        /// </summary>
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));

        public LiveSessionTests()
        {
            FileLog.Instance = FileLog.CreateLog();
            var parameters = Variable.LiveSessionCheckParameters;
            parameters.IsLoginOtherUser = true;
            parameters.LoginUserName = "tester";
            // Clearing AppName lets each test see whether GetAppInfo filled it in.
            parameters.AppName = "";
        }

        [Theory]
        [InlineData("secret", "", "Notepad")]
        [InlineData("wrong", "The user name or the password of tester does not match.", "")]
        public void AppInfoAsAnotherUserNeedsTheirPassword(string password, string error, string appName)
        {
            Variable.LiveSessionCheckParameters.DDCXmlPort = "5080";
            Variable.LiveSessionCheckParameters.LoginUserPassword = password;

            // Success returns an empty string and writes the found application name into the
            // parameters. A wrong password returns the error text and leaves AppName empty.
            Assert.Equal(error, CQLOperation.GetAppInfo());
            Assert.Equal(appName, Variable.LiveSessionCheckParameters.AppName);
        }

        [Fact]
        public void AppInfoWithNoServiceReturnsAnError()
        {
            // Nothing is expected to listen on this port, so the lookup must return a non-empty
            // error text.
            Variable.LiveSessionCheckParameters.DDCXmlPort = "5079";

            Assert.NotEmpty(CQLOperation.GetAppInfo());
        }

        [Theory]
        [InlineData("ica-client", "Notepad", CheckStatus.Success)]
        [InlineData("ica-client", "", CheckStatus.Error)]
        [InlineData("missing-client", "Notepad", CheckStatus.Error)]
        public void LiveSessionStepLaunchesTheApplication(string client, string appName, CheckStatus result)
        {
            // Both switches must be on, or the step would be Skipped instead of launched.
            Variable.RemoteCheckEnabled = true;
            Variable.LiveSessionCheckParameters.CQLCheckEnabled = true;
            Variable.LiveSessionCheckParameters.ICAClientPath = Path.Combine(Stubs, client);
            Variable.LiveSessionCheckParameters.AppName = appName;
            // Keeping only the CQL step lets Single() pick it out below.
            var steps = CheckRunner.LoadSteps().Where(s => s.Group == "CQL").ToList();

            CheckRunner.Run(steps, CancellationToken.None);

            Assert.Equal(result, steps.Single().Result);
            // Message is empty exactly when the step succeeded, as RunStep sets it.
            Assert.Equal(result == CheckStatus.Success, steps.Single().Message.Length == 0);
        }

        [Theory]
        [InlineData("http://localhost:5080", UploadStatus.Success)]
        [InlineData("http://localhost:5079", UploadStatus.Failure)]
        public void UploadReportsWhetherTheServiceTookTheResults(string url, UploadStatus status)
        {
            Variable.CISServiceUrl = url;

            Assert.Equal(status, CISUploadHelper.Upload(CheckRunner.LoadSteps()));
        }

        [Fact]
        public void HeartBeatWithNoServiceEndsQuietlyBeforeTheLogExists()
        {
            Variable.CISServiceUrl = "http://localhost:5079";
            // With no log instance the heartbeat must still return without throwing when the
            // service is unreachable.
            FileLog.Instance = null;

            CEIPHeartBeatHelper.SendHeartBeat();
        }
    }
}
