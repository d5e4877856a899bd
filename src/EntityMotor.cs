using UnityEngine;

//执行运动
internal class EntityMotor : MonoBehaviour
{
    public float moveSpeed = 3.0f;
    public float rotationSpeed = 3.0f;

    EnemyAnimation enAnim;
    CharacterController enController;

    // Start is called before the first frame update
    void Start()
    {
        enAnim = GetComponent<EnemyAnimation>();
        enController = GetComponent<CharacterController>();
    }

    /// <summary>
    /// forward uses x and y, the 2D plane that LookAtTarget turns it in. The move only runs when
    /// some input is non-zero.
    /// </summary>
    public void Move(float x, float y)
    {

        if (x != 0.0f || y != 0.0f)
        {
            LookAtTarget(new Vector2(x, y));
            Vector2 forward = new Vector2(transform.forward.x, transform.forward.y);
            enController.Move(forward * Time.deltaTime * moveSpeed);
            enAnim.PlayAnimation("run");
        }
        else
            enAnim.PlayAnimation("idle");
    }

    public void LookAtTarget(Vector2 target)
    {
        if (target != Vector2.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(target);
            // rotationSpeed 3 is clamped by Lerp to t = 1, so the rotation snaps at once.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, rotationSpeed);
        }
    }
}
