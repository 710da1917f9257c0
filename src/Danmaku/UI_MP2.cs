using UnityEngine;
using UnityEngine.UI;
using Danmaku;

namespace Danmaku
{
    //Controll the MP bar of the enemy
    public class UI_MP2 : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void LateUpdate()
        {
            if (GameSystem.PlayerEnemy != null)
            {
                GetComponent<Image>().fillAmount = (float)GameSystem.PlayerEnemy.MP / GameSystem.PlayerEnemy.MpMax;
            }
        }
    }
}
