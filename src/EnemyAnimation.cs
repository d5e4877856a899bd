/*
 * Keeps just one Animator bool true: each call clears the bool last set, sets the new one and
 * remembers it.
 */
using UnityEngine;

internal class EnemyAnimation:MonoBehaviour,EntityAnimation//专门负责动画
{
    private Animator anim;
    private string preAnimName = "idle";

    private void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }

    public void PlayAnimation(string animName)
    {
        anim.SetBool(preAnimName, false);
        anim.SetBool(animName, true);
        preAnimName = animName;
    }
}
