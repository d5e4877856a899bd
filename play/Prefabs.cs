using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>The prefabs, registered under the Resources paths that ConfigMap.txt gives.</summary>
    static partial class Prefabs
    {
        static bool registered;

        /// <summary>The look of one item in a slot (Image, ItemUI, count Text).</summary>
        public static GameObject ItemUI;

        // Each part's prefabs are written in its own file.
        static partial void RegisterEnemies();
        static partial void RegisterSkills();
        static partial void RegisterBosses();
        static partial void RegisterTasks();

        public static void Register()
        {
            if (registered) return;
            registered = true;
            using (Engine.Assets())
            {
                Resources.registry["Prefabs/UI/HurmNumberUI"] = new GameObject("HurmNumberUI", typeof(RectTransform), typeof(Text), typeof(EntityHurmNumber));
                ItemUI = Scenes.ItemUIObject(new GameObject("ItemUI", typeof(RectTransform), typeof(Image)));
                GameObject move = new GameObject("move", typeof(SpriteRenderer), typeof(Animator), typeof(playerMove));
                Clips.Add(move.GetComponent<Animator>(), "MoveType", 2, 0.3f, (0.3f, "BeDestroy", null));
                Resources.registry["Prefabs/Effect/move"] = move;
                GameObject drop = Scenes.ItemUIObject(new GameObject("Item", typeof(RectTransform), typeof(Image)));
                drop.tag = "JOJO";
                Resources.registry["Prefabs/UI/Item"] = drop;
                RegisterEnemies();
                RegisterSkills();
                RegisterBosses();
                RegisterTasks();
            }
        }
    }
}
