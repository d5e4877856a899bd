using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using System.Collections.Generic;

public class PlayerAspect : MonoBehaviour
{
    SpriteResolver spriteResolver;
    string resolverType;
    string resolverName;
    [SerializeField]
    List<SpriteResolver> 武器外貌管理器列表;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetAspect() {
        
    }
    /// <summary>
    /// Gives every resolver in the Inspector list the same category and label; an empty list
    /// changes nothing.
    /// </summary>
    public void SetEquipmentSprite(string category, string label) {
        foreach(var item in 武器外貌管理器列表) {
            item.SetCategoryAndLabel(category, label);
        }
    }
}
