namespace LandaRen
{
    /// <summary>
    /// 1. DataWorkerWin32.RE_WSTYPE_MAINWIN work with TFrmMain
    /// 2. DataWorkerWin32.RE_WSTYPE_BUBBLE work with TFrmWorkerBee
    /// </summary>
    public enum WSOPENWIWIDGETTYPE
    {
        /// <summary>
        /// MAINWIN is zero, so an unassigned value selects the main window.
        /// </summary>
        MAINWIN = 0, // TFrmMain
        BUBBLE = 1 // TFrmWorkerBee
    }
}
