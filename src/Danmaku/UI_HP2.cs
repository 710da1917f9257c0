using UnityEngine;
using UnityEngine.UI;
using Danmaku;

namespace Danmaku
{
    //Controll the HP bar of the enemy
    public class UI_HP2 : MonoBehaviour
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
                GetComponent<Image>().fillAmount = (float)GameSystem.PlayerEnemy.HP / GameSystem.PlayerEnemy.HPMax;
            }
        }
    }
}
