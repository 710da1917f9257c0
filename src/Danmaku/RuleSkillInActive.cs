/*
 * Condition that is met while the given SkillSystem's SkillCasting is null.
 */
using UnityEngine;

namespace Danmaku
{
    public class RuleSkillInActive : ExecuteRule
    {
        private SkillSystem owner;
        public RuleSkillInActive(SkillSystem owner)
        {
            this.owner = owner;
        }
        public override bool RuleExecute()
        {
            return owner.SkillCasting == null;
        }
    }
}
