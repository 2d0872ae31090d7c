/*
 * Each frame, keeps this object's local height 0.32 above the wheel's local height and leaves its
 * x and z unchanged.
 */
using UnityEngine;

public class CymeVoeSuspension : MonoBehaviour {
	public GameObject wheel;
	void Update(){
		transform.localPosition = new Vector3 (transform.localPosition.x,wheel.transform.localPosition.y + 0.32f,transform.localPosition.z);
	}
}
