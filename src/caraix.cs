/*
 * Moves an obstacle car along the z axis relative to the player transform "play", writing every
 * position change to the parent transform. Start places the car a random distance ahead of the
 * player. FixedUpdate drives it each physics step unless a forward raycast finds something.
 * Collisions push touching objects forward. nichtmehrsichtbar_neupos, scheduled by Main, recycles
 * cars that fell behind or got too far away by placing them ahead of the player again.
 */
using System;
using UnityEngine;

[Serializable]
public class caraix : MonoBehaviour
{
	public Transform play;

	private float speed;

	public int yweite;

	public int randomweite;

	public int subwayextraspeed;

	private int subwaymulti;

	private int min;

	private int max;

	public GameObject sourceGO;

	public bool raycastsparen;

	public caraix()
	{
		yweite = 1600;
		subwaymulti = 100;
		min = 25;
		max = 40;
	}

	public virtual void Start()
	{
		sourceGO = GameObject.Find("audio2");
		// Random.Range with ints excludes the upper bound, so with min 25 and max 40 the extra
		// speed is 0 to 14.
		speed = UnityEngine.Random.Range(0, max - min);
		// The spawn distance ahead of the player runs from 60 to yweite minus one, which is 60 to
		// 1599 with the default yweite.
		float startZ = play.transform.position.z + UnityEngine.Random.Range(60, yweite);
		transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, startZ);
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		int i = 0;
		ContactPoint[] contacts = collision.contacts;
		int length = contacts.Length;
		while (i < length)
		{
			// Each contacted collider's parent is moved 1 to 99 units further along z.
			float pushedZ = contacts[i].otherCollider.transform.parent.position.z + UnityEngine.Random.Range(1, 100);
			contacts[i].otherCollider.transform.parent.position = new Vector3(contacts[i].otherCollider.transform.parent.position.x, contacts[i].otherCollider.transform.parent.position.y, pushedZ);
			i++;
		}
	}

	public virtual void FixedUpdate()
	{
		raycastsparen = false;
		if (Vector3.Distance(transform.parent.position, play.transform.position) < 9999.0f)
		{
			RaycastHit hitInfo = default(RaycastHit);
			Vector3 direction = transform.TransformDirection(Vector3.forward);
			// A hit within 20 units ahead sets raycastsparen. That blocks movement for this step
			// and zeroes the random extra speed, so the car later resumes at min plus
			// subwayextraspeed.
			if (Physics.Raycast(transform.position, direction, out hitInfo, 20.0f))
			{
				raycastsparen = true;
			}
		}
		if (raycastsparen)
		{
			if (speed > 0.0f)
			{
				speed = 0.0f;
			}
		}
		else if (transform.parent.rotation.y == 0.0f)
		{
			// A zero y component in the parent's rotation quaternion means travel toward +z, and
			// any other value travels toward -z. With min 25, speed 10 and no subway bonus, the
			// step is 0.023 × 35 = 0.805 units.
			float drivenZ = transform.parent.position.z + 0.023f * (min + speed + subwayextraspeed);
			transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, drivenZ);
		}
		else
		{
			float drivenZ = transform.parent.position.z - 0.023f * (min + speed + subwayextraspeed);
			transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, drivenZ);
		}
	}

	public virtual void nichtmehrsichtbar_neupos()
	{
		// Recycling is considered only when the car is at least yweite away or not ahead of the
		// player.
		if (Vector3.Distance(transform.parent.position, play.transform.position) >= yweite || transform.parent.position.z <= play.transform.position.z)
		{
			speed = UnityEngine.Random.Range(0, max - min);
			randomweite = UnityEngine.Random.Range(0, yweite);
			if (transform.parent.position.z > play.transform.position.z)
			{
				// The car respawns 250 units plus 0 to yweite minus one ahead of the player, from
				// 150 + subwaymulti (100) + randomweite. A car that is behind the player by 40
				// units or less is left where it is.
				float respawnZ = play.transform.position.z + 150.0f + subwaymulti + randomweite;
				transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, respawnZ);
			}
			else if (transform.parent.position.z < play.transform.position.z - 40.0f)
			{
				float respawnZ = play.transform.position.z + 150.0f + subwaymulti + randomweite;
				transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, respawnZ);
			}
		}
	}

	public virtual void Main()
	{
		// Runs the recycle check once a second, starting after one second.
		InvokeRepeating("nichtmehrsichtbar_neupos", 1f, 1f);
	}
}
