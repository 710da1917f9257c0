/*
 * A skill whose pattern depends on the character state captured in Enter. In Rush it fires two
 * BulletBeamTVDes beams 45° to either side of forward. In Defend it fires five BulletBeamTVDir
 * beams fanned across the front. Any other state fires nothing. Casting needs channel A unsilenced
 * and a passed 1.2 s cooldown rule. The 40 SPA cost is charged in Complete, not in Enter.
 */
using UnityEngine;

namespace Danmaku
{
    namespace YoumuC
    {
        class SkillTVBeam : Skill
        {
            /// <summary>
            /// Captured at Enter, so Complete uses the state the cast began in even if the
            /// character has changed state since.
            /// </summary>
            CharacterState state;
            Vector2 v;
            public SkillTVBeam(SkillSystem skillsystem)
            {
                owner = skillsystem;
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
                // The cost is charged before the switch, so it is paid even when the state spawns
                // no beams.
                owner.owner.SPA -= 40;
                owner.owner.SPATime = 2;
                if (owner.owner.SPA == 0)
                {
                    owner.owner.SilenceTimeA = 4;
                }
                Vector2 center = owner.owner.Position;
                switch (state)
                {
                    case CharacterState.Rush://生成两个朝前的激光
                        // These are unit vectors 45° left and right of local forward (+Y), mapped
                        // through the matrix built from the facing direction.
                        Vector2 V1 = new Vector2(-1, 1).normalized;
                        Vector2 V2 = new Vector2(1, 1).normalized;
                        Matrix4x4 mat = GameSystem.GetMatrixOfDirection(owner.owner.Direction);
                        // MultiplyVector works on Vector3: the Vector2 is widened with z = 0, and
                        // the result is narrowed back by dropping z.
                        V1 = mat.MultiplyVector(V1);
                        V2 = mat.MultiplyVector(V2);

                        GameObject bullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletTVBeamDes", Vector3.zero, Quaternion.identity);
                        BulletBeamTVDes bl = bullet.GetComponent<BulletBeamTVDes>();
                        bl.source = this;
                        bl.enemyTarget = owner.owner.enemyTarget;
                        bl.velDirection = V1;
                        // The beam starts 1 unit from the character along its own flight
                        // direction, since V1 has unit length.
                        bl.Position = center + V1;

                        GameObject bullet1 = ObjectPool.GetInstance().GetBullet("YoumuC/BulletTVBeamDes", Vector3.zero, Quaternion.identity);
                        BulletBeamTVDes bl1 = bullet1.GetComponent<BulletBeamTVDes>();
                        bl1.source = this;
                        bl1.enemyTarget = owner.owner.enemyTarget;
                        bl1.velDirection = V2;
                        bl1.Position = center + V2;
                        break;
                    case CharacterState.Defend://生成五个定向的激光
                        Matrix4x4 mat1 = GameSystem.GetMatrixOfDirection(owner.owner.Direction);
                        // i runs from -2 to 2, giving the local vectors (2,1), (1,1), (0,1),
                        // (-1,1) and (-2,1). These are not normalized, so the outer beams start √5
                        // ≈ 2.24 units out while the center beam starts 1 unit out.
                        for (int i = -2; i < 3; i++)
                        {
                            Vector2 Vt = mat1.MultiplyVector(new Vector2(-i, 1));
                            GameObject bullet2 = ObjectPool.GetInstance().GetBullet("YoumuC/BulletTVBeamDir", Vector3.zero, Quaternion.identity);
                            BulletBeamTVDir bl2 = bullet2.GetComponent<BulletBeamTVDir>();
                            bl2.source = this;
                            bl2.enemyTarget = owner.owner.enemyTarget;
                            bl2.velDirection = Vt;
                            // Unlike the Rush beams, these also get the character's facing as
                            // their Direction.
                            bl2.Direction = owner.owner.Direction;
                            bl2.Position = center + Vt;
                        }
                        break;
                    default:
                        break;
                }
            }

            public override void Decast()
            {
            }

            public override void Enter()
            {
                state = owner.owner.state;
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
