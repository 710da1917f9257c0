/*
 * Copies the camera rotation in LateUpdate, after Update-driven movement, so this object always
 * shares the camera's orientation.
 */
using UnityEngine;

public class UIATZ : MonoBehaviour {

    public Transform CameraTrans;
    private void LateUpdate()
    {
        transform.rotation = CameraTrans.rotation;
    }
}
