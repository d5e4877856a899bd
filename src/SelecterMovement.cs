/*
 * A cursor-following marker for aiming a skill. Init links it to an input controller and a skill
 * id; left click casts that skill, right click cancels, and both clear IsSkillWithSelector.
 */
using UnityEngine;

public class SelecterMovement : MonoBehaviour
{
    float smooth=100;
    CharacterSkillSystem skillSystem;
    PlayerInputController PIC;

    int skillId;

    private void Awake()
    {
       
    }

    public void Init(PlayerInputController PIC,CharacterSkillSystem ss, int id)
    {
        this.PIC = PIC;
        this.skillSystem = ss;
        this.skillId = id;
        PIC.IsSkillWithSelector = true;
    }
    public void ReSet()
    {
        skillSystem = null;
    }
    void Update()
    {
        if (skillSystem== null)
        {
            gameObject.SetActive(false);
            return;
        }
        // Vector2.Lerp clamps t to 1, so with smooth 100 the marker lands on the cursor whenever
        // the frame time is 0.01 s or more.
        transform.position=Vector2.Lerp(transform.position,Camera.main.ScreenToWorldPoint(Input.mousePosition),smooth*Time.deltaTime);
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            gameObject.SetActive(false);
            PIC.IsSkillWithSelector = false;
        }
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            skillSystem.AttackUseSkill(skillId);
            PIC.StartSkill();
            PIC.IsSkillWithSelector = false;
            // With skillSystem null, the next Update hides the marker.
            ReSet();
        }
    }
}
