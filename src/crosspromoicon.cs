/*
 * Fills a RawImage with a cross-promotion icon and makes it a button that opens a link. An
 * instance with starticonload set downloads a semicolon-separated list and picks a random entry.
 * It stores that entry's links in PlayerPrefs and keeps the downloaded texture on a named
 * GameObject that survives scene loads. Other instances, and later scenes, reuse that shared
 * object's texture, polling for it while it is absent. When a download fails, the icon's
 * GameObject is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class crosspromoicon : MonoBehaviour
{
	public bool starticonload;

	public bool bgtransparent;

	public virtual IEnumerator Start()
	{
		if (bgtransparent)
		{
			((RawImage)transform.GetComponent(typeof(RawImage))).enabled = false;
		}
		// The persistent GameObject found by this name serves as a shared cache, and if it already
		// exists no download happens.
		if (GameObject.Find("_tmp.crosspromoimgALTEVIA") == null)
		{
			if (starticonload)
			{
				WWW request = new WWW("http://promo-server.example/app/android/icondata/");
				yield return request;
				if (!string.IsNullOrEmpty(request.error) || request.text == string.Empty)
				{
					print(request.error);
					UnityEngine.Object.Destroy(gameObject);
					yield break;
				}
				string responseText = request.text;
				string[] parts = responseText.Split(';');
				// Element 0 is the more-games link, and the rest are pairs of link and image URL.
				// For "m;l1;i1;l2;i2" there are (5 - 1) / 2 = 2 pairs, and a pick of 1 stores l2
				// and loads i2.
				int pairCount = (parts.Length - 1) / 2;
				int pickIndex = UnityEngine.Random.Range(0, pairCount);
				PlayerPrefs.SetString("crosspromourlALTEVIA", parts[1 + pickIndex * 2]);
				PlayerPrefs.SetString("crosspromourlALTEVIAmoregames", parts[0]);
				string imageUrl = parts[1 + pickIndex * 2 + 1];
				WWW imageRequest = new WWW(imageUrl);
				yield return imageRequest;
				if (!string.IsNullOrEmpty(imageRequest.error))
				{
					UnityEngine.Object.Destroy(gameObject);
					yield break;
				}
				// The cache object is created only after the image has loaded, so waiting
				// instances find a texture on it.
				RawImage tmpImage = (RawImage)new GameObject("_tmp.crosspromoimgALTEVIA").AddComponent(typeof(RawImage));
				tmpImage.texture = imageRequest.texture;
				UnityEngine.Object.DontDestroyOnLoad(tmpImage.gameObject);
				if (!((RawImage)transform.GetComponent(typeof(RawImage))).enabled)
				{
					((RawImage)transform.GetComponent(typeof(RawImage))).enabled = true;
				}
				((RawImage)transform.GetComponent(typeof(RawImage))).texture = imageRequest.texture;
				Button iconButton = (Button)transform.gameObject.AddComponent(typeof(Button));
				iconButton.onClick.AddListener(urlx);
			}
			else
			{
				// Waits up to ten seconds, checking once per second, for a loading instance to
				// create the cache object.
				int retryLimit = 10;
				for (int attempt = 0; attempt < retryLimit; attempt++)
				{
					yield return new WaitForSeconds(1f);
					if (GameObject.Find("_tmp.crosspromoimgALTEVIA") != null)
					{
						if (((RawImage)GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent(typeof(RawImage))).texture)
						{
							// Setting the counter to the limit ends the loop after this pass.
							attempt = retryLimit;
							if (!((RawImage)transform.GetComponent(typeof(RawImage))).enabled)
							{
								((RawImage)transform.GetComponent(typeof(RawImage))).enabled = true;
							}
							((RawImage)transform.GetComponent(typeof(RawImage))).texture = ((RawImage)GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent(typeof(RawImage))).texture;
							Button linkButton = (Button)transform.gameObject.AddComponent(typeof(Button));
							linkButton.onClick.AddListener(urlx);
						}
					}
					else if (attempt >= retryLimit - 1)
					{
						// If the cache object is still missing on the final attempt, the icon
						// removes itself.
						UnityEngine.Object.Destroy(gameObject);
					}
				}
			}
		}
		else
		{
			if (!((RawImage)transform.GetComponent(typeof(RawImage))).enabled)
			{
				((RawImage)transform.GetComponent(typeof(RawImage))).enabled = true;
			}
			((RawImage)transform.GetComponent(typeof(RawImage))).texture = ((RawImage)GameObject.Find("_tmp.crosspromoimgALTEVIA").GetComponent(typeof(RawImage))).texture;
			Button fallbackButton = (Button)transform.gameObject.AddComponent(typeof(Button));
			fallbackButton.onClick.AddListener(urlx);
		}
	}

	public virtual void urlx()
	{
		// Opens the link stored for the chosen promotion entry; this is the click handler added in
		// Start.
		Application.OpenURL(PlayerPrefs.GetString("crosspromourlALTEVIA"));
	}

	public virtual void moregames()
	{
		Application.OpenURL(PlayerPrefs.GetString("crosspromourlALTEVIAmoregames"));
	}

	public virtual void Main()
	{
	}
}
