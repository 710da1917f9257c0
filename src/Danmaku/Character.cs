/*
 * Base for the two fighters. Each frame Refresh counts down the silence and boost timers,
 * refreshes the skill system, runs the current action unless Interrupt is above 0, and refills SPA
 * and SPB. The HP, MP, SPA and SPB setters clamp into [0, max], and HP reaching 0 calls
 * OnLifeZero. Damage and heal calls pass event args through subscribed handlers, which may change
 * the values before HP is touched. Start pairs the two players through GameSystem so that each
 * gets the other as enemyTarget.
 */
using UnityEngine;

namespace Danmaku
{
    public abstract class Character : MonoBehaviour
    {
        /// <summary>
        /// 是否被绑定到技能上，如果是则不承受任何阴影伤害
        /// </summary>
        [HideInInspector]
        public bool bind;

        /// <summary>
        /// 现在的MP值，上界为MPMax，下界为0
        /// </summary>
        private int mp;

        /// <summary>
        /// 打断系数，每受到一次打断，打断系数加1，为0不受任何影响，为1僵直，为2倒地
        /// </summary>
        private int interrupt;

        /// <summary>
        /// 受伤结算期间Character自身受到的伤害来自百分比，若有护盾，则计算护盾后再进行此计算,类似1-0.8给盟友免疫50%的护盾技能
        /// </summary>
        private float damageInComeRate;

        /// <summary>
        /// Character的Buffers
        /// </summary>
        private BuffSystem buffSystem;

        /// <summary>
        /// Character的Action
        /// </summary>
        private GameAction<Character> action;

        /// <summary>
        /// Character的SkillSystem
        /// </summary>
        private SkillSystem skillSystem;
        /// <summary>
        /// 是否当前帧处于锁定状态，在一个Refresh循环中，若调用了方向改变函数Direction，该值为真，
        /// 直接影响效果：调用Action的Execute之前，Character不会通过Control.CS的数据改变方向
        /// 例如技能将要攻击某个敌人，锁定后将攻击方向覆盖到敌人身上
        /// </summary>
        public bool Lock = true;
        /// <summary>
        /// 判定半径，即擦弹半径
        /// </summary>
        public float Radius = 0.25f;

        private int hpMax;//最大生命值
        int hp;//当前生命值
        /// <summary>
        /// A攻击增幅持续时间
        /// </summary>
        public float SPATime;
        private int spA;//当前A攻击增幅

        /// <summary>
        /// B攻击增幅持续时间
        /// </summary>
        public float SPBTime;
        private int spB;//当前B攻击增幅

        /// <summary>
        /// 沉默时长，沉默时不能释放A技能
        /// </summary>
        public float SilenceTimeA;
        /// <summary>
        /// 沉默时长，沉默时不能释放B技能
        /// </summary>
        public float SilenceTimeB;


        private float moveSpeedRate = 1;//移动速度系数

        /// <summary>
        /// 角色每一帧的移动方向，通过该方向移动Character本体GameObject
        /// 注意该属性较为特殊，类似于面向表达式的名称，由Set与Get同时完成特定工作
        /// </summary>
        /// <value>移动方向</value>
        public abstract bool DirectionLock { get; set; }
        public abstract Vector2 Direction { get; set; }

        /// <summary>
        /// 角色的坐标，根据整体GameObject的移动跟随GameObject，若有瞬移，需设置该属性
        /// </summary>
        /// <value>坐标</value>
        public abstract Vector2 Position { get; set; }
        /// <summary>
        /// 角色的上下晃动面向，仅改变角色身体物体，Model的面向
        /// </summary>
        /// <value>晃动角度</value>
        public abstract float AngleDiration { get; set; }
        public int PlayerID;

        public Character enemyTarget;

        public BallC ballC;

