namespace VDAAssistant.CommonInterface
{
    /// <summary>
    /// The result of a check step; the command-line run exits with its number.
    /// </summary>
    public enum CheckStatus
    {
        Success,
        Warning,
        Error,
        Cancelled,
        Skipped
    }
}
