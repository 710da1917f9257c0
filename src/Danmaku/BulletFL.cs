/*
 * A decelerating bullet that bursts into BulletNormal shots. Each frame it moves along Direction,
 * loses speedmin speed per second, and every 0.1 s checks hit and graze. After timeFL seconds it
 * spawns CreateCount pooled bullets at its position with random directions and speeds, then
 * recycles itself.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Danmaku
{
    public class BulletFL : Bullet
    {
        //Time for terminate
        public float timeFL;
        //current speed
        float speed;
        //Init speed
        public float speedIni;
        //final deceleration
        public float speedmin;
        //Direction
        public Vector2 Direction;
        //judge radius
        public float radius;
        float time;
        public int damage;
        public int CreateCount;
        public float SpdMin;
        public float SpdZone;
        /// <summary>
        /// Time of the next hit check. Because it starts at 0, the first check runs on the first
        /// frame.
        /// </summary>
        float judgeTime;
        #region Methods
        public override void Initialization()
        {
            speed = speedIni;
            time = 0;
            judgeTime = 0;
            GrazeJudged = false;

        }
        public override void RefreshAndJudge()
        {
            transform.position = new Vector3(Position.x, 0, Position.y);
            Position += Direction * speed * Time.deltaTime;
            // Linear deceleration with no floor: once speed drops below zero, the bullet moves
            // backwards.
            speed -= speedmin * Time.deltaTime;
            time += Time.deltaTime;
            if (time >= timeFL)
            {
                for (int Count = 0; Count < CreateCount; Count++)
                {
                    // The unit 3D vector is cut to its x and y parts. The new bullet's direction
                    // length, and so its effective speed, is therefore at most Spd.
                    Vector2 newDirection = Random.onUnitSphere;
                    // Speed is uniform in [SpdMin, SpdMin + SpdZone].
                    float Spd = Random.value * SpdZone + SpdMin;
                    BulletNormal newBullet = ObjectPool.GetInstance().GetBullet("YoumuC/BulletN", Vector2.zero, Quaternion.identity).GetComponent<BulletNormal>();
                    newBullet.source = source;
                    newBullet.enemyTarget = enemyTarget;
                    newBullet.Direction = newDirection;
                    newBullet.speed = Spd;
                    newBullet.Position = Position;
                }
                ObjectPool.GetInstance().RecycleObj(gameObject);
            }
            if (time > judgeTime)
            {
                judgeTime += 0.1f;
                if ((enemyTarget.Position - Position).magnitude <= (radius + enemyTarget.Radius))
                {
                    enemyTarget.BeDamageBySkill(damage, source,Vector2.zero);
                }
                if ((enemyTarget.Position - Position).magnitude <= (radius + 1 + enemyTarget.Radius))
                {
                    enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                }
            }
        }
        #endregion
    }
}
