/*
 * Condition met once more than TimeElapse seconds of unpaused time have passed since Reset.
 */
using UnityEngine;

namespace Danmaku
{
    public class RuleTimeOver : ExecuteRule
    {
        public RuleTimeOver(float TimeElapse)
        {
            this.TimeElapse = TimeElapse;
        }

        float StartTime;

        float timePause;

        public float TimeElapse
        {
            get;set;
        }

        public void ClearTime()
        {
            // Shifts the start back by one full duration, which makes the next check pass.
            StartTime -= TimeElapse;
        }


        public override void Reset()
        {
            StartTime = Time.time;
            timePause = GameSystem.TimePausedTotal;
        }

        public override bool RuleExecute()
        {
            // Paused time since Reset is subtracted: Reset at 10 s, with 0.5 s paused, gives 2.5
            // at 13 s, which exceeds a TimeElapse of 2.
            return Time.time - StartTime - (GameSystem.TimePausedTotal - timePause) > TimeElapse;
        }
    }
}
