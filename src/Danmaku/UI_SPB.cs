using UnityEngine;
using UnityEngine.UI;
using Danmaku;

namespace Danmaku
{
    //Controll the SPB bar of the player
    public class UI_SPB : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void LateUpdate()
        {
            if (GameSystem.Player != null)
            {
                GetComponent<Image>().fillAmount = (float)GameSystem.Player.SPB / GameSystem.Player.spBMax;
            }
        }
    }
}
