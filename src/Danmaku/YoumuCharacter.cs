/*
 * The playable character. It maps position to the world XZ plane and facing to the model's Y
 * rotation, registers six skills, sets starting HP, MP and SP, and builds a four-state machine
 * (stand, move, rush, defend) whose rules read controller input. Movement is clamped to the arena
 * circle. At zero life it awards the opponent one point, once. If an explosion effect is assigned,
 * it also plays the death effects and returns to scene 0 five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Danmaku
{
    namespace YoumuC
    {
        public class YoumuCharacter : Character
        {
            #region 按键处理
            /// <summary>
            /// Guards OnLifeZero so the point and the effects happen only once per life.
            /// </summary>
            bool isdeath = false;
            private bool directionLock;


            public override bool DirectionLock { get => directionLock; set => directionLock = value; }
            public override Vector2 Direction
            {
                get
                {
                    // eulerAngles.y is in degrees. Using (sin, cos) of the radian value maps 0° to
                    // (0, 1) and 90° to (1, 0), the same convention the skills and bullets use.
                    float Angle = Mathf.Deg2Rad * model.transform.eulerAngles.y;
                    return new Vector2(Mathf.Sin(Angle), Mathf.Cos(Angle));
                }
                set
                {
                    // Only the model child is rotated; the root transform keeps its rotation.
                    var rot = GameSystem.GetRotationOfDirection(value);
                    model.transform.rotation = rot;
                }
            }

            public override void Initialzation()
            {
                base.Initialzation();

                // The order of these additions fixes each skill's index in SkillSystem.skills: 0
                // SkillFireSofa, 1 SkillBowlThrow, 2 SkillTVBeam, 3 SkillStarMacgicalAttack, 4
                // SkillWaveAndParicle, 5 SkillThrowBed.
                SkillSystem.skills.Add(new SkillFireSofa(SkillSystem));
                SkillSystem.skills.Add(new SkillBowlThrow(SkillSystem));
                SkillSystem.skills.Add(new SkillTVBeam(SkillSystem));
                SkillSystem.skills.Add(new SkillStarMacgicalAttack(SkillSystem));
                SkillSystem.skills.Add(new SkillWaveAndParicle(SkillSystem));
                SkillSystem.skills.Add(new SkillThrowBed(SkillSystem));


                HPMax = 20000;
                HP = 20000;
                MpMax = 600;
                // Starting MP equals the 150 cost of the two MP-based skills.
                MP = 150;

                spBMax = 100;
                SPB = 100;

                spAMax = 100;
                SPA = 100;

                // The rules read PlayerID when they are built, so it must already hold its final
                // value by this call.
                ActionInit();
            }
            #endregion

            #region 角色行为
            #endregion
            private void ActionInit()
            {
                //0:静止 1:移动 2:冲刺 3:防御
                GameAction<Character>[] gameactions =
                    { new StateStand(),
                  new StateMove(),
                  new StateRush(),
                  new StateDefend()};

                // Indices follow the order of gameactions. Only the pairs assigned below get a
                // rule; there is, for example, no entry from rush to defend or from defend to
                // move.
                ExecuteRule[,] rules = new ExecuteRule[4, 4];

                rules[0, 1] = new RuleAxisAction(PlayerID);
                // The negated rule is the reverse of the stand-to-move condition, so axis input
                // decides both directions between stand and move.
                rules[1, 0] = !new RuleAxisAction(PlayerID);
                // The rule holds this same StateRush instance, so it reads the live Speed that
                // Execute keeps lowering.
                rules[2, 0] = new ruleTransExitRush(gameactions[2] as StateRush);

                // One rule instance is shared by move-to-rush and rush-to-rush, so pressing rush
                // again during a rush re-enters it.
                rules[1, 2] = rules[2, 2] = new RuleRushButtonDown(PlayerID);

                rules[0, 3] = rules[1, 3] = new RuleDefendButton(PlayerID);
                rules[3, 0] = !new RuleDefendButton(PlayerID);

                // The state machine receives the states, the rules and this character as executor.
                Action = new FinateStateMachine<Character>(gameactions, rules, this);
            }
            #region 角色碰撞体坐标朝向规定
            public override Vector2 Position
            {
                get
                {
                    return new Vector2(transform.position.x, transform.position.z);
                }
                set
                {
                    // Height is always forced to 0, which keeps the character on the ground plane.
                    transform.position = new Vector3(value.x, 0, value.y);
                }
            }
            public override float AngleDiration
            {
                get
                {
                    // Returned in degrees in the range [0, 360), as Unity reports Euler angles.
                    return (model.transform.eulerAngles.y);
                }
                set
                {
                    model.transform.eulerAngles = new Vector3(0, value, 0);
                }
            }
            #endregion
            #region 角色执行移动行为
            public override void MoveFrame(Vector2 Direction)
            {
                // Defend and Move use the normalized direction; Rush uses the raw vector, whose
                // length carries the rush speed. Stand and any other state fall to default and do
                // not move.
                Vector2 dir = Direction.normalized;
                switch (state)
                {
                    case CharacterState.Rush:
                        Position += Direction * Time.deltaTime;
                        break;
                    case CharacterState.Defend:
                        Position += dir * Time.deltaTime * 2;
                        break;
                    case CharacterState.Move:
                        Position += dir * Time.deltaTime * 5;
                        break;
                    default:
                        break;
                }
                // Clamps to the arena circle around the origin: a point at 1.2 × radius is pulled
                // back to exactly the radius along the same direction.
                if (Position.magnitude > GameSystem.BattleFieldRadius)
                    Position = GameSystem.BattleFieldRadius * Position.normalized;
            }
            #endregion
			#region qiju
            public override void OnLifeZero()
            {
                if (!isdeath)
                {
                    isdeath = true;
                    // When player 1 dies, B scores; for any other ID, A scores.
                    if (PlayerID == 1)
                        GameSystem.BPoint++;
                    else
                        GameSystem.APoint++;
                    AudioManager.Instance.StartDeathAudio(2, 0);
                    // This uses Unity's object truth test, so without an assigned explosion no
                    // effect, end screen or scene return happens.
                    if (explosion)
                    {
                        explosion.Play();
                        model.gameObject.SetActive(false);
                        AudioManager.Instance.PlayAudio(2);
                        Debug.Log("ex");
                        GameSystem.endcg.SetActive(true);
                        StartCoroutine(ReturnToStartUI());
                    }
                }
            }
            public Transform model;
            public ParticleSystem explosion;

            /// <summary>
            /// Coroutine started from OnLifeZero; after a 5 s wait it loads build index 0.
            /// </summary>
            IEnumerator ReturnToStartUI()//爆炸后5s返回
            {
                yield return new WaitForSeconds(5);
                SceneManager.LoadScene(0);
            }
			#endregion
        }
    }
}
