/*
 * Supplies a single double scale factor to its callers.
 */
namespace ZenleNia
{
    public interface IScale
    {
        double GetScale();
    }
}
