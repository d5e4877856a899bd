// Stand-in for the Anima2D package: SpriteMesh, a mesh asset, and SpriteMeshInstance, the component that shows
// one.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMesh : ScriptableObject
    {
    }

    public class SpriteMeshInstance : Component
    {
    }
}
