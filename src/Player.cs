/*
 * Moves the object across the horizontal plane while the mouse or touch is dragged during a
 * running game, keeping x and z within ±20.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    Vector3 tPos=Vector3.zero;
    bool holding = false;
    Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // All input is ignored while GameEngine reports the game stopped.
        if (!GameEngine.instance.isGameRunning) { return; }
        if (Input.GetMouseButtonDown(0))
        {
            tPos = Input.mousePosition;
            holding = true;
        }
        if (holding) {
            // The offset is measured from the press point, not from the last frame, so it is added
            // again every frame: holding 400 px to the right moves 0.1 units per frame.
            Vector3 slided = Input.mousePosition - tPos;
            Vector3 t = transform.position + new Vector3(slided.x * 0.00025f, 0, slided.y * 0.00025f);
            if (t.x > 20) {
                t.x = 20;
            }
            if (t.x < -20)
            {
                t.x = -20;
            }
            if (t.z > 20)
            {
                t.z = 20;
            }
            if (t.z < -20)
            {
                t.z = -20;
            }
            transform.position = t;
        }
        if (Input.GetMouseButtonUp(0)) {
            holding = false;
        }
    }
}
