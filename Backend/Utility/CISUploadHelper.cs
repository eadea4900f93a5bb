/*
 * Sends every step's name, result and message to the telemetry service's upload endpoint as one
 * text body. Any exception is logged and turned into a Failure status, so callers never see it
 * thrown.
 */
namespace VDAAssistant.Backend.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;

    using VDAAssistant.Backend.Check;
    using VDAAssistant.Backend.Global;
    using VDAAssistant.Backend.LogFile;
    using VDAAssistant.CommonInterface;

    /// <summary>
    /// Uploads the check results to the telemetry service.
    /// </summary>
    public static class CISUploadHelper
    {
        /// <summary>
        /// Posts a line per step (name, result, message) to {CISServiceUrl}/upload.
        /// </summary>
        public static UploadStatus Upload(IEnumerable<CheckStep> steps)
        {
            try
            {
                // Fields are tab-separated and steps newline-separated, and Result prints as its
                // enum name. For example, two steps give "A\tSuccess\t" and "B\tWarning\tStart is
                // 3; 4 is expected." joined by "\n".
                string results = string.Join("\n", steps.Select(s => s.Name + "\t" + s.Result + "\t" + s.Message));
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    // UploadString sends a POST with the UTF-8 body. A failing HTTP status or an
                    // unreachable host throws, and the catch below handles it.
                    client.UploadString(Variable.CISServiceUrl + "/upload", results);
                }

                return UploadStatus.Success;
            }
            catch (Exception ex)
            {
                FileLog.Instance.Error(ResourceHelper.TranslateMessage("Hint_Exception", ex.Message));
                return UploadStatus.Failure;
            }
        }
    }
}
