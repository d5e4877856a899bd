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
    }
    private void FixedUpdate() {
        // Opposite keys pressed together cancel out, since both impulses are applied.
        if (Input.GetKeyDown(KeyCode.D)) {
            rb.AddForce(new Vector2(speed, 0), ForceMode2D.Impulse);

        }
        if (Input.GetKeyDown(KeyCode.A)) {
            rb.AddForce(new Vector2(-speed, 0), ForceMode2D.Impulse);
        }
        if (Input.GetKeyDown(KeyCode.W)) {
            rb.AddForce(new Vector2(0, speed), ForceMode2D.Impulse);

        }
        if (Input.GetKeyDown(KeyCode.S)) {
            rb.AddForce(new Vector2(0, -speed), ForceMode2D.Impulse);
        }
    }
}
