/*
 * Wanders an object over the XZ plane while the game runs, moving one unit per second in one of
 * four axis directions and picking a new random one past a limit.
 */
using UnityEngine;

public class FakePlayer : MonoBehaviour
{
    int direction;

	void Start()
    {
		direction = Random.Range(0, 4);
    }

    void Update()
    {
		if(!GameEngine.instance.isGameRunning)
			return;

		if (direction == 0)
		{
			// The limit is redrawn every frame between 10 and 15, so the turning point jitters
			// instead of sitting at a fixed edge.
			if (transform.position.x < Random.Range(10f, 15f))
			{
				transform.Translate(new Vector3(1, 0, 0) * Time.deltaTime);
			}
			else
				direction = Random.Range(0, 4);
		}

		if (direction == 1)
		{
			if (transform.position.z > Random.Range(-10f, -15f))
			{
				transform.Translate(new Vector3(0, 0, -1) * Time.deltaTime);
			}
			else
				direction = Random.Range(0, 4);
		}

		if (direction == 2)
		{
			if (transform.position.x > Random.Range(-10f, -15f))
			{
				transform.Translate(new Vector3(-1, 0, 0) * Time.deltaTime);
			}
			else
				direction = Random.Range(0, 4);
		}

		if (direction == 3)
		{
			if (transform.position.z < Random.Range(10f, 15f))
			{
				transform.Translate(new Vector3(0, 0, 1) * Time.deltaTime);
			}
			else
				direction = Random.Range(0, 4);
		}
	}
}
