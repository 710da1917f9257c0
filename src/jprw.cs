/*
 * Hides its own GameObject on Start and publishes it through GameSystem.endcg.
 */
using UnityEngine;
using Danmaku;

public class jprw : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.SetActive (false);
		GameSystem.endcg = this.gameObject;
	}
}
