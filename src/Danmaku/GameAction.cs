/*
 * Base for actions run by an Executor: Enter, a repeated Execute, and an Exit that does nothing
 * unless overridden.
 */
namespace Danmaku
{
    /// <summary>
    /// 动作基类，由Executor执行
    /// </summary>
    public abstract class GameAction<T>
    {
        internal virtual T Executor { get; set; }

        public abstract void Enter();

        public abstract void Execute();

        public virtual void Exit()
        {
        }
    }
}
