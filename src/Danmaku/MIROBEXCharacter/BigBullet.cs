/*
 * A pooled bullet that hits the enemy target inside radius 1 and grants graze MP in the ring just
 * outside it. Initialization must run first: it copies the fire point's pose and takes the target
 * from the source chain. Each RefreshAndJudge call then tests for a hit, which sends it back to
 * the pool, or else tests for a graze and steps forward.
 */
using UnityEngine;

namespace Danmaku.MIROBEXCharacter
{
    public class BigBullet: Bullet {
        public Character owner;
        public GameObject firePos;
        private float radius;
        private float speed;
        private GameObject mainBullet;
        private float destoryRadius = GameSystem.BattleFieldRadius + 10;
        public override void Initialization()
        {
            radius = 1;
            speed = 10;
            transform.position = new Vector3(firePos.transform.position.x, 0, firePos.transform.position.z);

            transform.rotation = firePos.transform.rotation;
            owner = FindObjectOfType<CharacterB>();
            enemyTarget = source.owner.owner.enemyTarget;
        }
        bool JudgeAttack()
        {
            bool b = false;
            // Both positions are measured on the x-z ground plane, and JudgeBrush later measures
            // these same values; neither transform is changed.
            Position = new Vector2(transform.position.x, transform.position.z);
            if (enemyTarget != null)
            {
                if (Vector2.Distance(Position, enemyTarget.Position) <= radius)
                {
                    b = true;
                }
                else {
                    b = false;
                }
            }

            return b;
        }
        bool JudgeBrush()
        {
            bool b = false;
            if (enemyTarget != null)
            {
                // With radius 1 the graze band is (1, 2]: a target 1.5 away grazes, while one 1.0
                // away is a hit instead, so the two never both fire.
                if (Vector2.Distance(Position, enemyTarget.Position) <= radius + 1 && Vector2.Distance(Position, enemyTarget.Position) > radius)
                {
                    b = true;
                }
                else {
                    b = false;
                }

            }
            return b;
        }
        /// <summary>
        /// Moves one unit along local forward per call, not scaled by frame time.
        /// </summary>
        void moveForward() {
            transform.Translate(Vector3.forward, Space.Self);
        }
        public override void RefreshAndJudge()
        {
            if (JudgeAttack()) {
                // Knockback points from the bullet to the target in the x-z plane; the bullet goes
                // back to the pool and does nothing more in this call.
                enemyTarget.BeDamageBySkill(10, source, new Vector3(enemyTarget.transform.position.x - this.transform.position.x, 0, enemyTarget.transform.position.z - this.transform.position.z));
                ObjectPool.GetInstance().RecycleObj(this.gameObject);
                return;
            }
            if (JudgeBrush())
            {
                // The cast truncates toward zero, so a product of 2.7 adds 2 MP on every call in
                // which the target stays in the band.
                enemyTarget.MP += (int)(MPGraze * enemyTarget.GrazeRate);
            }
            moveForward();
        }
    }
}
