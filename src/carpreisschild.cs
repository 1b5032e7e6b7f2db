/*
 * Drives a car price tag in a selection UI. Each frame the parent canvas group is shown only when
 * the parent's name equals the selected car number spiel.car. The tag itself is hidden and its
 * children deactivated once unlockcoin marks that car as bought; otherwise it shows the price.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class carpreisschild : MonoBehaviour
{
	public Text carpreis;

	public Material matcol;

	public Text farbepreis;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (transform.parent.name == spiel.car.ToString())
		{
			((CanvasGroup)transform.parent.GetComponent(typeof(CanvasGroup))).alpha = 1f;
		}
		else
		{
			((CanvasGroup)transform.parent.GetComponent(typeof(CanvasGroup))).alpha = 0f;
		}
		// spiel.car is used as 1-based here, so car 1 reads unlockcoin.car[0].
		if (unlockcoin.car[spiel.car - 1].gekauft == 1)
		{
			((CanvasGroup)transform.GetComponent(typeof(CanvasGroup))).alpha = 0f;
			Disable(gameObject);
		}
		else
		{
			((CanvasGroup)transform.GetComponent(typeof(CanvasGroup))).alpha = 1f;
			Enable(gameObject);
		}
		if (carpreis != null)
		{
			carpreis.text = "Price: " + unlockcoin.car[spiel.car - 1].kosten;
		}
	}

	public virtual void Disable(GameObject go)
	{
		// Only direct children are switched, so this object stays active and its Update keeps
		// running.
		for (int i = 0; i < go.transform.childCount; i++)
		{
			go.transform.GetChild(i).gameObject.active = false;
		}
	}

	public virtual void Enable(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			go.transform.GetChild(i).gameObject.active = true;
		}
	}

	public virtual void Main()
	{
	}
}
