namespace VDAAssistant.Backend.Utility
{
    using System;
    using System.Net;

    using VDAAssistant.Backend.Global;

    /// <summary>
    /// Tells the telemetry service that the program was started.
    /// </summary>
    public static class CEIPHeartBeatHelper
    {
        /// <summary>
        /// Posts the program's version to {CISServiceUrl}/heartbeat.
        /// </summary>
        public static void SendHeartBeat()
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.UploadString(Variable.CISServiceUrl + "/heartbeat", Variable.AppVersion);
                }
            }
            catch (Exception)
            {
                // The heartbeat is sent before the log is created, so a failure ends it quietly.
            }
        }
    }
}
