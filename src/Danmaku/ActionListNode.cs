/*
 * Wraps one GameAction with a link to the ActionList holding it; the link is internal, so only
 * code in the same assembly sets it.
 */
using System;

namespace Danmaku
{
    /// <summary>
    /// 动作序列节点类
    /// </summary>
    [Serializable]
    public sealed class ActionListNode<T>
    {
        internal ActionList<T> _parent;
        /// <summary>
        /// 子动作
        /// </summary>
        public GameAction<T> action;

        /// <summary>
        /// 名称
        /// </summary>
        public String Name
        {
            get
            {
                // Returns the node's runtime type name, "ActionListNode`1" for every instance, not
                // the action's name.
                return this.GetType().Name;
            }
        }

        /// <summary>
        /// 父亲节点
        /// </summary>
        public ActionList<T> Parent
        {
            get
            {
                return this._parent;
            }
        }
    }
}
