/*
 * Lays the listed sprites end to end as a looping strip and scrolls that strip whenever position
 * is set. The setter divides by a positive x scale, measures totalWidth, then shifts each sprite
 * and wraps any that leave the strip. Awake and OnValidate set position to 0 to rebuild the
 * layout.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteCycle : MonoBehaviour
{
	public List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();

	public float position{
		get{
			return mPosition;
		}
		set{
			float scaleX = transform.localScale.x;
			mPosition = value;
			if(scaleX > 0)
			{
				mPosition /= scaleX;
			}
			Vector3 pos = Vector3.zero;
			totalWidth = 0;
			for (int i = 0; i < spriteRenderers.Count; i++)
			{
				SpriteRenderer sr = spriteRenderers[i];
				if(sr && sr.sprite)
				{
					sr.transform.localPosition = pos;
					pos.x += sr.sprite.bounds.size.x;
					totalWidth += sr.sprite.bounds.size.x;
				}
			}
			// Sprites 4 and 6 wide give a totalWidth of 10. A position of 13 becomes 3, which
			// places them at 3 and 7, and -13 becomes -3 because the remainder keeps its sign.
			float position = mPosition % totalWidth;//重复滚动
			for (int i = 0; i < spriteRenderers.Count; i++)
			{
				SpriteRenderer sr = spriteRenderers[i];
				if(sr && sr.sprite)
				{
					Vector3 pos2 = sr.transform.localPosition + Vector3.right * position;
					if(pos2.x <= -sr.sprite.bounds.size.x)
					{
						pos2.x += totalWidth;
					}else if(pos2.x > totalWidth)
					{
						pos2.x -= totalWidth;
					}
					pos2.x -= offset * totalWidth;
					sr.transform.localPosition = pos2;
				}
			}
		}
	}
	[Range(0f,1f)]
	public float offset;
	private float totalWidth = 1f;	//宽度
									// Use this for initialization
	void Awake()
    {
		position = 0;
    }

    private void OnValidate()
	{
		position = 0;
	}

    private float mPosition;
}
