/*
 * Names two outcomes, with discard numbered 0 and submit 1.
 */
namespace LandaRen
{
    public enum WSDiscardResult
    {
        DISCARD = 0,
        SUBMIT = 1
    }
}
