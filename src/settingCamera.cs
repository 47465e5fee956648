/*
 * Forces the main camera to a fixed 0.6 width-to-height aspect ratio when the scene starts.
 */
using UnityEngine;

public class settingCamera : MonoBehaviour {
	void Start () {
        Camera.main.aspect = 0.6f;
	}
	
	void Update () {
	
	}
}
