/*
 * Follows the player at the offset it had at Start, applied in LateUpdate so it uses the player's
 * final position each frame; up lifts it.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
	public GameObject player;
	public static Camera instance;

	Vector3 offset = Vector3.zero;

    void Start()
    {
		instance = this;
		offset = transform.position - player.transform.position;
	}

    void LateUpdate()
    {
		transform.position = new Vector3(player.transform.position.x + offset.x, player.transform.position.y + offset.y, player.transform.position.z + offset.z);
	}

	public void up()
	{
		offset.y++;
	}
}