        /// <summary>
        /// 生命值最大值，如果在戏中改变HPMax，将立即改变HP的上限，也会立即改变HP的值，例如hp = 1/2 hpmax,则会得到
        /// hp = 1/2 new hpmax
        /// </summary>
        public int HPMax
        {
            get { return hpMax; }
            // Keeps hp at the same fraction of the maximum and truncates toward zero. For example,
            // hp 50 of 100 set to 200 gives 100, while hp 1 of 3 set to 2 gives 0.67, which is
            // cast to 0 and calls OnLifeZero.
            set
            {
                // On the first assignment hpMax is 0, so hp starts full; the ratio below is then 1
                // and leaves it full.
                if(hpMax ==0)
                {
                    hp = hpMax = value;
                }

                var a = (float)hp / hpMax;
                hpMax = value;
                hp = (int)(a * hpMax);
                if(hp <= 0)
                {
                    OnLifeZero();
                }
            }
        }

        /// <summary>
        /// 当前生命值范围为[0,HPMax]超出HPMax强制截断，如果到达0则OnLifeZero，如果到达HPMax则MaxLife
        /// </summary>
        public int HP
        {
            get { return hp; }
            set
            {
                // Each assignment of 0 or less calls OnLifeZero again, even if hp was already 0,
                // so repeated hits after death repeat the call.
                if (value <= 0)
                {
                    hp = 0;
                    OnLifeZero();
                    return;
                }

                // Checked against HPMax, so while HPMax is still 0 any positive value is stored as
                // 0 without calling OnLifeZero; set HPMax first.
                if(value > HPMax)
                {
                    hp = HPMax;
                    return;
                }

                hp = value;
            }
        }

        /// <summary>
        /// A能量最大值，用于使用大招冲击攻击使用
        /// </summary>
        public int spAMax
        {
            get; set;
        }

        /// <summary>
        /// A能量，攻击增幅
        /// </summary>
        public int SPA
        {
            get { return spA; }
            set
            {
                // Clamps to [0, spAMax]. Because spAMax starts at 0, SPA stays 0 until the maximum
                // is set; with spAMax 100, assigning SPA = 130 stores 100.
                if (value <= 0)
                {
                    spA = 0;
                    return;
                }

                if (value > spAMax)
                {
                    spA = spAMax;
                    return;
                }

                spA = value;
            }
        }

        /// <summary>
        /// B能量最大值，用于使用大招冲击攻击使用
        /// </summary>
        public int spBMax
        {
            get; set;
        }

        /// <summary>
        /// B能量，攻击增幅
        /// </summary>
        public int SPB
        {
            get { return spB; }
            set
            {
                // Same clamping as SPA, bounded by spBMax, which also starts at 0.
                if (value <= 0)
                {
                    spB = 0;
                    return;
                }

                if (value > spBMax)
                {
                    spB = spBMax;
                    return;
                }

                spB = value;
            }
        }

        /// <summary>
        /// 魔法值最大值，剑射击之类的子弹可能需要魔法才能发动，而有些技能例如蓄力射击也可以依靠把剩余魔法值“吃掉”
        /// 来发动一些什么
        /// </summary>
        public int MpMax
        {
            get; set;
        }

        /// <summary>
        /// 当前魔法值，用于发动某些技能，每帧增加一定量的魔法值，最大值为MpMax 最小值为0
        /// </summary>
        public int MP
        {
            get { return mp; }
            set
            {
                // Clamps to [0, MpMax], so subtracting more than is left stores 0 rather than a
                // negative value.
                if (value <= 0)
                {
                    mp = 0;
                    return;
                }
                if (value > MpMax)
                {
                    mp = MpMax;
                    return;
                }

                mp = value;
            }
        }

        /// <summary>
        /// 移动速度系数，默认为1，为影响该系数，例如减速建议使用：MoveSpeedRate = 0.5某处,而不能覆盖
        /// 如果为一个0系数，会导致移动速度变为0，会导致各种乱七八糟的问题，故严格禁止MoveSpeedRate的承数为0或小于0
        /// </summary>
        public float MoveSpeedRate
        {
            get { return moveSpeedRate; }
            set
            {
                // Zero or negative values are only logged; the value is still stored.
                if(value <= 0)
                {
                    Debug.LogError("移速系数必须乘算，且不能为0或低于0");
                }

                moveSpeedRate = value;
            }
        }

