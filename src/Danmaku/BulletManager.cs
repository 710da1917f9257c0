/*
 * Global bullet registry keyed by id and held in static fields. Insertions and removals are queued
 * and applied at the end of Update, after every registered bullet has run RefreshAndJudge. Bullets
 * can therefore spawn or remove bullets during the loop without changing the dictionary that is
 * being enumerated.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Danmaku
{
    public class BulletManager : MonoBehaviour
    {
        //Id赋值器，使得id不重复
        public static int Id = 0;

        //保存子弹数量的队列
        public static Dictionary<int, Bullet> bullets = new Dictionary<int, Bullet>();

        //需要剔除的子弹id
        public static List<int> IdsToRemove = new List<int>();

        //需要添加的子弹
        public static List<Bullet> BulletsToAdd = new List<Bullet>();

        public static void ClearBulletManager()
        {
            if (bullets.Count > 0)
            {
                bullets.Clear();
            }

            if(IdsToRemove.Count > 0)
            {
                IdsToRemove.Clear();
            }

            if (BulletsToAdd.Count > 0)
            {
                BulletsToAdd.Clear();
            }

        }

        // Use this for initialization
        void Start()
        {

        }

        public static void InsertBullet(Bullet b)
        {
            // Ids come from one static counter that ClearBulletManager does not reset, so they
            // stay unique across clears.
            b.id = Id++;
            BulletsToAdd.Add(b);
            b.Initialization();
        }

        public static void RemoveBullet(Bullet b)
        {
            IdsToRemove.Add(b.id);
        }

        // Update is called once per frame
        void Update()
        {
            foreach (KeyValuePair<int, Bullet> a in bullets)
            {
                a.Value.RefreshAndJudge();
            }

            // Removals run before additions, so a bullet removed in the same frame it was inserted
            // is still added.
            foreach (int i in IdsToRemove)
            {
                bullets.Remove(i);
            }
            IdsToRemove.Clear();

            foreach(Bullet b in BulletsToAdd)
            {
                bullets.Add(b.id, b);
            }
            BulletsToAdd.Clear();

        }

    }

}
