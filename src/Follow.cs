/*
 * After the other updates, in edit mode too, holds this object at the target's position plus
 * offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Follow : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;

    void LateUpdate()
    {
    	//检查目标是否存在
    	if(target)
    	{
    	transform.position = target.position + offset;
    	}
    }
}
