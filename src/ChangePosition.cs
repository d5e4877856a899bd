/*
 * Teleport destination, built from x and y at Start.
 */
using UnityEngine;

public class ChangePosition : MonoBehaviour
{
    public float x, y;

    public Vector2 vector2;

    public void Start()
    {
        vector2 = new Vector2(x, y);
    }
}
