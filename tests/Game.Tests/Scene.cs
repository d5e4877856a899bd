using System.Collections.Generic;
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

        protected static GameObject Find(string path) => GameObject.Find(path);
    }
}
