/*
 * Base class for rules. An explicit bool cast runs RuleExecute, while & builds a RuleAnd and !
 * builds a RuleNOT. Both results are still rules, so conditions can be combined before any of them
 * is tested.
 */
namespace Danmaku
{
    /// <summary>
    /// 规则基类，状态转移与技能释放的条件
    /// </summary>
    public abstract class ExecuteRule
    {
        public virtual void Reset()
        {
        }

        public abstract bool RuleExecute();

        public static explicit operator bool(ExecuteRule rule)
        {
            return rule.RuleExecute();
        }

        public static ExecuteRule operator &(ExecuteRule L, ExecuteRule R)
        {
            return new RuleAnd(L, R);
        }

        public static ExecuteRule operator !(ExecuteRule R)
        {
            return new RuleNOT(R);
        }
    }
}
