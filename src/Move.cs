using UnityEngine;

/// <summary>
/// Each key press gives one impulse of speed units, changing velocity by speed divided by mass:
/// with mass 2, D adds 2.5 units/s rightward.
/// </summary>
public class Move : MonoBehaviour {

    Rigidbody2D rb;
    int speed = 5;
    Vector2 beforForce;
    Vector2 force;
    // Start is called before the first frame update
    void Start() {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update() {
        // Key presses are read each frame and their impulses given on the next physics step.
        // Opposite keys pressed together cancel out, since both impulses are applied.
        if (Input.GetKeyDown(KeyCode.D)) {
            force += new Vector2(speed, 0);

        }
        if (Input.GetKeyDown(KeyCode.A)) {
            force += new Vector2(-speed, 0);
        }
        if (Input.GetKeyDown(KeyCode.W)) {
            force += new Vector2(0, speed);

        }
        if (Input.GetKeyDown(KeyCode.S)) {
            force += new Vector2(0, -speed);
        }
    }
    private void FixedUpdate() {
        rb.AddForce(force, ForceMode2D.Impulse);
        force = Vector2.zero;
    }
}
