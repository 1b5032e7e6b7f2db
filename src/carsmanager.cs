/*
 * Keeps only the child whose one-based position equals spiel.car and destroys every other child.
 */
using UnityEngine;

[System.Serializable]
public class carsmanager : MonoBehaviour {
public void Awake () {
int cars = spiel.car;
int i=0;
	foreach (Transform child in transform) {
		i++;
		if (i != cars) {
		Destroy(child.gameObject);
		}
	}
	
}

public void Start () {
}

public void Update () {
}
}
