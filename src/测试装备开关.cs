/*
 * Finds the SpriteRenderers on the children 人前 and 人后, and each frame copies the two Inspector
 * toggles onto their enabled state, writing only when a value changes.
 */
using UnityEngine;

public class 测试装备开关 : MonoBehaviour
{
    [SerializeField] bool 前置装备开关;
    [SerializeField] bool 后置装备开关;
    private SpriteRenderer 前置装备;
    private SpriteRenderer 后置装备;
    void Start()
    {
        if (前置装备 == null) 前置装备 = transform.Find("人前").GetComponent<SpriteRenderer>();
     
        if (后置装备 == null) 后置装备 = transform.Find("人后").GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (前置装备开关 != 前置装备.enabled)  前置装备.enabled = 前置装备开关;
        if(后置装备开关 != 后置装备.enabled) 后置装备.enabled = 后置装备开关;
    }
}
