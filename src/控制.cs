/*
 * Drives a character from the Horizontal and Vertical axes each frame. It sets the run animation
 * past a 0.1 dead zone, turns to face the x input and records that in EntityStatus.faceWith, and
 * sets the Rigidbody2D velocity, with a stronger push on the frame Space is pressed. Once
 * EntityStatus.HP reaches 0 it sets the dead animation bool and stops handling input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Anima2D;

public class 控制 : MonoBehaviour
{
    public int speed = 10;//设置角色的移动速度

    Animator anima;//角色的角色动画组件
    Rigidbody2D rb;
    public float N;
    [Tooltip("自动定位图像位置所用Mesh")]
    public SpriteMesh PointMesh;
    SpriteMesh OldPointMesh;
    Animator anim;
    private string[] status;
    private string nowstatu;
    bool pd;
    [Tooltip("头 身 左手 右手 左脚 右脚")]
    public List<SpriteMesh> beforEquaiList = new List<SpriteMesh>();
    List<SpriteMeshInstance> equaierList= new List<SpriteMeshInstance>();
    List<SpriteMesh> nowEquaiList = new List<SpriteMesh>();
    bool isDead;
    private void Start()
    {
        string s = transform.ToString();
        s= s.Substring(0,s.IndexOf(" "));
        Debug.Log(s + "/身子/头");
            pd = true;
            anima = GetComponent<Animator>();
            rb = GetComponent<Rigidbody2D>();
            anim = transform.GetComponent<Animator>();
        status = new string[] { "idle", "attack", "defense", "walk" };
        nowstatu = "idle";
    }

    void PlayerIsDead() {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        // isDead is never reset in this class, so after death Update returns at once.
        if (isDead) return;
        if (GetComponent<EntityStatus>().HP <= 0) {
                isDead = true;
                anima.SetBool("dead", true);
            return;
        
        } 

        if (OldPointMesh != PointMesh)
            pd = true;
    
        
        //获取垂直与水平方向上是否有输入
        float xInput = Input.GetAxis("Horizontal");
        float yInput = Input.GetAxis("Vertical");

        //依据水平方向与垂直方向的输入分量值构造出前进方向的输入向量
        Vector2 ForwardDir = new Vector2(xInput, yInput);

        //获取角色当前的旋转方向
        Vector3 Direction = this.transform.localEulerAngles;
       
         anim = transform.GetComponent<Animator>();

        if (xInput > 0.1 ||yInput > 0.1||xInput < -0.1 || yInput < -0.1)
       
        {
            anim.SetBool("run", true);
        }
        else
        {
            anim.SetBool("run", false);
        }

        //如果角色当前转身朝向为向右，并且当前的按下反转方向的按键
        if (xInput > 0)//D
        {
            Direction.y = 180.0f;   
            GetComponent<EntityStatus>().faceWith = 1;
        }
        else if (xInput < 0)
        {
            GetComponent<EntityStatus>().faceWith = -1;
            Direction.y = 0;
        }
            // When x input is exactly 0, Direction keeps its current y, so the character keeps its
            // last facing.
            this.transform.localRotation = Quaternion.Euler(Direction);//将旋转后的赋值
      
         // Space counts only on the frame it is pressed, and that frame uses fungun instead of
         // Walk.
         if (Input.GetKeyDown(KeyCode.Space))
             {
             Debug.Log("一个锚点" + PointMesh);
             fungun(ForwardDir);
           }
         else Walk(ForwardDir);
    }

    /// <summary>
    /// Sets the given state bool true and every other name in status false; for example,
    /// SetAnim("walk") clears idle, attack and defense.
    /// </summary>
    private void SetAnim(string statu)
    {
        anim.SetBool(statu, true);
        foreach (string equips in status)
        {
            if (equips != statu)
            {
                anim.SetBool(equips, false);
            }
        }

    }

    void fungun(Vector2 dir)
    {
        // x uses only the sign of the input and y the raw value, both times speed * 10; with speed
        // 10 and input (0.3, 0.5) the velocity is (100, 50), against (3, 5) from Walk.
        rb.velocity =new Vector2((dir.x>0?1: (dir.x<0) ?-1 :0) * speed * 10, dir.y * speed * 10);      
    }
    IEnumerator StopFungun()
    {
        yield return new WaitForSeconds(0.01f);
        speed = 10;
    }
    public void Walk(Vector2 dir)
    {
        rb.velocity = new Vector2(dir.x * speed, dir.y * speed);
    }

}
