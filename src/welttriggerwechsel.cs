/*
 * Swaps objects at start and whenever an object named "infiniteworldpointer" enters the trigger:
 * children named "welt" under this object's parent return to the "weltenwechsler" pool, then one
 * pool child picked at random moves under that parent, re-centred.
 */
using UnityEngine;

[System.Serializable]
public class welttriggerwechsel : MonoBehaviour {


	Transform weltenwechslerparent;

	// Use this for initialization
	void Awake () {
		weltenwechslerparent = GameObject.Find ("weltenwechsler").transform;

		foreach (Transform X in weltenwechslerparent) {
			
			X.transform.localPosition = Vector3.zero;
		}


		randomworld ();

	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.name == "infiniteworldpointer") {
			randomworld();
		}

	}

	public void randomworld(){
		
		// Skips the return step when this object is its parent's only child.
		if (transform.parent.childCount > 1) {

			foreach (Transform X in transform.parent) 
			{
				if (X.name == "welt") 
				{
					ChangeParentAndReposition (X.transform, weltenwechslerparent);
				}
			}

		}
		// Integer Range excludes the upper bound, so each pool index can be drawn.
		int randomnumber = Random.Range (0, weltenwechslerparent.childCount);
		int counter = 0;
		foreach (Transform X in weltenwechslerparent) {

			if (randomnumber == counter) {

				ChangeParentAndReposition (X.transform, gameObject.transform.parent);

			}

			counter++;
		}
	}

	public void ChangeParentAndReposition(Transform childToMove, Transform newParent) {
		if(childToMove && newParent) 
		{ 
			childToMove.SetParent(newParent); childToMove.localPosition = Vector3.zero; 
		}
		else
			Debug.LogWarning("Assign Objects in Inspector");
	}
}
