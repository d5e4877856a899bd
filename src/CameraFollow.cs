using UnityEngine;
using Debug = UnityEngine.Debug;

public class CameraFollow : MonoBehaviour
{
    Transform target;           //要跟随的物体的transforms
    private Vector2 offsetPos;  //相机和跟随物体的偏移
    private float speed = 2;

    Transform mRoot;             //自身的transform

    public void InitCamera(Transform _target)
    {
        target = _target;
        // The offset is taken once, so the camera keeps the spacing it had here.
        offsetPos = transform.position - target.position;
        
    }

    private void Awake()
    {
        mRoot = transform;
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }

        Debug.Log("JOJOS");

        // At 60 fps it moves about 2/60 of the remaining gap each frame; the camera keeps its depth.
        mRoot.position = (Vector3)Vector2.Lerp(mRoot.position, (Vector2)target.position + offsetPos, Time.deltaTime * speed) + Vector3.forward * mRoot.position.z;
    }
}
