/*
 * A beam bullet that drifts while aiming at its target, pauses, then fires a fixed beam. Phase 0
 * moves Position along velDirection at speedStart for JudgeTime seconds and re-aims Direction at
 * enemyTarget every frame. Phase 1 waits 0.3 s. Phase 2 shows Beam and checks for hits about every
 * 0.1 s for 1.2 s, then returns the object to the pool. Initialization has to run on each reuse to
 * reset the phase and timer and hide the beam.
 */
using UnityEngine;
namespace Danmaku
{
    public class BulletBeamTVDes : Bullet
    {
        private Vector2 d;
        public GameObject Beam;
        public float radius;
        public Vector2 velDirection;
        public float speedStart;
        float speed;
        public float JudgeTime;
        private float time;
        private float a;
        public int CurrentPhase;
        public int damage = 100;
        /// <summary>
        /// Next threshold for the phase 2 countdown. When time falls to it, one hit check runs and
        /// T moves 0.1 lower, so at most one check runs per frame.
        /// </summary>
        float T = 1.2f;
        #region Properties

        public Vector2 Direction
        {
            get { return d; }
            set
            {
                d = value;
                transform.rotation = GameSystem.GetRotationOfDirection(d);
            }
        }
        #endregion
        #region Methods
        public override void Initialization()
        {
            CurrentPhase = 0;
            speed = speedStart;
            time = 0;
            speed = speedStart;
            a = speedStart / JudgeTime;
            Beam.SetActive(false);
        }
        public override void RefreshAndJudge()
        {
            transform.position = new Vector3(Position.x, 0, Position.y);
            switch (CurrentPhase)
            {
                case 0:
                    {
                        time += Time.deltaTime;
                        // Direction is not normalized, so its length is the distance to the
                        // target. It stops updating once phase 0 ends, so the beam keeps the last
                        // aim.
                        Direction = enemyTarget.Position - Position;
                        Position += speed * velDirection * Time.deltaTime;
                        if (time > JudgeTime)
                        {
                            CurrentPhase = 1;
                            time = 0.3f;
                        }
                        break;
                    }
                case 1:
                    {
                        time -= Time.deltaTime;
                        if (time <= 0)
                        {
                            CurrentPhase = 2;
                            time = 1.2f;
                            T = 1.2f;
                            Beam.SetActive(true);
                        }
                        break;
                    }
                case 2:
                    {
                        time -= Time.deltaTime;
                        if (time <= T)
                        {
                            T -= 0.1f;
                            // The beam is the segment from Position to Position + Direction * 100.
                            // A hit needs the target's centre to be within radius plus the
                            // target's radius of that segment.
                            if (GameSystem.DistancePointToLine(enemyTarget.Position, Position, Position + Direction * 100) <= (radius + enemyTarget.Radius))
                            {
                                enemyTarget.BeDamageBySkill(damage, source, Direction);
                            }
                            // This is the same test as the damage check, so each tick that hits
                            // also adds graze MP.
                            if (GameSystem.DistancePointToLine(enemyTarget.Position, Position, Position + Direction * 100) <= (radius + enemyTarget.Radius))
                            {
                                enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
                            }
                        }
                        if (time <= 0)
                        {
                            ObjectPool.GetInstance().RecycleObj(gameObject);
                        }
                        break;
                    }

            }

        }
        #endregion
    }


}
