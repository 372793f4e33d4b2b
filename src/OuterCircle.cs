/*
 * Turns gravity on for rigidbodies while they are inside this trigger and off again when they
 * leave, so objects only fall within its area.
 */
using UnityEngine;

public class OuterCircle : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}

	void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject.GetComponent<Rigidbody>())
		{
			collision.gameObject.GetComponent<Rigidbody>().useGravity = true;
		}
	}

	void OnTriggerExit(Collider collision)
	{
		if (collision.gameObject.GetComponent<Rigidbody>())
		{
			collision.gameObject.GetComponent<Rigidbody>().useGravity = false;
		}
	}
}
