/*
 * Constant conditions: RuleFalse is never met and RuleTrue is always met, whatever the state.
 */
using UnityEngine;

namespace Danmaku
{
    public class RuleFalse : ExecuteRule
    {
        public RuleFalse()
        {}
        public override bool RuleExecute()
        {
            return false;
        }
    }

    public class RuleTrue : ExecuteRule
    {
        public RuleTrue()
        { }
        public override bool RuleExecute()
        {
            return true;
        }
    }

}
