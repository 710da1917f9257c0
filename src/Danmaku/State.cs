/*
 * A machine state holding one action and ordered transition rules, each paired by index with a
 * target state index in the parent machine.
 */
using System;
using System.Collections.Generic;

namespace Danmaku
{
    /// <summary>
    /// 状态类
    /// <para>此类只支持按优先级依次判断进入哪个跳转中的状态</para>
    /// <para>因此只允许非常少量的转移规则设定</para>
    /// </summary>
    [Serializable]
    public sealed class State<T>
    {
        /// <summary>
        /// 动作
        /// </summary>
        public GameAction<T> action;
        internal List<ExecuteRule> stateTrans = new List<ExecuteRule>();
        internal List<int> TransState = new List<int>();
        internal FinateStateMachine<T> Parent;
        /// <summary>
        /// 需要转移的状态数量
        /// </summary>
        internal int transCount;

        /// <summary>
        /// Checks only the first transCount rules, in list order, so earlier rules win and later
        /// ones go unevaluated; transCount must not exceed either list's length.
        /// </summary>
        internal bool trans()
        {
            for (int i = 0; i < this.transCount; i++)
            {
                if ((bool)this.stateTrans[i])
                {
                    this.Parent.CurrentState = this.Parent.States[TransState[i]];
                    return true;//当前状态退出
                }
            }
            return false;//继续执行
        }
        public T Executor
        {
            // Forwards to the action, which must be set first.
            get { return this.action.Executor; }
            internal set { action.Executor = value; }
        }
    }
}
