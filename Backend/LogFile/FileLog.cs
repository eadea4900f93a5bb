/*
 * Writes error lines to a log file in the user's temp folder, with the application version in its
 * name. CreateLog builds an instance and Instance holds the shared one, which callers must assign
 * before they log.
 */
namespace VDAAssistant.Backend.LogFile
{
    using System;
    using System.IO;

    using VDAAssistant.Backend.Global;

    /// <summary>
    /// Appends time-stamped lines to %temp%\RalvoRix_v{version}.log.
    /// </summary>
    public class FileLog
    {
        /// <summary>
        /// The lock serializes appends made through one instance, so lines from different threads
        /// never interleave.
        /// </summary>
        private readonly object sync = new object();

        private readonly string path;

        private FileLog(string path)
        {
            this.path = path;
        }

        public static FileLog Instance { get; set; }

        public static FileLog CreateLog()
        {
            return new FileLog(Path.Combine(Path.GetTempPath(), "RalvoRix_v" + Variable.AppVersion + ".log"));
        }

        public void Error(string message)
        {
            lock (this.sync)
            {
                // AppendAllText creates the file if it is missing. The time stamp uses local time
                // on a 24-hour clock.
                File.AppendAllText(this.path, string.Format("{0:yyyy-MM-dd HH:mm:ss} Error: {1}{2}", DateTime.Now, message, Environment.NewLine));
            }
        }
    }
}
