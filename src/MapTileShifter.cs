/*
 * Keeps a 3x3 grid of tiles recentred on the tile that this object's trigger touches, by moving
 * the far row or column three places across. Tiles are tracked only by name, "1" to "9" row by
 * row, and map is kept sorted so that map[i] is named i+1. Each shift moves one line of tiles,
 * renames all nine, then calls SortArray before anything reads map again.
 */
using UnityEngine;

[System.Serializable]
public class MapTileShifter : MonoBehaviour {
public GameObject[] map;
/// <summary>
/// Fixed at 1 in Start, so each jump is 3 local units.
/// </summary>
private int size;
public void Start () {
	size = 1;
}

/// <summary>
/// The touched object's name picks the shift, and "5" matches nothing. A touched tile always ends
/// renamed "5" (for "1", moveleft makes it "2", then ShiftTilesUp makes that "5"), so later checks
/// in the same call don't fire.
/// </summary>
public void OnTriggerStay(Collider other) {
	if (other.gameObject.name == "4") {
		moveleft();
	} 
	if (other.gameObject.name == "6") {
		moveright();
	} 
	if (other.gameObject.name == "2") {
		print (other.gameObject.name);
		ShiftTilesUp();
	} 
	if (other.gameObject.name == "8") {
		ShiftTilesDown();
	} 
	// The second shift indexes map by position, so it depends on the sort that ends the first one.
	if (other.gameObject.name == "1") {
		moveleft();
		ShiftTilesUp();
	}
	if (other.gameObject.name == "3") { 
		moveright();
		ShiftTilesUp();
	} 
	if (other.gameObject.name == "7") {
		moveleft();
		ShiftTilesDown();
	}
	if (other.gameObject.name == "9") { 
		moveright();
		ShiftTilesDown();
	}  
}

public void OnTriggerEnter(Collider other) {
}
/// <summary>
/// The column named "3","6","9" moves -3*size in z to the left side; in each row, names by index go
/// from "1","2","3" to "2","3","1".
/// </summary>
public void moveleft(){
	Vector3 position = map[2].transform.localPosition;
	position.z = map[2].transform.localPosition.z-3*size;
	map[2].transform.localPosition = position;
	map[2].gameObject.name = "1";
	map[0].gameObject.name = "2";
	map[1].gameObject.name = "3";
	
	position = map[5].transform.localPosition;
	position.z = map[5].transform.localPosition.z-3*size;
	map[5].transform.localPosition = position;
	map[5].gameObject.name = "4";
	map[3].gameObject.name = "5";
	map[4].gameObject.name = "6";
	
	position = map[8].transform.localPosition;
	position.z = map[8].transform.localPosition.z-3*size;
	map[8].transform.localPosition = position;
	map[8].gameObject.name = "7";
	map[6].gameObject.name = "8";
	map[7].gameObject.name = "9";
	SortArray(map);
}
public void moveright(){
	Vector3 position = map[0].transform.localPosition;
	position.z = map[0].transform.localPosition.z+3*size;
	map[0].transform.localPosition = position;
	map[0].gameObject.name = "3";
	map[2].gameObject.name = "2";
	map[1].gameObject.name = "1";
	
	position = map[3].transform.localPosition;
	position.z = map[3].transform.localPosition.z+3*size;
	map[3].transform.localPosition = position;
	map[3].gameObject.name = "6";
	map[5].gameObject.name = "5";
	map[4].gameObject.name = "4";
	
	position = map[6].transform.localPosition;
	position.z = map[6].transform.localPosition.z+3*size;
	map[6].transform.localPosition = position;
	map[6].gameObject.name = "9";
	map[8].gameObject.name = "8";
	map[7].gameObject.name = "7";
	SortArray(map);
}

/// <summary>
/// The row "7","8","9" moves +3*size in x to become the top row, and the other two rows are renamed
/// one row down.
/// </summary>
public void ShiftTilesUp(){
	Vector3 position = map[6].transform.localPosition;
	position.x = map[6].transform.localPosition.x+3*size;
	map[6].transform.localPosition = position;
	map[6].gameObject.name = "1";
	map[3].gameObject.name = "7";
	map[0].gameObject.name = "4";
	
	position = map[7].transform.localPosition;
	position.x = map[7].transform.localPosition.x+3*size;
	map[7].transform.localPosition = position;
	map[7].gameObject.name = "2";
	map[4].gameObject.name = "8";
	map[1].gameObject.name = "5";
	
	position = map[8].transform.localPosition;
	position.x = map[8].transform.localPosition.x+3*size;
	map[8].transform.localPosition = position;
	map[8].gameObject.name = "3";
	map[5].gameObject.name = "9";
	map[2].gameObject.name = "6";
	SortArray(map);
}

public void ShiftTilesDown(){
	Vector3 position = map[0].transform.localPosition;
	position.x = map[0].transform.localPosition.x-3*size;
	map[0].transform.localPosition = position;
	map[3].gameObject.name = "1";
	map[6].gameObject.name = "4";
	map[0].gameObject.name = "7";
	
	position = map[1].transform.localPosition;
	position.x = map[1].transform.localPosition.x-3*size;
	map[1].transform.localPosition = position;
	map[4].gameObject.name = "2";
	map[7].gameObject.name = "5";
	map[1].gameObject.name = "8";
	
	position = map[2].transform.localPosition;
	position.x = map[2].transform.localPosition.x-3*size;
	map[2].transform.localPosition = position;
	map[5].gameObject.name = "3";
	map[8].gameObject.name = "6";
	map[2].gameObject.name = "9";
	SortArray(map);
}

/// <summary>
/// Exchange sort by name, done in place; single-digit names compare like numbers, and nine tiles
/// take 36 comparisons.
/// </summary>
public void SortArray(GameObject[] goArray){
	GameObject temp;
   for (int write=0; write<goArray.Length; write++) {
       for (int sort=write+1; sort<goArray.Length; sort++) {
           if (string.Compare(goArray[write].name, goArray[sort].name) > 0) {
               temp = goArray[write];
               goArray[write] = goArray[sort];
               goArray[sort] = temp;
           }
       }
   }
}
}
