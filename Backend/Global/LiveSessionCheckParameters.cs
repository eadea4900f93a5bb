namespace VDAAssistant.Backend.Global
{
    /// <summary>
    /// What the choice page collects for the live session launch.
    /// </summary>
    public class LiveSessionCheckParameters
    {
        public bool CQLCheckEnabled { get; set; }

        public bool IsLoginOtherUser { get; set; }

        public string LoginUserName { get; set; } = "";

        /// <summary>
        /// Gets or sets the password as it is typed in the password box.
        /// </summary>
        public string LoginInputPassword { get; set; } = "";

        /// <summary>
        /// Gets or sets the password kept when the choice page is left.
        /// </summary>
        public string LoginUserPassword { get; set; } = "";

        public string DDCXmlPort { get; set; } = "";

        public string ICAClientPath { get; set; } = "";

        public string AppName { get; set; } = "";
    }
}
