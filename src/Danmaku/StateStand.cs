/*
 * Stand state: it never moves the character. It updates facing from the right stick or lock-on,
 * toggles the lock, and casts skill 0, 3 or 4 on the fire buttons when no skill is casting.
 */
using UnityEngine;
namespace Danmaku
{
    /// <summary>
    /// 状态 静止
    /// </summary>
namespace YoumuC
{
        public class StateStand : GameAction<Character>
        {
            internal override Character Executor { get => base.Executor; set => base.Executor = value; }

            public override void Enter()
            {
                // Records CharacterState.Defend as the current state, so MoveFrame and SkillTVBeam
                // treat a standing character as defending.
                Executor.state = CharacterState.Defend;
            }

            public override void Execute()
            {
                Vector2 RightAxis = Controll.getAxisRight(Executor.PlayerID);

                // Unlike Move, with no right-stick input and no lock, the facing is left
                // unchanged.
                if (RightAxis.sqrMagnitude > 0)
                {
                    Executor.Direction = RightAxis;
                }
                else if (Executor.Lock)
                {
                    Executor.Direction = (Executor.enemyTarget.Position - Executor.Position).normalized;
                }


                // The lock is toggled after facing has been chosen, so a toggle first affects
                // facing on the next frame.
                if (Controll.getTargetLockDown(Executor.PlayerID))
                {
                    Executor.Lock = !Executor.Lock;
                }
                if (Controll.getFire1Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(0);
                }
                if (Controll.getFire2Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(3);
                }
                if (Controll.getFire3Down(Executor.PlayerID) && Executor.SkillSystem.SkillCasting == null)
                {
                    Executor.SkillSystem.Cast(4);
                }
            }
        }
}
}
