using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a new run from play's start scene, as the program does.</summary>
    public abstract class SceneTest
    {
        protected SceneTest() => Runner.Start(1);

        protected static void Run(string script) => Runner.Run(script);

        /// <summary>The start button, then the game scene's first frames.</summary>
        protected static void NewGame() => Run("click Canvas/StartGameButton\nframes 10");

        protected static GameObject Find(string path) => GameObject.Find(path);

        protected static Player ThePlayer => GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        protected static T Field<T>(object target, string name) => Scenes.Get<T>(target, name);
    }
}
