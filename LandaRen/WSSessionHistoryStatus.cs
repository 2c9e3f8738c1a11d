namespace LandaRen
{
    /// <summary>
    /// Values rise from Idle through Queued to Active, so numeric order follows that sequence.
    /// </summary>
    public enum WSSessionHistoryStatus
    {
        Idle = 0,  //!< The history status of session item is idle.
        Queued = 1, //!< The history status of session item is queued, and it means the corresponding item has pushed into the history list.
        Active = 2, //!< The history status of session item is active, and it means the corresponding item is showing at history list.
    }
}
