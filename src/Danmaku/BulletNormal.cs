/*
 * A straight-moving bullet that advances along Direction at speed each frame. It deals damage once
 * and returns to the pool on contact, grants graze MP at most once per use, and recycles 10 units
 * outside the battlefield radius.
 */
using Danmaku;
using UnityEngine;
namespace Danmaku
{
    public class BulletNormal : Bullet
    {
        /// <summary>
        /// TestScene Bullet,poking Script
        /// </summary>
        public float speed;
        private Vector2 d;
        public int damage;
        public float radius;
        public Vector2 Direction
        {
            get { return d; }
            set
            {
                d = value;
                transform.rotation = GameSystem.GetRotationOfDirection(d);
            }
        }
        public override void Initialization()
        {
            // Re-arms the one-time graze so each pool reuse can graze again.
            GrazeJudged = false;
        }
        public override void RefreshAndJudge()
        {
            // Direction is not normalized, so its length scales the travel speed.
            Position += Direction * speed * Time.deltaTime;
            transform.position = new Vector3(Position.x, 0, Position.y);
            if ((enemyTarget.Position - Position).magnitude <= (radius + enemyTarget.Radius))
            {
                enemyTarget.BeDamageBySkill(damage, source,Vector2.zero);
                ObjectPool.GetInstance().RecycleObj(gameObject);
            }
            // The checks below still run in the frame the bullet is recycled.
            if (!GrazeJudged)
            {
                if ((enemyTarget.Position - Position).magnitude <= (radius + 1 + enemyTarget.Radius))
                {
                    GrazeJudged = true;
                    enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                }
            }
            if (Position.magnitude >= GameSystem.BattleFieldRadius + 10)
            {
                ObjectPool.GetInstance().RecycleObj(gameObject);
            }
        }
    }
}
