/*
 * Nudges any object entering its trigger 0.01 units along world x.
 */
using UnityEngine;

public class InnerCircle : MonoBehaviour
{
	void Start()
    {
		
	}

    void Update()
    {
		
	}

	void OnTriggerEnter(Collider collision)
	{
		collision.transform.position += new Vector3(0.01f, 0, 0);
	}
}
