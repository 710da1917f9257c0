/*
 * Boolean combinators over ExecuteRule that let rules be composed into trees. Each wrapper keeps
 * its child rules, forwards Reset to all of them and evaluates them on every RuleExecute call.
 * Children are not checked for null, so a null child throws when it is reset or evaluated.
 */
namespace Danmaku
{
    /// <summary>
    /// 与入口
    /// </summary>
    public sealed class RuleAnd : ExecuteRule
    {
        private ExecuteRule L;
        private ExecuteRule R;

        public RuleAnd(ExecuteRule L, ExecuteRule R)
        {
            this.L = L;
            this.R = R;
        }
        public override void Reset()
        {
            this.L.Reset();
            this.R.Reset();
        }
        public override bool RuleExecute()
        {
            // && short-circuits: when L is false, R is not evaluated in that call, which matters
            // for rules whose evaluation changes their own state.
            return (this.L.RuleExecute() && this.R.RuleExecute());
        }
    }

    /// <summary>
    /// 或入口
    /// </summary>
    public sealed class RuleOR : ExecuteRule
    {
        private ExecuteRule L;
        private ExecuteRule R;

        public RuleOR(ExecuteRule L, ExecuteRule R)
        {
            this.L = L;
            this.R = R;
        }
        public override void Reset()
        {
            this.L.Reset();
            this.R.Reset();
        }
        public override bool RuleExecute()
        {
            // Likewise, R is skipped whenever L is already true.
            return (this.L.RuleExecute() || this.R.RuleExecute());
        }
    }

    /// <summary>
    /// 反入口
    /// </summary>
    public sealed class RuleNOT : ExecuteRule
    {
        private ExecuteRule R;

        public RuleNOT(ExecuteRule R)
        {
            this.R = R;
        }
        public override void Reset()
        {
            this.R.Reset();
        }
        public override bool RuleExecute()
        {
            return !(this.R.RuleExecute());
        }
    }

    /// <summary>
    /// 异或入口
    /// </summary>
    public sealed class RuleXOR : ExecuteRule
    {
        private ExecuteRule L;
        private ExecuteRule R;

        public RuleXOR(ExecuteRule L, ExecuteRule R)
        {
            this.L = L;
            this.R = R;
        }
        public override void Reset()
        {
            this.L.Reset();
            this.R.Reset();
        }
        public override bool RuleExecute()
        {
            // True when the two results differ: true with false gives true, while two trues give
            // false.
            return !(this.L.RuleExecute() == this.R.RuleExecute());
        }
    }

    /// <summary>
    /// 抑或入口
    /// </summary>
    public sealed class RuleEOR : ExecuteRule
    {
        private ExecuteRule L;
        private ExecuteRule R;

        public RuleEOR(ExecuteRule L, ExecuteRule R)
        {
            this.L = L;
            this.R = R;
        }
        public override void Reset()
        {
            this.L.Reset();
            this.R.Reset();
        }
        public override bool RuleExecute()
        {
            // The complement of RuleXOR: true when both results agree, so two trues or two falses
            // give true.
            return (this.L.RuleExecute() == this.R.RuleExecute());
        }
    }

}
