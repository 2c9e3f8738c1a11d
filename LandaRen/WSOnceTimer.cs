namespace LandaRen
{
    /// <summary>
    /// Represents all of the possible kind of the timer in the application
    /// </summary>
    /// <remarks></remarks>
    public enum WSOnceTimer
    {
        MAIN_SESSIONTIME = 0,
        MAIN_PROJTASKMsg = 1,
        BUBLE_SESSIONTIME = 2,

        /// <summary>
        /// Suspend and resume timers for the main and bubble windows occupy values 3 through 6.
        /// </summary>
        MAIN_SUSPEND = 3,
        MAIN_RESUME = 4,
        BUBBLE_SUSPEND = 5,
        BUBBLE_RESUME = 6,

        //Timer for the message of "Cache is still x bytes, cache good to x or click Upload to submit directly"
        MAIN_CACHEEXCEED = 7,

        //Timer for response of MAIN_CEHCK_WEEKLY_LIMIT (Got this timer from Server while responding to MAIN_CEHCK_WEEKLY_LIMIT action)
        MAIN_WEEKLY_LIMIT = 8,

        //Timer for response of MAIN_EXCEPTION_MESSAGE (Got this timer from Server while responding to MAIN_EXCEPTION_MESSAGE action)
        EXCEPTION_MESSAGE = 9,

        /// <summary>
        /// Values run contiguously from 0 to 10, so a new member would naturally take 11.
        /// </summary>
        OUTOF_SCHEDULE_TIME = 10
    }
}
