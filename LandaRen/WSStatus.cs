/*
 * Three states: none as 0, running as 1, suspend as 2.
 */
namespace LandaRen
{
    public enum WSStatus
    {
        NONE = 0,
        RUNNING = 1,
        SUSPEND = 2,
    }
}
