using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>The NPC of the dialogue texts: its name is its folder under StreamingAssets/DialogTXT.</summary>
        public const string Npc = "村长";

        /// <summary>
        /// Tasks and dialogue: TaskManager with MesManager; TaskAgents on the task panel that R shows (its child
        /// TaskPanal/Content holds the rows; TaskManager fills it once that Start has run); the DialogBox, which
        /// hides itself in its Start; in each room's NPC child, the NPC with Dialog (off until the player is in
        /// its trigger).
        /// </summary>
        static partial void BuildTasks(World w)
        {
            Make("TaskManager", null, typeof(TaskManager), typeof(MesManager));
            GameObject panel = Get<GameObject>(w.player.GetComponent<PlayerInputController>(), "任务面板");
            panel.AddComponent<TaskAgents>();
            GameObject content = Make("Content", Make("TaskPanal", panel, typeof(RectTransform)), typeof(RectTransform));
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 100);

            GameObject box = Make("DialogBox", w.canvas, typeof(RectTransform), typeof(Image), typeof(DialogBox));
            Set(box.GetComponent<DialogBox>(), ("faceImg", Make("Face", box, typeof(RectTransform), typeof(Image)).GetComponent<Image>()),
                ("textLable", Make("Text", box, typeof(RectTransform), typeof(Text)).GetComponent<Text>()));

            foreach (GameObject room in w.roomList)
            {
                GameObject npc = Make(Npc, room.transform.Find("NPC").gameObject, new Vector2(-4 * Cell, 0), typeof(BoxCollider2D), typeof(Dialog));
                npc.GetComponent<BoxCollider2D>().isTrigger = true;
                npc.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 0.64f);
                npc.GetComponent<Dialog>().enabled = false;
            }
        }
    }
}
