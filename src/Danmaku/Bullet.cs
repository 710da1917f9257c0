/*
 * Base for bullet components tracked by BulletManager. InsertBullet gives each bullet an id and
 * calls Initialization, and RefreshAndJudge then runs once per frame while the bullet is in the
 * registry. Subclasses do the movement and hit checks.
 */
using UnityEngine;

namespace Danmaku
{
    public abstract class Bullet : MonoBehaviour
    {
        /// <summary>
        /// 子弹现在的位置
        /// </summary>
        public Vector2 Position;

        //子弹的目标，至少需要包含Position属性
        public Character enemyTarget;

        //子弹生成源技能
        public Skill source;

        //子弹是否被计算过擦弹
        public bool GrazeJudged;

        /// <summary>
        /// 子弹ID，用于建立子弹字典BulletList
        /// </summary>
        public int id;

        /// <summary>
        /// 子弹攻击恢复的MP值
        /// </summary>
        public int MPGraze;

        //子弹具体执行的判定等操作，由外部实现
        public abstract void Initialization();
        public abstract void RefreshAndJudge();
    }

}
