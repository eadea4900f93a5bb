namespace VDAAssistant.Backend.Check
{
    using VDAAssistant.CommonInterface;

    /// <summary>
    /// One check: the registry value it reads, what it expects, and its result once run.
    /// </summary>
    public class CheckStep
    {
        /// <summary>
        /// Gets or sets the group: Native, PVS, UPM or CQL.
        /// </summary>
        public string Group { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string RefLink { get; set; }

        public string RefLinkText { get; set; }

        /// <summary>
        /// Gets or sets the full registry key, starting with its root (HKEY_LOCAL_MACHINE).
        /// </summary>
        public string Key { get; set; }

        public string ValueName { get; set; }

        public string Expected { get; set; }

        public CheckStatus Result { get; set; }

        public string Message { get; set; }
    }
}
