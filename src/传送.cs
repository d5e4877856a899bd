/*
 * When a Player-tagged collider enters, this object has a child and isBossHouse is false, sets the
 * child Animator's 传送 bool. 传送开始 then sets the player's 传送中 flag, moves the player onto this
 * object and calls DrawMap. References left empty are found in Start by the Player tag and the
 * ItemManager object.
 */
using UnityEngine;

public class 传送 : MonoBehaviour
{
    [SerializeField] RandomMap rm;
    public bool isBossHouse=false;
    private Animator anim;
    [SerializeField]    private  Player player;
    void Start()
    {
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        }
            
        if (rm == null)
        {
            rm = GameObject.Find("ItemManager").GetComponent<RandomMap>();
        }
    }
    public void 传送开始()
    {
        player.传送中 = true;
        player.transform.position = transform.position;
        rm.DrawMap();


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (transform.childCount > 0)
        {
            anim = transform.GetComponentInChildren<Animator>();
            if (collision.tag.Equals("Player")&&!isBossHouse)
            {
                anim.SetBool("传送", true);
            }
        }
        

    }
   
}
