/*
 * A behaviour tree node that ticks all of its unsettled children in one call and settles its own
 * state only once none of them is left running.
 */
using System;

namespace Danmaku
{
    /// <summary>
    /// 并行节点
    /// </summary>
    [Serializable]
    public sealed class BTParallelNode<T> : BTNode<T>
    {
        public BTParallelNode(ParallelNodeFinishMode mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// 节点的完成模式
        /// </summary>
        public ParallelNodeFinishMode mode;

        public override void Execute()
        {
            Boolean noNodeFailed = true;
            Boolean hasNodeFinished = false;
            Boolean hasNodeRunning = false;

            #region // 遍历所有子节点,执行子节点逻辑
            foreach (BTNode<T> node in this.SubNodes)
            {
                // Finished and failed children are only tallied and skipped; Ready ones are
                // switched to executing before their first run.
                if (node.ExecuteState == BehaviorExecuteState.finishied)
                {
                    hasNodeFinished = true;
                    continue;
                }

                if (node.ExecuteState == BehaviorExecuteState.failed)
                {
                    noNodeFailed = false;
                    continue;
                }

                if (node.ExecuteState == BehaviorExecuteState.Ready)
                {
                    node.ExecuteState = BehaviorExecuteState.executing;
                }

                // 执行子节点逻辑
                node.Execute();

                hasNodeRunning = true;
            }
            #endregion

            #region // 设置节点状态
            // The outcome is set on the first call in which no child ran, which is one call after
            // the last child settled, or on the very first call when there are no children.
            if (!hasNodeRunning)
            {
                // AllClear finishes only if no child failed, while the other mode finishes if
                // any child finished. With two finished children and one failed, the first gives
                // failed and the second finished; with no children, the first gives finished and
                // the second failed.
                if (this.mode == ParallelNodeFinishMode.AllClear)
                {
                    this.ExecuteState = noNodeFailed ? BehaviorExecuteState.finishied : BehaviorExecuteState.failed;
                }
                else
                {
                    this.ExecuteState = hasNodeFinished ? BehaviorExecuteState.finishied : BehaviorExecuteState.failed;
                }
            }
            #endregion
        }
    }
}
