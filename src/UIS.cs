/*
 * Start and end screen UI. It shows both players' points from GameSystem, toggles the description
 * panel, and loads the Main scene behind a black cover.
 */
using Danmaku;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/// <summary>
/// 开始界面，结束界面计分
/// </summary>
public class UIS : MonoBehaviour {

    public GameObject UIDes;
    public GameObject Black;

    public Text texta;
    public Text textb;

    private void Start()
    {
        // Points are read once in Start, so later score changes do not appear until the scene
        // loads again.
        texta.text = GameSystem.APoint.ToString();
        textb.text = GameSystem.BPoint.ToString();
    }
    public void LateUpdate()
    {
        // GetButton is true on every frame the key is held, so the panel stays closed while Cancel
        // is down.
        if (Input.GetButton("Cancel"))
        {
            BackButton();
        }
    }
    public void StartButton()
    {
        Black.SetActive(true);
        SceneManager.LoadScene("Main");
    }
    public void DesButton()
    {
        UIDes.SetActive(true);
    }
    public void BackButton()
    {
        UIDes.SetActive(false);
    }
}
