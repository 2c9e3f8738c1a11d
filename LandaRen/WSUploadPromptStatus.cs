namespace LandaRen
{
    /// <summary>
    /// Zero is NONE, the initial state before any no-network prompt.
    /// </summary>
    public enum WSUploadPromptStatus
    {
        NONE = 0, //Initial state
        PROMPT = 1 // No network connection
    }
}
