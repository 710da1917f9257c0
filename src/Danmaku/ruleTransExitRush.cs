using UnityEngine;

namespace Danmaku
{
    public class ruleTransExitRush:ExecuteRule
    {
        YoumuC.StateRush r;
        public ruleTransExitRush(YoumuC.StateRush rush)
        {
            r = rush;
        }

        public override bool RuleExecute()
        {
            return r.Speed < 3;
        }
    }
}
