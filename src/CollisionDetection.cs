/*
 * Remembers the box trigger the player is standing in, and teleports the player on entering a
 * teleport trigger.
 */
using UnityEngine;


public class CollisionDetection : MonoBehaviour
{
    private GameObject box;

    public GameObject player;

    public Collider2D Collision;

    public bool HaveBox { get; set; }

    public string position { get; set; }

    private void Start()
    {
        // Defaults player to this object when none is assigned.
        if (player == null)
        {
            player = gameObject;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("箱子"))
        {
            Collision = collision;
            HaveBox = true;
            box = collision.gameObject;
        }
        if (collision.tag.Equals("传送点"))
        {
            Collision = collision;
            // The Vector2 converts with z = 0, so the player lands at z 0.
            player.transform.position = collision.gameObject.GetComponent<ChangePosition>().vector2;
        }

    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Only leaving a box clears state; a teleport trigger leaves Collision pointing at it.
        if (collision.tag.Equals("箱子"))
        {
            Collision = null;
            HaveBox = false;
            box = null;
        }
    }

    public GameObject GetBox()
    {
        return box;
    }
}
