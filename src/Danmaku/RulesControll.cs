/*
 * Each rule keeps the player index given at construction and passes it to a Controll query
 * whenever RuleExecute is polled, returning that result directly except for the stick threshold.
 */
using UnityEngine;

namespace Danmaku
{
    public class RuleRushButtonDown : ExecuteRule
    {
        private int id;
        public RuleRushButtonDown(int ID) { id = ID; }
        public override bool RuleExecute()
        {
            return Controll.getRushDown(id);
        }
    }
    public class RuleDefendButton : ExecuteRule
    {
        private int id;
        public RuleDefendButton(int ID) { id = ID; }
        public override bool RuleExecute()
        {
            return Controll.getDefend(id);
        }
    }
    public class RuleAxisAction : ExecuteRule
    {
        private int id;
        public RuleAxisAction(int ID) { id = ID; }
        public override bool RuleExecute()
        {
            // Squared length at least 0.01 means stick length at least 0.1 without a square root;
            // (0.05, 0.05) gives 0.005, so it stays false.
            return Controll.getAxisLeft(id).sqrMagnitude >= 0.01f;
        }
    }
}
