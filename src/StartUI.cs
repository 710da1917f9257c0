/*
 * Title screen: plays music track 0, and on Submit clears the object pool and loads the City
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartUI : MonoBehaviour {

    void Start () {
        AudioManager.Instance.PlayMusic(0);
	}
	
	void Update () {
        if(Input.GetButtonDown("Submit"))
        {
            ObjectPool.GetInstance().ClearPool();
            SceneManager.LoadScene("City");
        }
	}
}
