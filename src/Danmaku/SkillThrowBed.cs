/*
 * An MP skill that marks the target's current x position with a warning object for 0.7 s, then
 * drops a BulletBed at that x, 10 units past the target on the other axis. Casting needs 150 MP
 * and a passed 3 s cooldown rule. Enter pays the MP, Complete records x and shows the warning, and
 * Exit spawns the bullet; the warning's 0.7 s lifetime matches the 0.7 s end rule.
 */
using UnityEngine;
namespace Danmaku
{
    namespace YoumuC
    {
        class SkillThrowBed : Skill
        {
            GameObject warning;
            /// <summary>
            /// Written in Complete and read in Exit, so the bed lands where the target was when the
            /// warning appeared, not where it is when the bed drops.
            /// </summary>
            float x;
            public SkillThrowBed(SkillSystem skillSystem)
            {
                // Loaded once per skill instance and then instantiated on each cast.
                warning = Resources.Load<GameObject>("YoumuC/Warning");
                owner = skillSystem;

                RuleTimeOver cd = new RuleTimeOver(3);
                cd.ClearTime();

                RuleComplete = new RuleTrue();
                RuleCast = new RuleMP(owner.owner, 150) & cd;
                RuleEnd = new RuleTimeOver(0.7f);
            }
            public override void AfterComplete()
            {
            }

            public override void Casting()
            {
            }

            public override void Complete()
            {
                x = owner.owner.enemyTarget.Position.x;
                // Placed at world (x, 0, 0) and destroyed automatically after 0.7 s.
                GameObject.Destroy(GameObject.Instantiate(warning, new Vector3(x, 0, 0), Quaternion.identity), 0.7f);
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                owner.owner.MP -= 150;
            }

            public override void Exit()
            {
                BulletBed bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletHyperBed", Vector2.zero, Quaternion.identity).GetComponent<BulletBed>();
                bullet.enemyTarget = owner.owner.enemyTarget;
                // x comes from the earlier snapshot, but y is the target's current position plus
                // 10, read at Exit time.
                bullet.Position = new Vector2(x, bullet.enemyTarget.Position.y + 10);
                bullet.source = this;
            }

            public override void InActive()
            {
            }
        }
    }
}
