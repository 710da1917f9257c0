using UnityEngine;
using UnityEngine.UI;
using Danmaku;

namespace Danmaku
{
    //Controll the SPB bar of the enemy
    public class UI_SPB2 : MonoBehaviour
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
                GetComponent<Image>().fillAmount = (float)GameSystem.PlayerEnemy.SPB / GameSystem.PlayerEnemy.spBMax;
            }
        }
    }
}
