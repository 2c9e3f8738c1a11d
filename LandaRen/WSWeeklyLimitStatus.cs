namespace LandaRen
{
    /// <summary>
    /// Represents the state of the weekly limit check
    /// </summary>
    /// <remarks></remarks>
    public enum WSWeeklyLimitStatus
    {
        /// <summary>
        /// NONE is the zero default and means no weekly limit check is running.
        /// </summary>
        NONE = 0,  
        PROCESSING = 1 //Weekly limit check is under processing
    }
}
