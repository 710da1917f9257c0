/*
 * A skill that fires one BulletFL along the character's facing, spawned 2.5 units in front of it.
 * Casting needs channel B unsilenced and a passed 1.2 s cooldown rule. Enter spends 30 SPB,
 * Complete spawns the bullet, and the end rule is a 0.5 s RuleTimeOver.
 */
using UnityEngine;

namespace Danmaku
{
    namespace YoumuC
    {
        class SkillBowlThrow : Skill
        {
            public SkillBowlThrow(SkillSystem skillsystem)
            {
                owner = skillsystem;
                RuleTimeOver cd = new RuleTimeOver(1.2f);
                cd.ClearTime();
                // Both the silence check and the cooldown must hold for the cast to be allowed.
                RuleCast = new RuleUnSilenceB(owner.owner) & cd;
                RuleComplete = new RuleTrue();
                RuleEnd = new RuleTimeOver(0.5f);
            }
            public override void AfterComplete()
            {
            }

            public override void Casting()
            {
            }

            public override void Complete()
            {
                BulletFL bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletFL", Vector2.zero, Quaternion.identity).GetComponent<BulletFL>();
                bullet.enemyTarget = owner.owner.enemyTarget;
                bullet.Direction = owner.owner.Direction;
                bullet.source = this;

                Vector2 center = owner.owner.Position;
                // AngleDiration is in degrees, taken from the model's Y rotation. Converted to
                // radians, (sin, cos) gives a unit vector where 0 points along +Y, which is world
                // +Z.
                float angle = owner.owner.AngleDiration * Mathf.PI / 180;
                Vector2 diroff = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * 2.5f;
                Vector2 pos = center + diroff;
                bullet.Position = pos;
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                owner.owner.SPB -= 30;
                owner.owner.SPBTime = 2;
                // The 4 s silence is set only when SPB equals exactly 0 after the deduction.
                if (owner.owner.SPB == 0)
                {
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
