/*
 * Each frame turns the object left or right by the sign of the Horizontal axis, keeping its facing
 * at zero, and passes the axis magnitude to the Animator parameter Forward.
 */
using UnityEngine;

public class CharacterMotion : MonoBehaviour {
	private Animator animator;

	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	void Update () {
		//输入值将在 - 1到1的范围内变化
		float h = Input.GetAxis("Horizontal");//获取水平轴的值，键盘左右键
															 //旋转
		Vector3 le = transform.localEulerAngles;
		if (h<0)
		{
			le.y = 180;
		}else if(h>0)
		{
			le.y = 0;
		}
		transform.localRotation = Quaternion.Euler(le);
		//得到绝对值
		animator.SetFloat("Forward", Mathf.Abs(h));
	}
}
