/*
 * Abstract behaviour tree node holding child nodes and an execution state; Reset sets the state
 * back to Ready and resets every child, so it recurses through the whole subtree.
 */
using System;
using System.Collections.Generic;

namespace Danmaku
{
    /// <summary>
    /// 行为树节点
    /// </summary>
    [Serializable]
    public abstract class BTNode<T>
    {
        public LinkedList<BTNode<T>> SubNodes = new LinkedList<BTNode<T>>();

        public BehaviorExecuteState ExecuteState = BehaviorExecuteState.Ready;

        public abstract void Execute();

        public virtual void Reset()
        {
            ExecuteState = BehaviorExecuteState.Ready;
            foreach (BTNode<T> node in SubNodes)
            {
                node.Reset();
            }
        }
    }
}
