/*
 * Each frame, asks x_skidmarks to add a mark at this object's position.
 */
using UnityEngine;

[System.Serializable]
public class SkidMarkEmitter : MonoBehaviour {
	public Skidmarks x_skidmarks;
	public void Start () {
	
	}
	
	public void Update () {
		x_skidmarks.AddSkidMark(transform.position, transform.position, 1, 2, 0);
	}
	
}
