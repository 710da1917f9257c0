/*
 * A bullet that falls along negative y at a fixed speed. Every 0.05 s it tests hit and graze
 * against enemyTarget, and it recycles once it is 15 units outside the battlefield radius.
 */
using UnityEngine;
using Random = UnityEngine.Random;
namespace Danmaku
{
    class BulletBed : Bullet
    {
        public int damage;

        public float speed;

        /// <summary>
        /// Countdown to the next check. Initialization leaves it alone, so the value set on spawn
        /// or on the prefab is the first delay.
        /// </summary>
        public float time;

        public float radius;

        public override void Initialization()
        {
        }

        public override void RefreshAndJudge()
        {
                Position += Vector2.down * speed * Time.deltaTime;
                time -= Time.deltaTime;
                transform.position = new Vector3(Position.x, 0, Position.y);
                if (time <= 0)
                {
                    // Adding instead of resetting keeps the overshoot: time at -0.03 becomes 0.02.
                    time += 0.05f;
                    if ((enemyTarget.Position - Position).magnitude <= (radius + enemyTarget.Radius))
                    {
                        enemyTarget.BeDamageBySkill(damage, source,Vector2.zero);
                    }
                    // There is no once-only flag, so graze MP is added on every tick the target
                    // stays within radius + 1.
                    if ((enemyTarget.Position - Position).magnitude <= (radius + 1 + enemyTarget.Radius))
                    {
                        enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                    }
                    if (Position.magnitude >= GameSystem.BattleFieldRadius + 15)
                    {
                        ObjectPool.GetInstance().RecycleObj(gameObject);
                    }
                }
        }
    }
}
