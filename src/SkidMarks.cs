/*
 * Keeps this object at a wheel's current centre and shows a skid-mark object while the wheel
 * slides sideways.
 */
using UnityEngine;

[System.Serializable]
public class SkidMarks : MonoBehaviour {
	
	public WheelCollider CorrespondingCollider;
	public GameObject skidMarkPrefab;	
	
	
	public void Start () {
		skidMarkPrefab.gameObject.SetActive (false);
	}
	
	public void Update () {
	//Changing the Colliders Position with the Wheels
   RaycastHit hit;
   Vector3 lowestPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
   if (Physics.Raycast(lowestPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) ) {
      // A hit places it one radius above the ground; otherwise it hangs at full suspension length
      // below the collider centre.
      transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
   } else {
      transform.position = lowestPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
   }
   
	WheelHit CorrespondingGroundHit;
	CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
	
	//Activating the Skidmark if the Wheel tends to Skid
	  
 if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 0.8f ) {
 	// Marks turn on above 0.8 slip and off at 0.75 or less; between the two the state holds, which
 	// avoids flicker.
 	skidMarkPrefab.gameObject.SetActive (true); 
 	} else if(Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) <= 0.75f) {
 	
 	skidMarkPrefab.gameObject.SetActive (false);
 	}
 }
}
