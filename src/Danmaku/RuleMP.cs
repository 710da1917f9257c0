/*
 * A rule that passes while the owner's MP is at least the amount given at construction, so MP 50
 * against a threshold of 50 passes.
 */
using UnityEngine;
namespace Danmaku
{
    public class RuleMP : ExecuteRule
    {
        public RuleMP(Character owner, int mp)
        {
            this.owner = owner;
            MP = mp;
        }
        private Character owner;
        private int MP;
        public override bool RuleExecute()
        {
            return owner.MP >= MP;
        }
    }
}
