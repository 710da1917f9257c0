/*
 * Abstract base for skills. Each holds three rules, a current phase, an animator and the
 * SkillSystem that owns it, and subclasses supply every lifecycle step from Enter to InActive.
 */
using UnityEngine;
using Danmaku;

namespace Danmaku
{
    public abstract class Skill
    {
        public ExecuteRule RuleCast;
        public ExecuteRule RuleComplete;
        public ExecuteRule RuleEnd;
        public SkillActionPhase CurrentPhase;
        public virtual Animator anim { get; set; }

        public SkillSystem owner { get; set; }
        public abstract void Enter();
        public abstract void Casting();

        public abstract void Exit();

        public abstract void Complete();

        public abstract void AfterComplete();

        public abstract void Decast();
        public abstract void InActive();

    }
}
