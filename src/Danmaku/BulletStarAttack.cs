/*
 * A star bullet that circles a center point on the XZ plane while its radius grows in three
 * phases. It damages its target once on contact and grants the target MP for a near miss. In
 * phases 1 and 2 the center follows the casting character. Phase 1 grows the radius up to
 * RadiusPhase1, phase 2 holds it while a timer runs down, and phase 3 stops following and expands
 * at triple speed until the bullet is recycled at the arena edge.
 */
using UnityEngine;
namespace Danmaku
{
    /// <summary>
    /// 星型弹
    /// </summary>
    public class BulletStarAttack : Bullet
    {
        public Vector2 Center;
        public int damage;
        public float Radius;
        public float bulletRadius;
        public float Omega;
        public float OmegaScale;
        public float RSpeed = 3;
        public float RSpeedCur;
        public float RadiusPhase1;
        public int Phase;
        public int Inv;
        public bool Judged;

        public float time = 2.2f;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Initialization()
        {
            var pos = transform.position;
            Position = new Vector2(pos.x, pos.z);
            // Angular speed comes from the integer Inv in radians per second: a negative Inv spins
            // the other way, and zero leaves the bullet at a fixed angle.
            OmegaScale = Inv;
            Radius = 0;
            Phase = 1;
            Judged = GrazeJudged = false;
            RSpeedCur = RSpeed;
            // Along with RSpeedCur above, the timer is reset here so a recycled bullet starts
            // without a spent hold or an already tripled speed; Omega is not reset, so a caller's
            // starting angle is kept.
            time = 2.2f;
        }

        /// <summary>
        /// 判定
        /// </summary>
        public override void RefreshAndJudge()
        {
            //仅阶段1,2刷新中心
            if(Phase<=2)
             Center = source.owner.owner.Position;

            // The transform takes last frame's Position before the new one is computed, so the
            // drawn object trails the logical position by one frame.
            transform.position = new Vector3(Position.x, 0, Position.y);
            // The angle is measured from +Y: Omega 0 puts the bullet at Center + (0, Radius), and
            // Omega π/2 puts it at Center + (Radius, 0).
            Position = Center + new Vector2(Mathf.Sin(Omega), Mathf.Cos(Omega)) * Radius;
            Omega += OmegaScale * Time.deltaTime;

            //阶段1中，或处于阶段3中才可以增加
            if (Radius < RadiusPhase1 || Phase == 3)
            {
                Radius += Time.deltaTime * RSpeedCur;
            }
            else
            {
                //阶段1到达->阶段2
                if (time > 0)
                {
                    Phase = 2;
                    time -= Time.deltaTime;
                }
                else//阶段2到达->阶段3
                {
                    Phase = 3;
                    // This runs in a single frame, because Phase is now 3 and the next frame takes
                    // the growth branch. For example, with RSpeed 3 the speed becomes 9 units per
                    // second.
                    RSpeedCur *= 3;
                }
            }

            //判定和命中
            if (!Judged)
            {
                // Circle overlap test: a hit happens when the center distance is at most the sum
                // of both radii.
                if ((enemyTarget.Position - Position).magnitude <= bulletRadius + enemyTarget.Radius)
                {
                    Judged = true;
                    enemyTarget.BeDamageBySkill(damage, source, Vector2.zero);
                    // The bullet is recycled on the hit frame, so each bullet deals damage once.
                    ObjectPool.GetInstance().RecycleObj(gameObject);
                }
            }

            //擦弹判定
            if (!GrazeJudged)
            {
                // The graze ring is 1 unit wider than the hit ring, so a hit frame usually also
                // grants graze MP in the same frame.
                if ((enemyTarget.Position - Position).magnitude <= bulletRadius + 1+ enemyTarget.Radius)
                {
                    GrazeJudged = true;
                    enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                }
            }

            //检测边界
            if (Position.magnitude >= GameSystem.BattleFieldRadius+10)
            {
                ObjectPool.GetInstance().RecycleObj(gameObject);
            }
        }
    }
}
