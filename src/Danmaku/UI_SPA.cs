using UnityEngine;
using UnityEngine.UI;
using Danmaku;

namespace Danmaku
{
    //Controll the SPA bar of the player
    public class UI_SPA : MonoBehaviour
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
                GetComponent<Image>().fillAmount = (float)GameSystem.Player.SPA / GameSystem.Player.spAMax;
            }
        }
    }
}
