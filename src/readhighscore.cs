/*
 * Shows the saved "highscore" PlayerPrefs integer once at start, zero when absent.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class readhighscore : MonoBehaviour {

	public Text txt;

	void Start () {

		txt = GetComponent<Text>();

		txt.text = "Highscore: "+PlayerPrefs.GetInt("highscore");
	}
}
