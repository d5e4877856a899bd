using System.Linq;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>Scenery: each room's pillar sorts against the player's feet; a background strip cycles behind the camera.</summary>
        static partial void BuildScenery(World w)
        {
            foreach (GameObject room in w.roomList)
            {
                // This relies on BuildRoom's 石柱 child; without it Transform.Find gives null and
                // this line throws.
                GameObject pillar = room.transform.Find("石柱").gameObject;
                // This mirrors the teleporter at (0.96, 0.96), placing the pillar three cells up
                // and left.
                pillar.transform.localPosition = new Vector2(-3 * Cell, 3 * Cell);
                pillar.AddComponent<SpriteRenderer>();
                pillar.AddComponent<动态层级>();
                Make("FootPoint", pillar, new Vector2(0, -0.2f));
            }
            GameObject background = Make("背景", null, typeof(SpriteCycle), typeof(SpriteCycleParallax));
            background.GetComponent<SpriteCycleParallax>().factor = new Vector2(0.5f, 0);
            for (int i = 0; i < 3; i++)
                Make("远山" + i, background, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Img/Background/远山");
            // The list holds only the three 远山 children, in the order made, since 背景 has no
            // SpriteRenderer of its own.
            background.GetComponent<SpriteCycle>().spriteRenderers = background.GetComponentsInChildren<SpriteRenderer>().ToList();
        }
    }
}
