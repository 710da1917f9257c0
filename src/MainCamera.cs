/*
 * In LateUpdate, centres the camera over the two characters and sets its height to the larger of
 * their x and z gaps, at least 7, plus 5. For example, a 20-unit x gap gives a height of 25. Both
 * characters must already be set.
 */
using UnityEngine;
using Danmaku;

public class MainCamera : MonoBehaviour
{
    public MainCamera()
    {

    }

    void LateUpdate()
    {
        Vector3 PlayerPosition = GameSystem.Player.transform.position;
        Vector3 EnemyPosition = GameSystem.PlayerEnemy.transform.position;
        Vector3 playerVector = PlayerPosition - EnemyPosition;
        playerVector.x = Mathf.Abs(playerVector.x);
        playerVector.z = Mathf.Abs(playerVector.z);
        float PlayerDistance = (playerVector.x > playerVector.z) ? playerVector.x : playerVector.z;
        Vector3 Centerpos = (PlayerPosition + EnemyPosition) / 2;
        if (PlayerDistance < 7)
        {
            PlayerDistance = 7;
        }
        transform.position = new Vector3(Centerpos.x, PlayerDistance + 5, Centerpos.z);


    }

}
