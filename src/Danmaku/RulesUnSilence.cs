/*
 * Two rules that pass once the owner's silence timer A or B, respectively, is at or below zero.
 * Each keeps only its owner and reads the timer on every call.
 */
using UnityEngine;
namespace Danmaku
{
    class RuleUnSilenceA : ExecuteRule
    {
        public Character owner;
        public RuleUnSilenceA(Character owner)
        {
            this.owner = owner;
        }
        public override bool RuleExecute()
        {
            return owner.SilenceTimeA <= 0;
        }
    }
    class RuleUnSilenceB : ExecuteRule
    {
        public Character owner;
        public RuleUnSilenceB(Character owner)
        {
            this.owner = owner;
        }
        public override bool RuleExecute()
        {
            return owner.SilenceTimeB <= 0;
        }
    }
}
