/*
 * Moves a targeting marker with the mouse until a click: a left click asks the stored
 * CharacterSkillSystem to use the skill, and a right click hides the marker. Init must supply the
 * skill system, since Update hides the marker whenever it is null.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelecterShower : MonoBehaviour
{
    private CharacterSkillSystem skillSystem;

    private int skillId;

    private float smooth = 100f;

	private void Awake()
	{
	}

    public void Init(CharacterSkillSystem ss, int id, Transform target)
    {
        skillSystem = ss;
        skillId = id;
        transform.position = target.position; 
    }

    public void ReSet()
    {
        skillSystem = null;
    }
	
    private void Update()
    {
        // With no skillSystem the marker hides and does nothing more this frame.
        if (skillSystem == null)
        {
            gameObject.SetActive(false);
            return;
        }
       
		//转换屏幕到游戏世界的坐标，并平滑移动到目标 
		transform.position = Vector2.Lerp(transform.position, 
			Camera.main.ScreenToWorldPoint(Input.mousePosition), 
			smooth * Time.deltaTime);

		//单击右键取消技能
		if (Input.GetKeyDown(KeyCode.Mouse1))
		{
			gameObject.SetActive(false);
		}

		//单击左键手动使用技能
		if (Input.GetKeyDown(KeyCode.Mouse0))
		{
			skillSystem.AttackUseSkill(skillId);
			// Clearing the skill system makes the next Update hide the marker.
			ReSet();
		}
    }
}
