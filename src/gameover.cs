/*
 * Resets the shared score spiel.score to 0 when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class gameover : MonoBehaviour
{
	public bool end;

	public virtual void Start()
	{
		spiel.score = 0;
	}

	public virtual void Main()
	{
	}
}
