/*
 * Smoothly moves the camera toward the player in both play and edit mode, finding the player by
 * tag if none is assigned.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private Transform player;


    //摄像机移动平滑度
    public float smooth = 10;
    //摄像机和玩家的距离
    private Vector2 relCameraPos;

    void Awake()
    {
        //prefab中设置了tag
        if (player == null)
            player = GameObject.FindGameObjectWithTag("Player").transform;

        relCameraPos = player.position - transform.position;
    }

    void Update()
    {
        if (player != null)
        {
            // Assigning a Vector2 zeroes z, so the next step puts the camera back at z = -10 every
            // frame.
            transform.position = Vector2.Lerp(transform.position, player.position, smooth * Time.deltaTime);
            transform.position += new Vector3 (0,0,-10);
        }
    }
}
