/*
 * Moves each owned skill through the Casting, AfterComplete and InActive phases. Cast starts a
 * skill only when its RuleCast holds. Refresh then calls Casting on it each time until
 * RuleComplete holds and calls Complete, then calls AfterComplete until RuleEnd holds, calls Exit
 * and returns it to InActive. Skills in any other phase get InActive on each Refresh.
 */
using System.Collections.Generic;

namespace Danmaku
{
    /// <summary>
    /// 技能系统，每帧由Character.Refresh刷新
    /// </summary>
    public class SkillSystem
    {
        public Character owner;

        public List<Skill> skills = new List<Skill>();

        /// <summary>
        /// 正在释放的技能，没有时为null
        /// </summary>
        public Skill SkillCasting;

        public void Cast(int index)
        {
            Skill skill = skills[index];
            if (!(bool)skill.RuleCast)
            {
                return;
            }
            // The cast and complete rules are reset only after RuleCast has passed, so a failed
            // Cast leaves every rule and phase untouched.
            skill.RuleCast.Reset();
            skill.RuleComplete.Reset();
            skill.CurrentPhase = SkillActionPhase.Casting;
            skill.Enter();
            SkillCasting = skill;
        }

        public void Refresh()
        {
            foreach (Skill skill in skills)
            {
                switch (skill.CurrentPhase)
                {
                    case SkillActionPhase.Casting:
                        skill.Casting();
                        // Casting and the RuleComplete check run in the same Refresh, so a skill
                        // can complete on its first Refresh and start AfterComplete on the next.
                        if ((bool)skill.RuleComplete)
                        {
                            skill.Complete();
                            skill.RuleEnd.Reset();
                            skill.CurrentPhase = SkillActionPhase.AfterComplete;
                        }
                        break;
                    case SkillActionPhase.AfterComplete:
                        skill.AfterComplete();
                        if ((bool)skill.RuleEnd)
                        {
                            skill.Exit();
                            skill.CurrentPhase = SkillActionPhase.InActive;
                            SkillCasting = null;
                        }
                        break;
                    default:
                        skill.InActive();
                        break;
                }
            }
        }

        public void SkillDecast()
        {
            // Decast replaces Complete and Exit here; the skill goes straight back to InActive.
            if (SkillCasting != null)
            {
                SkillCasting.Decast();
                SkillCasting.CurrentPhase = SkillActionPhase.InActive;
                SkillCasting = null;
            }
        }
    }
}
