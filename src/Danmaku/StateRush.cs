/*
 * Rush state. Enter captures the left-stick direction and sets Speed to 12. Each frame the
 * character moves along that fixed direction while Speed falls by 8 per second, and
 * ruleTransExitRush leaves the state once Speed drops below 3. The fire buttons cast skills 2 and
 * 1; the third button does nothing in this state.
 */
using UnityEngine;
namespace Danmaku
{
    namespace YoumuC
    {


        public class StateRush : GameAction<Character>
        {
            /// <summary>
            /// The left-stick Vector2 is stored with z = 0, and only x and y are used when it is
            /// passed back as a Vector2.
            /// </summary>
            private Vector3 diration;
            public float Speed;
            internal override Character Executor { get => base.Executor; set => base.Executor = value; }

            public override void Enter()
            {
                diration = Controll.getAxisLeft(Executor.PlayerID);
                Executor.state = CharacterState.Rush;
                // Reset on every Enter, so a new rush started from inside Rush begins at full
                // speed again.
                Speed = 12;
            }

            public override void Execute()
            {
                if (Controll.getTargetLockDown(Executor.PlayerID))
                {
                    Executor.Lock = !Executor.Lock;
                }

                // Rush movement is not normalized, so displacement is diration × Speed ×
                // deltaTime, and a half-tilted stick rushes at half speed.
                Executor.MoveFrame(diration * Speed);
                // Going from 12 to below 3 at 8 per second takes about (12 − 3) / 8 = 1.125 s,
                // which is when the exit rule fires.
                Speed -= Time.deltaTime * 8;

                Vector2 RightAxis = Controll.getAxisRight(Executor.PlayerID);

                if (RightAxis.sqrMagnitude > 0)
                {
                    Executor.Direction = RightAxis;
                }
                else if (Executor.Lock)
                {
                    Executor.Direction = (Executor.enemyTarget.Position - Executor.Position).normalized;
                }
                else
                {
                    // With no aim and no lock, the character faces the rush direction; a stick at
                    // rest at Enter gives a zero vector here.
                    Executor.Direction = diration.normalized;
                }


                if (Controll.getFire1Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(2);
                }
                if (Controll.getFire2Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(1);
                }
                if (Controll.getFire3Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                }
            }

            public override void Exit()
            {
            }
        }
    }
}
