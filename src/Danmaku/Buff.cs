/*
 * Base for effects held by a BuffSystem: subclasses act in Enter, Execute and Exit, BuffEndRule
 * carries the condition for ending, and Level holds a stack count.
 */
using UnityEngine;

namespace Danmaku
{
    public abstract class Buff
    {
        public abstract BuffType buffType { get; }
        public Character source { get; set; }
        public BuffSystem Owner { get; set; }
        public ExecuteRule BuffEndRule { get; set; }

        //Buff的层数，由外部Utility决定
        public int Level { get; set; }

        public abstract void Enter();
        public abstract void Execute();
        public abstract void Exit();
    }

}
