using UnityEngine;
namespace Danmaku
{
    public class RuleMP : ExecuteRule
    {
        public RuleMP(Character owmer, int mp)
        {
            owner = owmer;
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
