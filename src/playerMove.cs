using UnityEngine;

public class playerMove : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Gets the Animator here because this is called right after Instantiate, before Start has run.
    /// </summary>
    public void SetMoveType(int moveType =1)
    {
        anim = GetComponent<Animator>();
        anim.SetInteger("MoveType",moveType);
    }
    void BeDestroy()
    {
        Destroy(gameObject);
    }
}
