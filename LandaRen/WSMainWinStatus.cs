namespace LandaRen
{
    /// <summary>
    /// The numbers match WSBUBBLESTATUS member for member; changing one breaks that correspondence.
    /// </summary>
    public enum WSMainWinStatus
    {
        NONE = 0, //Default state
        NORMAL = 1, //Normal
        CLOSED = 2, //The main windows is closed, during this time the bubble window handles freeze-related logic.
                    //And the suspend/resume logic has two conditions: frozen_lock > 0 and final_status == 0
        PROGRAMCLOSED = 3,
        MINIMIZED = 4
    }
}
