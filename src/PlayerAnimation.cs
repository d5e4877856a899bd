/*
 * Plays one named animation on every active child Animator by switching bool parameters: the
 * previous animation's bool is cleared and the new one is set, so all children follow the same
 * bool-named states.
 */
using UnityEngine;


internal class PlayerAnimation : MonoBehaviour, EntityAnimation
{
    string preAnimName = "idle";

    Animator[] anims;
    private void Start()
    {
        anims = GetChildAnimator(transform);
    }

    /// <summary>
    /// Keeps indices aligned with child order. Children without an Animator leave null slots, which
    /// PlayAnimation skips.
    /// </summary>
    Animator[] GetChildAnimator(Transform trans)
    {
        var anims = new Animator[trans.childCount];
        int childCount = trans.childCount;
        for (int i = 0; i < childCount; i++)
        {
            if (trans.GetChild(i).GetComponent<Animator>() != null)
            {

                anims[i] = trans.GetChild(i).GetComponent<Animator>();
            }
        }
        return anims;
    }

    public void PlayAnimation(string animName)
    {
        foreach (var anim in anims)
        {
            if (anim != null && anim.GetComponent<Transform>().gameObject.activeSelf)
            {
                if (anim.GetBool(preAnimName))
                {
                    anim.SetBool(preAnimName, false);
                }
                if (!anim.GetBool(animName))
                {
                    anim.SetBool(animName, true);
                }
            }
        }
        // Recorded on every call, so the next call clears this bool only on children active at
        // that time.
        preAnimName = animName;
    }
}
