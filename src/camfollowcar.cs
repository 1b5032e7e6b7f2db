/*
 * Follows the first child of carsmanager along z only, keeping the z gap measured at start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class camfollowcar : MonoBehaviour {
private GameObject carmanager;
private Transform car;
private float meinepos;
public int xfollow = 2;
public IEnumerator Start () {
	carmanager = GameObject.Find("carsmanager");
	// Waiting a frame lets the Destroy calls in carsmanager.Awake take effect, so child 0 is the
	// kept car.
	yield return typeof(WaitForEndOfFrame);
	car = carmanager.transform.GetChild(0);
	meinepos = transform.position.z - car.transform.position.z;
}
public void Update () {
	if (car){
	Vector3 position = transform.position;
	position.z =car.transform.position.z+meinepos;
	transform.position = position;
	}

	}
	public void FixedUpdate () {
	}
}
