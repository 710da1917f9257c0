namespace Danmaku
{
    /// <summary>
    /// Character的Buff系统
    /// </summary>
    public class BuffSystem
    {
        public Character owner;
    }
}
