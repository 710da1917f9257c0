/*
 * A skill that fires three BulletLine shots from points 2.5 units around the character, at -60°,
 * 0° and +60° from its facing. Every shot aims at one point 10 units straight ahead, so the three
 * paths converge there. Casting needs channel A unsilenced and a passed 1.2 s cooldown rule. Enter
 * spends 30 SPA.
 */
using UnityEngine;

namespace Danmaku
{
    namespace YoumuC
    {
        class SkillFireSofa : Skill
        {
            public SkillFireSofa(SkillSystem skillSystem)
            {
                owner = skillSystem;
                RuleTimeOver cd = new RuleTimeOver(1.2f);
                cd.ClearTime();

                RuleCast = new RuleUnSilenceA(owner.owner) & cd;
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
                float angle = owner.owner.AngleDiration * Mathf.PI / 180;
                // This is the shared aim point; Direction is a unit vector from the model
                // rotation, so it is always 10 units ahead.
                Vector2 targetPos = owner.owner.Direction * 10 + owner.owner.Position;
                Debug.Log(owner.owner.Position);
                Vector2 center = owner.owner.Position;
                // sub takes the values -π/3, 0 and π/3; the next value, 2π/3, exceeds π/2. So
                // exactly three shots fire, and the bound leaves room for float error at π/3.
                for (float sub = -Mathf.PI / 3; sub <= Mathf.PI / 2; sub += Mathf.PI / 3)
                {
                    Vector2 dirOff = new Vector2(Mathf.Sin(angle + sub), Mathf.Cos(angle + sub)) * 2.5f;
                    Vector2 pos = center + dirOff;
                    // The 2D point (x, y) maps to world (x, 0, y), and the prefab is rotated along
                    // its offset direction, not along its flight direction.
                    GameObject bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletSofaFire", new Vector3(pos.x, 0, pos.y), GameSystem.GetRotationOfDirection(dirOff));
                    BulletLine bl = bullet.GetComponent<BulletLine>();
                    bl.Position = pos;
                    bl.enemyTarget = owner.owner.enemyTarget;
                    // Each shot flies toward targetPos, so the side shots angle inward while the
                    // middle one flies straight.
                    bl.direction = (targetPos - pos).normalized;
                    bl.source = this;
                }
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                owner.owner.SPA -= 30;
                owner.owner.SPATime = 2;
                // The silence is set only when SPA lands exactly on 0.
                if (owner.owner.SPA == 0)
                {
                    owner.owner.SilenceTimeA = 4;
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
