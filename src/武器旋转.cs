/*
 * Each frame sets this object's local z rotation from the mouse position: the unsigned angle
 * between up and the direction from targetTransform to the mouse, minus 旋转差.
 */
using UnityEngine;

public class 武器旋转 : MonoBehaviour

{
    Vector3 m_mousePosition;    //鼠标位置
    float m_fireAngle;          //武器朝向角度
    [SerializeField]  Transform targetTransform;   //武器Transformtransfrom

    private float 旋转差 = 90;   //武器旋转时跟随鼠标做出的角度差
    Transform thisTransform;


    public void 设置旋转差(float num)
    {
        旋转差 = num;
    }
    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        m_mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Vector2.Angle is unsigned, from 0 to 180, so with 旋转差 at 90 a mouse straight right or
        // straight left both give 0.
        m_fireAngle =
           Vector2.Angle(m_mousePosition - targetTransform.position, Vector2.up);
        
            m_fireAngle -= 旋转差;
        

        thisTransform.localRotation = Quaternion.Euler(0f, 0f, m_fireAngle);
    }
}
