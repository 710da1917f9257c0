/*
 * A skill that releases 18 BulletStarAttack bullets: one each from the BulletStarIn, BulletStarMid
 * and BulletStarOut prefabs at six angles 60° apart. Bullets are spawned at the origin. Their own
 * update then moves them to orbit the casting character, so this method only sets each bullet's
 * link back to the skill, its target and its starting angle. Casting needs channel B unsilenced
 * and a passed 1.7 s cooldown rule. Enter spends 40 SPB.
 */
using UnityEngine;

namespace Danmaku
{
    namespace YoumuC
    {
        class SkillStarMacgicalAttack : Skill
        {
            public SkillStarMacgicalAttack(SkillSystem skillsystem)
            {
                owner = skillsystem;

                RuleTimeOver cd = new RuleTimeOver(1.7f);
                cd.ClearTime();

                RuleCast = new RuleUnSilenceB(owner.owner) & cd;
                RuleEnd = new RuleTimeOver(0.5f);
                RuleComplete = new RuleTrue();
            }
            public override void AfterComplete()
            {
            }

            public override void Casting()
            {
            }

            public override void Complete()
            {
                // With i from 0 to 5, the starting angles are 0, π/3, …, 5π/3, which covers the
                // full circle evenly.
                float off = Mathf.PI / 3;
                for (int i = 0; i < 6; i++)
                {
                    GameObject bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletStarIn", Vector3.zero, Quaternion.identity);
                    BulletStarAttack bl = bullet.GetComponent<BulletStarAttack>();
                    // source is required because BulletStarAttack reads
                    // source.owner.owner.Position each frame as its orbit center.
                    bl.source = this;
                    bl.enemyTarget = owner.owner.enemyTarget;
                    // Initialization leaves Omega alone, so this starting angle survives. The
                    // radius starts at 0, so each bullet begins at the character and spirals
                    // outward.
                    bl.Omega = off * i;

                    bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletStarMid", Vector3.zero, Quaternion.identity);
                    BulletStarAttack bl2 = bullet.GetComponent<BulletStarAttack>();
                    bl2.source = this;
                    bl2.enemyTarget = owner.owner.enemyTarget;
                    bl2.Omega = off * i;

                    bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletStarOut", Vector3.zero, Quaternion.identity);
                    BulletStarAttack bl3 = bullet.GetComponent<BulletStarAttack>();
                    bl3.source = this;
                    bl3.enemyTarget = owner.owner.enemyTarget;
                    bl3.Omega = off * i;
                }
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                owner.owner.SPB -= 40;
                owner.owner.SPBTime = 2;
                if (owner.owner.SPB == 0)
                {
                    // The silence applies only when SPB is exactly 0 after the 40-point deduction.
                    owner.owner.SilenceTimeB = 4;
                }
            }

            public override void Exit()
            {
            }

            public override void InActive()
            {
            }
        }
    }
}
