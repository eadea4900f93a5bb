namespace VDAAssistant.Backend.Global
{
    /// <summary>
    /// Values shared by the window, the command line and the checks.
    /// </summary>
    public static class Variable
    {
        /// <summary>
        /// The program's version, as the log file's name and the header show it.
        /// </summary>
        public static readonly string AppVersion = typeof(Variable).Assembly.GetName().Version.ToString();

        public static bool FullyDisableCEIP { get; set; }

        public static int ReturnCode { get; set; }

        public static bool PVSCheckEnabled { get; set; }

        public static bool UPMCheckEnabled { get; set; }

        public static bool RemoteCheckEnabled { get; set; }

        /// <summary>
        /// Gets or sets the base address of the telemetry service.
        /// </summary>
        public static string CISServiceUrl { get; set; }

        public static LiveSessionCheckParameters LiveSessionCheckParameters { get; } = new LiveSessionCheckParameters();
    }
}
