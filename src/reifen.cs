/*
 * Snaps this object to the kept car's position and yaw each frame, leaving its other rotation axes
 * unchanged; it finds the car after a one-frame wait.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class reifen : MonoBehaviour {
private GameObject carmanager;
private Transform car;
public IEnumerator Start () {
	carmanager = GameObject.Find("carsmanager");
	yield return typeof(WaitForEndOfFrame);
	car = carmanager.transform.GetChild(0);
}

public void Update () {
if (!car) {
 return;}
transform.position = car.transform.position;
Vector3 rotation = transform.eulerAngles;
rotation.y = car.transform.eulerAngles.y;
transform.eulerAngles = rotation;
}
}
