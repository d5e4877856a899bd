// Stand-in for the Unity engine's navigation (UnityEngine.AI): NavMeshAgent, a component the scripts only fetch.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
    }
}
