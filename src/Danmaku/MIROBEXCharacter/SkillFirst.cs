/*
 * A skill that fires one BigBullet from the pool. Its Casting phase calls SkillCast, which on a
 * fresh press of fire 1 reruns Initialization, paying the SPA cost and rebuilding the rules. It
 * then spawns the bullet at the owner's ground position, facing the owner's direction. While the
 * button is held and RuleComplete is not yet satisfied, the bullet widens in x and z by expandSpeed
 * a second and is put back at that position on each call.
 */
using UnityEngine;
namespace Danmaku.MIROBEXCharacter
{
    public class SkillFirst: Skill
    {
        private float castTime;
        private GameObject bullet;
        private Character character;
        private float expandSpeed;
        private int spaCost;
        public void Initialization()
        {
            
            expandSpeed = 10;
            spaCost = 10;
            character = owner.owner.GetComponent<Character>();
            // Takes at most the remaining SPA, so SPA never drops below zero: with SPA 4, the cost
            // of 10 leaves 0.
            character.SPA = (character.SPA - Mathf.Min(character.SPA, spaCost));
            castTime = 2;
            RuleCast = new RuleTrue();
            RuleComplete = new RuleTimeOver(castTime);
            RuleEnd = new RuleTrue();
        }
        public override void Enter()
        {

        }
        public override void Casting()
        {
            SkillCast();
        }
        public override void Decast()
        {

        }
        public override void InActive()
        {

        }
        public override void Complete()
        {

        }
        public override void AfterComplete()
        {

        }
        public override  void Exit()
        {

        }
        public void SkillCast() {
            Vector3 source = new Vector3(owner.owner.transform.position.x, 0, owner.owner.transform.position.z);
            Vector3 directionToCast = character.Direction;

            if (Controll.getFire1Down(character.PlayerID))
            {
                Initialization();
                bullet = ObjectPool.GetInstance().GetBullet("BigBullet", source,  GameSystem.GetRotationOfDirection(directionToCast));
            }
            if (Controll.getFire1(character.PlayerID))
            {
                if ((bool)RuleComplete == false)
                {
                    Vector3 tempBulletScale = bullet.transform.localScale;
                    tempBulletScale = new Vector3(tempBulletScale.x + expandSpeed * Time.deltaTime, tempBulletScale.y, tempBulletScale.z + expandSpeed *Time.deltaTime);
                    bullet.transform.localScale = tempBulletScale;
                    bullet.transform.position = source;
                }
            }
        }
    }
}
