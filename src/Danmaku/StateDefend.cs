/*
 * Defend state for the character's state machine. While it is active, MoveFrame moves at speed 2,
 * GrazeRate is multiplied by 1.5, and the fire buttons cast skills 2, 3 and 5. Enter and Exit must
 * run in pairs, because Exit divides GrazeRate back and removes the damage handler that Enter
 * added.
 */
using UnityEngine;
namespace Danmaku
{
    namespace YoumuC
    {


        public class StateDefend : GameAction<Character>
        {
            internal override Character Executor { get => base.Executor; set => base.Executor = value; }

            public override void Enter()
            {
                Executor.OnBeingDamageBySkill += Executor_OnBeingDamageBySkill;
                Executor.state = CharacterState.Defend;
                // Multiplied here and divided in Exit, for example 1.0 → 1.5 → 1.0; an Enter
                // without a matching Exit would compound the multiplier.
                Executor.GrazeRate *= 1.5f;
            }

            public override void Execute()
            {
                // The button press toggles the lock rather than holding it.
                if (Controll.getTargetLockDown(Executor.PlayerID))
                {
                    Executor.Lock = !Executor.Lock;
                }

                Vector2 RightAxis = Controll.getAxisRight(Executor.PlayerID);
                Vector2 LeftAxis = Controll.getAxisLeft(Executor.PlayerID);

                // Facing priority is any non-zero right stick first, then lock-on toward the
                // enemy, then the left stick.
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
                    Executor.Direction = LeftAxis;
                }
                // MoveFrame normalizes the stick in Defend, so any tilt moves at the same 2 units
                // per second.
                Executor.MoveFrame(LeftAxis);

                // A skill starts only while no other skill is casting.
                if (Controll.getFire1Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(2);
                }
                if (Controll.getFire2Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(3);
                }
                if (Controll.getFire3Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(5);
                }
            }

            public override void Exit()
            {
                Executor.OnBeingDamageBySkill -= Executor_OnBeingDamageBySkill;
                Executor.GrazeRate /= 1.5f;
            }

            private void Executor_OnBeingDamageBySkill(object sender, DamageEventArgs<Skill> e)
            {

            }
        }
    }
}
