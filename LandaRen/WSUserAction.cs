namespace LandaRen
{
    /// <summary>
    /// Represents the user's action on the task
    /// </summary>
    /// <remarks></remarks>
    public enum WSUserAction
    {
        /// <summary>
        /// Without explicit values these number 0 to 3 in order, so reordering changes them.
        /// </summary>
        SUSPEND,
        RESUME,
        DISCARD,
        FILTERED
    }
}
