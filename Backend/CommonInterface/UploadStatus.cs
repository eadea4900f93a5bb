namespace VDAAssistant.CommonInterface
{
    /// <summary>
    /// The result of uploading the check results.
    /// </summary>
    public enum UploadStatus
    {
        Success,
        Failure
    }
}
