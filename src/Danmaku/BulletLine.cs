/*
 * A laser-like bullet whose hit area is the segment from a tail point StartP to the head Position.
 * The head moves by velocity each frame. The tail stays at the spawn point until the travelled
 * distance exceeds Dis, then moves with the head, so the segment grows to about Dis and then
 * slides. Every 0.1 s it checks hit and graze against that segment, and it recycles 20 units
 * outside the battlefield radius.
 */
using UnityEngine;
namespace Danmaku
{
    public class BulletLine : Bullet
    {
        #region Fields



        //Direction
        private Vector2 D;

        public float radius;

        //Bullet Speed
        public float speed;
        //velocity
        public Vector2 velocity;

        //range of line
        public float Dis;
        private float curDis;

        //Position of start
        private Vector2 StartP;
        public int damage;
        float t;
        float jTime;

        #endregion

        #region Properties
        /// <summary>
        /// velocity is computed only here, from the current speed, so speed must be set before
        /// direction.
        /// </summary>
        public Vector2 direction
        {
            get { return D; }
            set
            {
                D = value;
                velocity = D * speed;
            }
        }
        #endregion



        #region Methods
        public override void Initialization()
        {
            t = -0.1f;
            GrazeJudged = false;
            var temp = transform.position;
            // Both ends start at the transform's XZ position, so the object must be placed before
            // Initialization runs.
            StartP = Position = new Vector2(temp.x, temp.z);
            curDis = 0;
            GetComponent<TrailRenderer>().time = 0;
        }

        public override void RefreshAndJudge()
        {
            if (t < 1)
            { t += Time.deltaTime; }
            // t rises from -0.1 and stops growing once it reaches 1, which lengthens the trail
            // over about the first 1.1 s.
            GetComponent<TrailRenderer>().time = t;
            jTime -= Time.deltaTime;
            Vector2 temp = velocity * Time.deltaTime;
            Position += temp;
            //Rather than constructing a new patterns instance,currentDistance is private for updating infomation in line patterns.
            //if transform LineBullet in to a displacement and LINE,one new bullet more than the old one,decrease calculation cost.
            if (curDis > Dis)
            {
                StartP = StartP + temp;
            }
            else
            {
                // This counts speed, not velocity's length. The two agree only when direction is a
                // unit vector.
                curDis += speed * Time.deltaTime;
            }
            transform.position = new Vector3(Position.x, 0, Position.y);
            if (jTime <= 0)
            {
                jTime += 0.1f;
                if (GameSystem.DistancePointToLine(enemyTarget.Position, StartP, Position) <= (radius + enemyTarget.Radius))
                {
                    enemyTarget.BeDamageBySkill(damage, source, direction);
                }
                if (GameSystem.DistancePointToLine(enemyTarget.Position, StartP, Position) <= (radius + enemyTarget.Radius))
                {
                    enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                }
                if ((Position.sqrMagnitude) >= (GameSystem.BattleFieldRadius + 20) * (GameSystem.BattleFieldRadius + 20))
                {
                    GetComponent<TrailRenderer>().time = 0;
                    ObjectPool.GetInstance().RecycleObj(gameObject);
                }
            }
        }

        #endregion
    }


}
