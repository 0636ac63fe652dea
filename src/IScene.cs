/*
 * Declares an empty interface in LOT.Core that has no members.
 */
namespace LOT.Core
{
    public interface IScene
    {
    }
}
