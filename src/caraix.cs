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
		speed = UnityEngine.Random.Range(0, max - min);
		float num = play.transform.position.z + (float)UnityEngine.Random.Range(60, yweite);
		float z = (transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, num)).z;
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		int num = 0;
		ContactPoint[] contacts = collision.contacts;
		int length = contacts.Length;
		while (num < length)
		{
			float num2 = contacts[num].otherCollider.transform.parent.position.z + (float)UnityEngine.Random.Range(1, 100);
			float z = (contacts[num].otherCollider.transform.parent.position = new Vector3(contacts[num].otherCollider.transform.parent.position.x, contacts[num].otherCollider.transform.parent.position.y, num2)).z;
			num++;
		}
	}

	public virtual void FixedUpdate()
	{
		raycastsparen = false;
		if (!(Vector3.Distance(transform.parent.position, play.transform.position) >= 9999.0f))
		{
			RaycastHit hitInfo = default(RaycastHit);
			Vector3 direction = transform.TransformDirection(Vector3.forward);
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
			float num = transform.parent.position.z + 0.023f * ((float)min + speed + (float)subwayextraspeed);
			float z = (transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, num)).z;
		}
		else
		{
			float num2 = transform.parent.position.z - 0.023f * ((float)min + speed + (float)subwayextraspeed);
			float z2 = (transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, num2)).z;
		}
	}

	public virtual void nichtmehrsichtbar_neupos()
	{
		if (Vector3.Distance(transform.parent.position, play.transform.position) >= (float)yweite || transform.parent.position.z <= play.transform.position.z)
		{
			speed = UnityEngine.Random.Range(0, max - min);
			randomweite = UnityEngine.Random.Range(0, yweite);
			if (transform.parent.position.z > play.transform.position.z)
			{
				float num = play.transform.position.z + 150.0f + (float)subwaymulti + (float)randomweite;
				float z = (transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, num)).z;
			}
			else if (transform.parent.position.z < play.transform.position.z - 40.0f)
			{
				float num2 = play.transform.position.z + 150.0f + (float)subwaymulti + (float)randomweite;
				float z2 = (transform.parent.position = new Vector3(transform.parent.position.x, transform.parent.position.y, num2)).z;
			}
		}
	}

	public virtual void Main()
	{
		InvokeRepeating("nichtmehrsichtbar_neupos", 1f, 1f);
	}
}
