/*
 * A skill whose phase hooks all do nothing. Its private Initialization charges the same capped SPA
 * cost as SkillFirst, installs always-true cast and end rules with a RuleTimeOver for completion,
 * and records a spawn point.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Danmaku.MIROBEXCharacter
{
    public class SkillSecond : Skill
    {
        private float castTime;

        private GameObject[] bullets;
        private List<Vector3> bornPos = new List<Vector3>();
        private Character character;
        private float expandSpeed;
        private int spaCost;
        private void Initialization()
        {

            expandSpeed = 10;
            spaCost = 10;
            character = owner.owner.GetComponent<Character>();
            character.SPA = (character.SPA - Mathf.Min(character.SPA, spaCost));
            castTime = 2;
            RuleCast = new RuleTrue();
            RuleComplete = new RuleTimeOver(castTime);
            RuleEnd = new RuleTrue();

            // Offsets the owner's world x and y by 1, with z set to 0 by the Vector2-to-Vector3
            // conversion; each call appends another entry, since bornPos is not cleared here.
            bornPos.Add(new Vector2(owner.owner.transform.position.x + 1, owner.owner.transform.position.y + 1));

        }
        public override void Enter()
        {

        }
        public override void Casting()
        {
          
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
        public override void Exit()
        {

        }
        
    }
}
