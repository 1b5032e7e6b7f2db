/*
 * Every frame, writes the coin count from unlockcoin.getcoins into the attached Text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class money : MonoBehaviour {

	public Text txt;

	void Awake () {

	}

	void Start () {

		txt = GetComponent<Text>();
	}

	void Update(){

		txt.text = "Money: " + unlockcoin.getcoins ();
	}

}
