/*
 * Knockback debuff that drives the owner's Rigidbody with a velocity whose horizontal part falls
 * linearly to zero over the given time, and keeps the owner's Interrupt raised until Exit.
 */
using UnityEngine;

namespace Danmaku
{
    public class BuffKnockOver : Buff
    {
        Vector3 Velocity;
        Vector3 a;
        Rigidbody rd;
        public BuffKnockOver(Character source, float time, Vector3 Velocity)
        {
            BuffEndRule = new RuleTimeOver(time);
            this.Velocity = Velocity;
            // Deceleration per second with y zeroed: Velocity (6,2,0) over 2 s gives a = (3,0,0),
            // so after 1 s velocity is (3,2,0) and after 2 s it is (0,2,0).
            a = Velocity / time;
            a.y = 0;
        }

        public override BuffType buffType
        {
            get
            {
                return BuffType.debuff;
            }
        }

        public override void Enter()
        {
            Owner.owner.Interrupt++;
            rd = Owner.owner.GetComponent<Rigidbody>();
        }

        public override void Execute()
        {
            Velocity -= a * Time.deltaTime;
            rd.velocity = Velocity;
        }

        public override void Exit()
        {
            Owner.owner.Interrupt--;
        }
    }

}
