/*
 * Drives a SpriteCycle from a target, by default the main camera, in edit mode too. The strip
 * scrolls by the target's x times factor.x, and this object's local y follows the target's y times
 * factor.y.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteCycle))]
public class SpriteCycleParallax : MonoBehaviour
{
	public Transform target;
	public Vector2 factor;
	private SpriteCycle spriteCicle;

    // Use this for initialization
    void Awake()
    {
        spriteCicle = GetComponent<SpriteCycle>();
    }

	void Start()
	{
		if(target == null && Camera.main)
		{
        	target = Camera.main.transform;
		}
	}
    // Update is called once per frame
    void Update()
    {
        if(target && spriteCicle)
        {
        	spriteCicle.position = target.position.x * factor.x;
        	Vector3 localPos = transform.localPosition;
        	localPos.y = target.position.y * factor.y;
        	transform.localPosition = localPos;
        }
    }
}
