// Stand-in for the 2D Animation package's SpriteResolver (UnityEngine.Experimental.U2D.Animation): a component
// that keeps the category and label of the sprite it shows.
namespace UnityEngine.Experimental.U2D.Animation
{
    public class SpriteResolver : MonoBehaviour
    {
        [SerializeField] string category;
        [SerializeField] string label;

        public bool SetCategoryAndLabel(string category, string label)
        {
            this.category = category;
            this.label = label;
            return true;
        }

        public string GetCategory() => category;
    }
}
