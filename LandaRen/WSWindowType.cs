namespace LandaRen
{
    /// <summary>
    /// Represents all of windows type in the application
    /// </summary>
    /// <remarks></remarks>
    public enum WSWindowType
    {
        /// <summary>
        /// Zero is PREFERENCE, so an unassigned value means the preference window, not MAIN.
        /// </summary>
        PREFERENCE = 0,
        SUSPEND_CONFIRM = 1,
        PROJECT = 2,
        MAIN = 3
    }
}
