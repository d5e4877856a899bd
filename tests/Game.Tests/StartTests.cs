/*
 * Tests for the start screen and start-up helpers: the start button's effect on the saved level
 * and the active scene, the config reader's line callback, prefab loading by config name, typed
 * LoadResources, and the DataMemory instance. Each test drives the scene through Run command
 * scripts, such as a click followed by a frame count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : SceneTest
    {
        [Fact]
        public void StartButtonSavesLevelZeroAndLoadsTheGameScene()
        {
            // Set to 5 first, so a later 0 can only come from the button and not from a default or
            // an earlier run.
            PlayerPrefs.SetInt("level", 5);
            Run("click Canvas/StartGameButton\nframes 2");
            Assert.Equal("Ceshi", SceneManager.GetActiveScene().name);
            // A default of -1 makes a missing key fail the check instead of passing as 0.
            Assert.Equal(0, PlayerPrefs.GetInt("level", -1));
        }

        [Fact]
        public void ReaderHandsOverEveryLineEmptyOnesToo()
        {
            var lines = new List<string>();
            // The callback gets each line in order, including the empty one between the two
            // entries.
            ConfigurationReader.Reader("a=1\n\nb=2", lines.Add);
            Assert.Equal(new[] { "a=1", "", "b=2" }, lines);
        }
    

        [Fact]
        public void ResourceManagerLoadsListedPrefabsOnly()
        {
            Assert.Null(ResourceManager.Load<GameObject>("NotInConfigMap"));
            GameObject move = ResourceManager.Load<GameObject>("move");
            Assert.Same(Resources.Load<GameObject>("Prefabs/Effect/move"), move);
            Assert.NotNull(move.GetComponent<playerMove>());
        }

        [Fact]
        public void LoadResourcesGivesTheAskedTypeFromAnImagePathOrAPrefab()
        {
            StartGame start = UnityEngine.Object.FindObjectOfType<StartGame>();
            Assert.Equal("Img/FaceImg/村长", start.LoadResources<Sprite>("Img/FaceImg/村长").name);
            Assert.NotNull(GameManager.Instance.LoadResources<playerMove>("Prefabs/Effect/move"));
        }

        [Fact]
        public void DataMemoryIsMadeOnFirstUseAndKept()
        {
            DataMemory memory = DataMemory.instance;
            Assert.NotNull(memory);
            Assert.Same(memory, DataMemory.instance);
        }
    }
}
