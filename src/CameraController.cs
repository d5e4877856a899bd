using UnityEngine;

public class CameraController : MonoBehaviour
{

    public Transform target;//将生成的角色设置到摄像机镜头，Transform存储的信息包含位置，旋转，缩放
    private float trackingSpeed = 2f;//追踪速度
    // Start is called before the first frame update
    void Start()
    {
        // Searches by name only when no target is assigned; an object named Character must exist.
        if(target==null)
            target = GameObject.Find("Character").transform;//这样获取不了，添加个条件运行时读取物体
    }

    // Update is called once per frame
    //改用frame 1-2不再有抖动
    void Update()
    {
        Vector3 v = target.position;//相机移动坐标信息获取
        v.y = target.position.y;//屏蔽跳跃时的抖动,相机预留设置
        // Camera depth is fixed at -15 and it aims one unit ahead of the target.
        v.z = -15;
        v.x = target.position.x+1;
        v.y = target.position.y;
        // The factor 6*deltaTime closes a share of the gap each frame, about 0.1 at 60 fps, so the
        // camera eases in.
        transform.position = Vector3.Lerp(transform.position,v,trackingSpeed*3*Time.deltaTime);//相机平滑运动
    }
}
