/*
 * Turns the first child toward the mouse each frame, with local y rotation 180 when the mouse's
 * world x is right of the child and 0 otherwise, keeping the other two angles. The rotation is
 * written only when it differs.
 */
using UnityEngine;

public class 人物翻转一下 : MonoBehaviour
{
    //角色的Transform组件变量
    private Transform thisTransform;

    void Start()
    {
        //获取角色所控制模型的引用
        thisTransform = this.transform.GetChild(0);
    }

    void Update()
    {
        //获取角色的旋转方向
        Vector3 Dir = thisTransform.localEulerAngles;

        //鼠标在角色右侧，转身朝向右
        if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > thisTransform.position.x)
        {
            Dir.y = 180f;
        }

        //否则转身朝向左
        else
        {
            Dir.y = 0;
        }

        if (thisTransform.localRotation != Quaternion.Euler(Dir))
        {
            //依据player的旋转方向刷新player模型的旋转方向
            thisTransform.localRotation = Quaternion.Euler(Dir);
        }
    }

}
