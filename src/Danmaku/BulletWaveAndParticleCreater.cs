/*
 * An emitter bullet that, for six seconds, spawns three BulletNormal projectiles 120 apart every
 * 0.05 s, turning the spread faster over time, then recycles itself.
 */
using UnityEngine;
namespace Danmaku {
	public class BulletWaveAndParticleCreater : Bullet {

		public float AngleSpeedVar;
		private float angle;
		private float time;
		private float CreateTime;

		public override void Initialization()
		{
			time = 0;
			angle = 0;
			CreateTime = 0;
		}

		public override void RefreshAndJudge()
		{
			time += Time.deltaTime;
			// The turn rate grows with elapsed time, so the angle grows with the square of time.
			angle += time * AngleSpeedVar * Time.deltaTime;
			if(time>=CreateTime)
			{
				// After a long frame, CreateTime trails behind time, so one burst fires on each
				// following frame until it catches up.
				CreateTime += 0.05f;
				for(int i = 0;i<3;i++)
				{
					float _angle = angle + i*120;
					BulletNormal ball = ObjectPool.GetInstance().GetBullet("YoumuC/BulletParticleAndWave", transform.position, Quaternion.identity).GetComponent<BulletNormal>();
					ball.enemyTarget = enemyTarget;
					ball.Position = Position;
					ball.source = source;
					ball.Direction = GameSystem.ConvertEularAnglesToDiration(_angle);
				}
			}
			if(time>= 6)
			{
				ObjectPool.GetInstance().RecycleObj(this.gameObject);
			}
		}
	}
}
