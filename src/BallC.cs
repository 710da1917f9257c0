/*
 * Fades a mesh's _TintColor: BC climbs toward 1 at 1.5 per second while Lock is set and falls
 * toward 0 otherwise, and CRSet and CRReset toggle Lock and the scale.
 */
using UnityEngine;

public class BallC : MonoBehaviour {

	Color startColor;
	public Color CR;

	public bool Lock;

	public float BC = 1;
	void Start () {
		startColor = GetComponent<MeshRenderer> ().material.GetColor ("_TintColor");
	}
	
	// Update is called once per frame
	void Update () {
		if (Lock) {
			if (BC < 1)BC += Time.deltaTime * 1.5f;
		}else{
			if (BC > 0)BC -= Time.deltaTime * 1.5f;
		}



	}
	void LateUpdate(){
		
		if (Lock) {
			// Once BC reaches 1 the locked tint is no longer rewritten, whereas the unlocked
			// branch writes the start color times BC every frame.
			if (BC < 1)
				GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", CR * BC);
		} else {
			GetComponent<MeshRenderer> ().material.SetColor ("_TintColor", startColor * BC);
		}
		

	}
	public void CRSet(){
		
				Lock = true;
				transform.localScale = new Vector3 (1f, 1f, 1f);	

	}
	public void CRReset(){

		Lock = false;
		transform.localScale = new Vector3 (2f, 2f, 2f);	
	}
}
