/*
 * Event data passed to damage handlers, which may change the damage or cancel it. AttackResult
 * reports the outcome back to the caller. The generic T is the kind of object credited as the
 * source.
 */
using UnityEngine;

namespace Danmaku
{
    public class DamageEventArgs<T>
    {
        private bool cancel;
        private int damage;
        private Vector3 attackDiration;
        private Vector3 attackPosition;

        public DamageEventArgs(int damage, T source,Vector3 AttackDiration)
        {
            h += hd;
            h += hd;
            h(null,null);
            // Assigned through the property, so a negative input is stored as 0.
            Damage = damage;
            this.source = source;
            this.attackDiration = AttackDiration;
            cancel = false;
        }

        event HealEventHandler h;

        private void hd(object sender, HealEventArgs e)
        {
            Debug.Log("A");
        }


        /// <summary>
        /// 伤害来源
        /// </summary>
        public T source
        {
            get;
            private set;
        }

        /// <summary>
        /// 设置是否取消技能，如果设置为true则为取消，一旦设置true，
        ///无论如何后面的事件都无法取消技能的执行
        /// </summary>
        public bool Cancel
        {
            get { return cancel; }
            // Cancel latches: once any handler sets it true, later assignments of false leave it
            // true.
            set { cancel = value || cancel; }
        }

        /// <summary>
        /// 最终伤害返回到Skill
        /// </summary>
        public int Damage
        {
            get { return damage; }
            // Zero or negative values store 0, so setting -5 gives Damage 0, and a handler can
            // never turn damage into healing.
            set
            {
                //这种方式伤害销毁是一次性的。
                if (value > 0)
                {
                    damage = value;
                }
                else
                {
                    damage = 0;
                }
            }
        }

        public DamageMode DamageMode { get; set; }

        public Vector3 AttackDiration
        {
            get { return attackDiration; }
        }

        public Vector3 AttackPosition
        {
            get { return attackPosition; }
        }

    }

    /// <summary>
    /// Returned by Character.BeDamageBySkill, carrying the damage actually subtracted from HP.
    /// </summary>
    public struct AttackResult
    {
        /// <summary>
        /// 是否取消
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// 最终伤害
        /// </summary>
        public int FinalDamage { get; set; }
    }

    /// <summary>
    /// 治疗事件参数，处理者可以修改治疗量
    /// </summary>
    public class HealEventArgs
    {
        public HealEventArgs(Character HealSource, int HealValue, HealMode HealMode)
        {
            this.HealSource = HealSource;
            this.HealValue = HealValue;
            this.HealMode = HealMode;
        }

        public Character HealSource { get; set; }

        public int HealValue { get; set; }

        public HealMode HealMode { get; set; }
    }

    /// <summary>
    /// Buff伤害事件参数，处理者可以修改伤害和伤害类型
    /// </summary>
    public class DamageBuffEventArgs
    {
        public DamageBuffEventArgs(DamageMode DamageMode, int Damage, Buff source)
        {
            this.DamageMode = DamageMode;
            this.Damage = Damage;
            this.source = source;
        }

        public DamageMode DamageMode { get; set; }

        public int Damage { get; set; }

        public Buff source { get; private set; }
    }
}