        /// <summary>
        /// 打断系数，每受到一次打断，打断系数加1，为0不受任何影响，为1僵直，为2倒地
        /// 范围为[0,+∞),至于为什么要这么设计，因为要满足Buff的叠加，例如学生在地上翻滚时就和敌人撞了一下，应该那个方向的速度成功情耗尽
        /// 然后有回到站起状态。打断系数为僵直Buff+ 目前为止受到的打断Buff，如果前者为僵直Buff，打断系数强为1，这个状态
        /// 叠加了一个打断Buff，叠加后打断系数为2，所以要求Overlay = false
        /// 这样也方便判定Skill的施放
        /// </summary>
        public int Interrupt
        {
            get {return interrupt; }
            set
            {
                // Every assignment that leaves the count above 0 calls SkillDecast, including a
                // drop from 2 to 1. Buffs such as BuffKnockOver add 1 in Enter and subtract 1 in
                // Exit, so overlapping interrupts keep it above 0 until the last one ends. The
                // skill system must exist before this is set.
                interrupt = value;
                if(interrupt > 0)
                {
                    skillSystem.SkillDecast();
                }
            }
        }

        /// <summary>
        /// 受伤结算 过程中之后会计算的百分比，加算，范围为[0，大于0的任意数]，理论上，最大支队冲击技能计算，大于1增幅，小于1为减免
        /// </summary>
        public float DamageInComeRate
        {
            get { return damageInComeRate; }
            set
            {
                if(value <= 0)
                {
                    Debug.LogError("受伤不能为0或者小于0，且必须乘算");
                }
                damageInComeRate = value;
            }
        }

        /// <summary>
        /// BuffSystem的get，赋值时会将BuffSystem.owner赋值为本身
        /// </summary>
        public BuffSystem BuffSystem
        {
            get { return buffSystem; }
            set
            {
                buffSystem = value;
                buffSystem.owner = this;
            }
        }

        /// <summary>
        /// Character状态action的get，set方法，acc为set的值，若!=null，则先fanhuidangqian.Exit，再acc,Enter
        /// </summary>
        public GameAction<Character> Action
        {
            get { return action; }
            set
            {
                // Order matters: the old action exits before the new one gets its Executor and
                // Enter, and only then is the new one stored. Assigning the same instance again
                // runs its Exit then its Enter, and assigning null just exits the old one.
                if (action != null)
                {
                    action.Exit();
                }

                if (value != null)
                {
                    value.Executor = this;
                    value.Enter();
                }
                action = value;
            }
        }

        public event DamageEventHandler<Skill> OnBeingDamageBySkill;
        public event DamageEventHandler<Character> OnBeingDamage;

        public event DamageBuffEventHandler OnBeingDamageByBuff;

        public event HealEventHandler OnHealing;

        public AttackResult BeDamageBySkill(int Damage, Skill source,Vector3 AttackDiration)
        {
            // Handlers see the character that owns the skill (source.owner.owner) as the source
            // and may change Damage, which stays at 0 or more.
            var Dea = new DamageEventArgs<Character>(Damage, source.owner.owner, AttackDiration);
            AudioManager.Instance.PlayAudio(1);
            // Without handlers the given damage goes straight to HP; the hit sound plays either
            // way.
            if (OnBeingDamage != null)
            {
                OnBeingDamage(this, Dea);
                Damage = Dea.Damage;
            }
            // The HP setter clamps at 0 and calls OnLifeZero there.
            HP -= Damage;
                ballC.BC = 1;
            // FinalDamage is the amount left after handlers, which is what was taken from HP.
            return new AttackResult()
            {
                Cancelled = false,
                FinalDamage = Damage
            };
        }

