/*
 * A behaviour tree node that runs its children one at a time in list order. It fails as soon as
 * the current child fails and finishes once the last one finishes.
 */
using System;
using System.Collections.Generic;

namespace Danmaku
{
    /// <summary>
    /// 序列节点
    /// </summary>
    [Serializable]
    public sealed class BTSequenceNode<T> : BTNode<T>
    {
        public BTSequenceNode()
        {
        }

        private LinkedListNode<BTNode<T>> n;

        public override void Reset()
        {
            base.Reset();

            // Reset must run before Execute because it points n at the first child; with no
            // children, n is null and Execute throws.
            n = this.SubNodes.First;
        }

        public override void Execute()
        {
            if (n.Value.ExecuteState == BehaviorExecuteState.finishied)
            {
                if (n.Next == null)
                {
                    this.ExecuteState = BehaviorExecuteState.finishied;
                }
                else
                {
                    // Advancing uses up this call, so the next child first runs on the following
                    // call.
                    n = n.Next;
                }
            }
            else if (n.Value.ExecuteState == BehaviorExecuteState.failed)
            {
                this.ExecuteState = BehaviorExecuteState.failed;
            }
            else
            {
                if (n.Value.ExecuteState == BehaviorExecuteState.Ready)
                {
                    n.Value.ExecuteState = BehaviorExecuteState.executing;
                }

                n.Value.Execute();
            }
        }
    }
}
