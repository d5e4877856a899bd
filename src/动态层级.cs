/*
 * Puts this sprite in front (order 9) when the player's FootPoint is more than 0.01 above this
 * object's FootPoint, and behind (order 0) when it is more than 0.01 below; inside that band the
 * order stays as it was.
 */
using UnityEngine;

public class 动态层级 : MonoBehaviour
{
    private Transform PlayerFootPoint;
    private SpriteRenderer spriteRenderer;
    private Transform footPoint;

    private void Start()
    {
        footPoint = transform.Find("FootPoint");
        PlayerFootPoint = GameObject.FindGameObjectWithTag("Player").transform.Find("FootPoint");
        spriteRenderer= GetComponent<SpriteRenderer>();
    }
    private void Update()
    {
        if(PlayerFootPoint.position.y> footPoint.position.y+ 0.01f )
        {
            spriteRenderer.sortingOrder=9;
        }

        if (PlayerFootPoint.position.y < footPoint.position.y - 0.01f)
        {
            spriteRenderer.sortingOrder = 0;
        }
    }
}