        public void BeDamageOverBuff(int Damage, Buff source, DamageMode damageMode)
        {
            // Handlers may change both the damage and the mode; with none subscribed, the given
            // damage is applied unchanged.
            if (OnBeingDamageByBuff != null)
            {
                DamageBuffEventArgs a = new DamageBuffEventArgs(damageMode, Damage, source);
                OnBeingDamageByBuff(this, a);
                Damage = a.Damage;
                damageMode = a.DamageMode;
            }

            HP -= Damage;
        }

        public void BeHeal(int healValue, HealMode healMode,Character HealSource)
        {
            if (OnHealing != null)
            {
                HealEventArgs a = new HealEventArgs(HealSource, healValue, healMode);
                OnHealing(this, a);
                healValue = a.HealValue;
                HealSource = a.HealSource;
                healMode = a.HealMode;
            }

            HP += healValue;
        }

        /// <summary>
        /// 该Character死亡
        /// </summary>
        public abstract void OnLifeZero();

        /// <summary>
        /// 一般位移，每帧根据Direciton改变物体位置，然后改变Position和Direction，面临传送带之类的诡异问题，需要内部计算改变Transform，用于子类重写
        /// </summary>
        /// <param name="Direction">Direction.</param>
        public abstract void MoveFrame(Vector2 Direction);
        public virtual void Initialzation()
        {
            // Start calls this before pairing, and Refresh and Interrupt rely on the skill system
            // created here, so overrides should call the base.
            BuffSystem = new BuffSystem();
            SkillSystem = new SkillSystem();
            buffSystem.owner = this;
            skillSystem.owner = this;
            GrazeRate = 1;
        }

        void Start()
        {
            Initialzation();
            // Player 1 registers as GameSystem.Player and any other ID registers as PlayerEnemy.
            // The character that starts second finds the other already registered and links both
            // enemyTarget fields. The first one sees null and waits to be linked by the second.
            if (PlayerID == 1)
            {
                enemyTarget = GameSystem.PlayerEnemy;
                GameSystem.Player = this;
                if(GameSystem.PlayerEnemy != null)
                {
                    GameSystem.PlayerEnemy.enemyTarget = this;
                }
            }
            else
            {
                enemyTarget = GameSystem.Player;
                GameSystem.PlayerEnemy = this;
                if(enemyTarget != null)
                {
                    enemyTarget.enemyTarget = this;
                }
            }
        }
        void Update()
        {
            Refresh();
        }

        public virtual void Refresh()
        {

            // Silence timers stop once they reach 0 or below, so they can end slightly negative:
            // 0.01 left with a 0.016 s frame leaves -0.006.
            if (SilenceTimeA > 0)
            {
                SilenceTimeA -= Time.deltaTime;
            }

            if (SilenceTimeB > 0)
            {
                SilenceTimeB -= Time.deltaTime;
            }

            // Boost timers fall every frame with no floor; the refill below steps them back up.
            SPATime -= Time.deltaTime;
            SPBTime -= Time.deltaTime;
            skillSystem.Refresh();
            // An interrupted character still has its skills refreshed, but its action is skipped
            // until Interrupt returns to 0 or below.
            if (Interrupt <= 0 && action != null)
            {
                action.Execute();
            }

            // At most one step per frame: when the timer passes 0 it gains 0.1 s and SPA gains 3,
            // giving 30 per second while frames are shorter than 0.1 s. With longer frames the
            // timer keeps falling and the rate drops to 3 per frame.
            if (SPATime <= 0)
            {
                SPATime += 0.1f;
                SPA += 3;
            }
            if (SPBTime <= 0)
            {
                SPBTime += 0.1f;
                SPB += 3;
            }
        }



        /// <summary>
        /// As with BuffSystem, assigning a system also makes this character its owner.
        /// </summary>
        public SkillSystem SkillSystem
        {
            get { return skillSystem; }
            set
            {
                skillSystem = value;
                skillSystem.owner = this;
            }
        }



        public float GrazeRate
        {
            get;set;
        }

        public CharacterState state
        {
            get; set;
        }
    }


}
