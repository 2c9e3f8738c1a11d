/*
 * Declares a single parameterless save operation for implementing types.
 */
namespace LandaRen
{
    interface IRefItem
    {
        void save();
    }
}
