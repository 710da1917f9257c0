/*
 * Finite state machine that is itself a GameAction, so it can run as one state of another machine.
 * The constructor turns the rules matrix into a list of rules and their target indexes for each
 * state, and gives every state the same executor. Enter selects state 0; each Execute then runs
 * the current state's action and calls its trans. Setting CurrentState exits the old action,
 * resets each of the new state's rules and enters the new action.
 */
namespace Danmaku
{
    /// <summary>
    /// 有限状态机，rules[i, j]不为null时为状态i到状态j的转移规则，按j的顺序判断
    /// </summary>
    public class FinateStateMachine<T> : GameAction<T>
    {
        private State<T> currentState;

        public State<T>[] States { get; private set; }

        /// <summary>
        /// rules must be at least actions.Length square; with only rules[0, 2] and rules[0, 1] set,
        /// state 0 gets TransState [1, 2].
        /// </summary>
        public FinateStateMachine(GameAction<T>[] actions, ExecuteRule[,] rules, T executor)
        {
            States = new State<T>[actions.Length];
            for (int i = 0; i < actions.Length; i++)
            {
                State<T> state = new State<T>();
                state.action = actions[i];
                state.Parent = this;
                for (int j = 0; j < actions.Length; j++)
                {
                    if (rules[i, j] != null)
                    {
                        state.stateTrans.Add(rules[i, j]);
                        state.TransState.Add(j);
                    }
                }
                state.transCount = state.stateTrans.Count;
                state.Executor = executor;
                States[i] = state;
            }
            Executor = executor;
        }

        /// <summary>
        /// 设置时旧状态Exit，新状态的转移规则Reset，再Enter
        /// </summary>
        public State<T> CurrentState
        {
            get { return currentState; }
            set
            {
                if (currentState != null)
                {
                    currentState.action.Exit();
                }
                currentState = value;
                foreach (ExecuteRule rule in currentState.stateTrans)
                {
                    rule.Reset();
                }
                currentState.action.Enter();
            }
        }

        public override void Enter()
        {
            // Execute and Exit need Enter first, since currentState is null until then.
            CurrentState = States[0];
        }

        public override void Execute()
        {
            currentState.action.Execute();
            currentState.trans();
        }

        public override void Exit()
        {
            currentState.action.Exit();
        }
    }
}
