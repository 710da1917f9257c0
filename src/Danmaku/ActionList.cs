/*
 * An empty generic class with no members, state or behaviour.
 */
namespace Danmaku
{
    public class ActionList<T>
    {
    }
}
