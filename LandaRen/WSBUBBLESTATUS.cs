namespace LandaRen
{
    /// <summary>
    /// The explicit values are identical to WSMainWinStatus, from NONE 0 to MINIMIZED 4.
    /// </summary>
    public enum WSBUBBLESTATUS
    {
        NONE = 0,
        NORMAL = 1,
        CLOSED = 2,     //previous close way is TFrmWorkerBee.Close()
        PROGRAMCLOSED = 3,
        MINIMIZED = 4
    }
}
