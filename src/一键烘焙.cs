using UnityEngine;

public class 一键烘焙 : MonoBehaviour
{
    public AstarPath ap;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //烘焙一下
    public void 烘焙一下()
    {
        // Rescans the graphs of the active AstarPath instance, not the ap field.
        AstarPath.active.Scan();
    }
   
}
