namespace VDAAssistant.Backend.CQL
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;

    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.Utility;

    /// <summary>
    /// The live session launch: asks the DDC XML service for the application published to the user
    /// and launches it through the Workspace app's session client.
    /// </summary>
    public static class CQLOperation
    {
        /// <summary>
        /// Stores the user's published application in AppName.
        /// </summary>
        /// <returns>"" when it is found, else the text for the error bar</returns>
        public static string GetAppInfo()
        {
            var parameters = Variable.LiveSessionCheckParameters;
            var request = new XElement(
                "AppInfoRequest",
                new XElement("UserName", parameters.IsLoginOtherUser ? parameters.LoginUserName : Environment.UserName),
                new XElement("Password", parameters.IsLoginOtherUser ? parameters.LoginUserPassword : ""));
            try
            {
                string url = string.Format("http://localhost:{0}/AppInfo", int.Parse(parameters.DDCXmlPort));
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    parameters.AppName = XElement.Parse(client.UploadString(url, request.ToString())).Element("App").Value;
                }

                return "";
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // The service refused: its reply says why.
                using (var reader = new StreamReader(ex.Response.GetResponseStream()))
                {
                    string reason = reader.ReadToEnd();
                    return reason.Length > 0 ? reason : ex.Message;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Launches AppName through the session client and waits for it to end.
        /// </summary>
        /// <returns>"" when the client exits with 0, else what went wrong</returns>
        public static string LaunchSession()
        {
            var parameters = Variable.LiveSessionCheckParameters;
            try
            {
                var startInfo = new ProcessStartInfo(parameters.ICAClientPath, "\"" + parameters.AppName + "\"") { UseShellExecute = false };
                using (var process = Process.Start(startInfo))
                {
                    process.WaitForExit();
                    return process.ExitCode == 0 ? "" : ResourceHelper.TranslateMessage("CQL_Launch_Failed", process.ExitCode);
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
