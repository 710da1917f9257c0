/*
 * Logs one line per frame with the joystick names and the state of eight Fire buttons, each
 * written as "True" or "False", with the two groups of four separated by "||".
 */
using UnityEngine;

public class MyGlobalDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		string s = string.Empty;

		s += string.Join (",", Input.GetJoystickNames ());
		s += ":";
		s += Input.GetButton ("Fire11");
		s += Input.GetButton ("Fire21");
		s += Input.GetButton ("Fire31");
		s += Input.GetButton ("Fire41");
		s += "||";
		s += Input.GetButton ("Fire12");
		s += Input.GetButton ("Fire22");
		s += Input.GetButton ("Fire32");
		s += Input.GetButton ("Fire42");

		Debug.Log (s);
	}
}
