/*
 * Transition condition that becomes true once the given StateRush's Speed has fallen below 3.
 */
using UnityEngine;

namespace Danmaku
{
    public class ruleTransExitRush:ExecuteRule
    {
        YoumuC.StateRush rush;
        public ruleTransExitRush(YoumuC.StateRush rush)
        {
            this.rush = rush;
        }

        public override bool RuleExecute()
        {
            return rush.Speed < 3;
        }
    }
}
