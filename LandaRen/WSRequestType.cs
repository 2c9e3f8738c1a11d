namespace LandaRen
{
    /// <summary>
    /// 1. RE_ADDSCREEN: Add screenshot
    /// 2. RE_UPLOADSCREEN: Upload screenshot,  includes AddScreenshot and UploadScreenshot
    /// </summary>
    public enum WSRequestType
    {
        /// <summary>
        /// There is no zero member, so a default value matches neither named request.
        /// </summary>
        ADDSCREEN = 1,
        UPLOADSCREEN = 2
    }
}
