/*
 * Follows the car selected by spiel.car with a damped camera, easing smoothTime down after start
 * and then randomising it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cameramainmenu : MonoBehaviour {
public Transform[] cars;
public Transform target;
public float smoothTime = 3.3f;
private Vector3 velocity = Vector3.zero;
public float damping = 6.0f;
public bool smooth = true;
public void FixedUpdate () {
 // The offset is in the target's local space, so it turns with the car.
 Vector3 xcamerapos = target.TransformPoint(new Vector3(0,4,13)); 
 transform.position =  Vector3.SmoothDamp (transform.position, xcamerapos, ref velocity,  smoothTime);
 
  	if (target) {
		  if (smooth)
      {
          // Look at and dampen the rotation
          Quaternion rotation  =  Quaternion.LookRotation(target.position - transform.position);
          transform.rotation  =  Quaternion.Slerp(transform.rotation,  rotation,  Time.deltaTime * damping);
      }
      else
      {
          // Just lookat
          transform.LookAt(target);
      }
	}
 
 
}

public IEnumerator Start () {
	
	newtarget();
	
	if (GetComponent<Rigidbody>()) {
	
	GetComponent<Rigidbody>().freezeRotation = true;
	
	}
for (int i = 0; i<5; i++){
	Invoke("smoothless", 1);
	yield return new WaitForSeconds(1);
}
	InvokeRepeating("rndmov", 3, 3);
} 
public void newtarget () {
 // spiel.car is one-based: car 1 is cars[0].
 target = cars[spiel.car-1];
}
public void smoothless () {
if (smoothTime > 0.6f)
	smoothTime = smoothTime - 0.5f;
 
}
public void rndmov () {
	smoothTime = 0.3f+Random.value*2.3f;
}
}
