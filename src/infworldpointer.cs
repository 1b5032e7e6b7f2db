/*
 * Copies truck's x and z onto this object each frame, leaving its own height unchanged.
 */
using UnityEngine;

[System.Serializable]
public class infworldpointer : MonoBehaviour {
public Transform truck;
public void Start () {

}

public void Update () {
	if (truck){ 
	Vector3 position = transform.position;
	position.x = truck.transform.position.x;
	transform.position = position;
	position = transform.position;
	position.z = truck.transform.position.z;
	transform.position = position;
	}
}
}
