namespace VDAAssistant.CommonInterface
{
    /// <summary>
    /// Runs the program from its command-line arguments.
    /// </summary>
    public interface ICommandLine
    {
        void Process(string[] args);
    }
}
