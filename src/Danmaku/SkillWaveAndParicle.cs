/*
 * An MP skill that places one BulletWaveAndParticleCreater at the character's position; that
 * emitter then sprays projectiles for six seconds on its own. Casting needs 150 MP and a passed 8
 * s cooldown rule. Enter pays the MP, and both the completion rule and the end rule are RuleTrue.
 */
using UnityEngine;

namespace Danmaku
{
    namespace YoumuC
    {

        class SkillWaveAndParicle : Skill
        {
            public SkillWaveAndParicle(SkillSystem skillSystem)
            {
                owner = skillSystem;
                RuleTimeOver cd = new RuleTimeOver(8);
                cd.ClearTime();
                RuleCast = new RuleMP(owner.owner, 150) & cd;
                RuleComplete = new RuleTrue();
                RuleEnd = new RuleTrue();
            }
            public override void AfterComplete()
            {
            }

            public override void Casting()
            {
            }

            public override void Complete()
            {
                BulletWaveAndParticleCreater bl = ObjectPool.GetInstance().GetBullet("YoumuC/WaveAndParicle", Vector2.zero, Quaternion.identity).GetComponent<BulletWaveAndParticleCreater>();
                // The emitter copies this Position into every child and never updates it, so the
                // spray stays where the cast happened even if the character moves away.
                bl.Position = owner.owner.Position;
                bl.enemyTarget = owner.owner.enemyTarget;
                bl.source = this;
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                // The cost equals the 150 MP that the cast rule requires.
                owner.owner.MP -= 150;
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
