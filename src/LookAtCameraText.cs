using UnityEngine;

public class LookAtCameraText : MonoBehaviour {

	public Camera myCamera;
	// Update is called once per frame
	void Update () {
		//Used to make text look always towards the camera
		transform.LookAt (transform.position + myCamera.transform.rotation * Vector3.forward, myCamera.transform.rotation * Vector3.up);
	}
}
