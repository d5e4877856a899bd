using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>The prefabs, registered under the Resources paths that ConfigMap.txt gives.</summary>
    static partial class Prefabs
    {
        static bool registered;

        public static void Register()
        {
            if (registered) return;
            registered = true;
            using (Engine.Assets())
            {
                Resources.registry["Prefabs/UI/HurmNumberUI"] = new GameObject("HurmNumberUI", typeof(RectTransform), typeof(Text), typeof(EntityHurmNumber));
            }
        }
    }
}
