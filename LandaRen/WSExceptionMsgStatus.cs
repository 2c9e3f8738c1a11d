namespace LandaRen
{
    /// <summary>
    /// Zero is NONE, which is what an unassigned field of this type holds.
    /// </summary>
    public enum WSExceptionMsgStatus
    {
        NONE = 0,  //The prompt message keeps idle by default
        PROCESSING = 1 // The prompt message has been popped up for users and is waiting for user's response
    }
}
