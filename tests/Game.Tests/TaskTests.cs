/*
 * Tests for tasks and NPC dialog: taking a task from the task panel, counting kills against its
 * conditions, paying rewards into the bag, and rebuilding the panel rows. It also covers the
 * dialog box's typed text, face image and text stages. Kills are credited by calling
 * Player.KillTheEnemy with an inactive object carrying an Enemy of the given RoleName. Task state
 * is read from TaskManager by id, and the panel rows are read from TaskAgents.dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TaskTests : SceneTest
    {
        const string Content = "Canvas/任务面板/TaskPanal/Content";
        static TaskAgents Agents => MonoSingleton<TaskAgents>.instance;
        static Task TheTask(string id) => MonoSingleton<TaskManager>.instance.agentsDictionary[id];
        static int Count(string id, int condition = 0) => TheTask(id).taskConditions[condition].nowAmount;
        static string BoxText => Find("Canvas/DialogBox/Text").GetComponent<Text>().text;

        /// <summary>The player's kill credit for a victim of that RoleName, as the death of an enemy gives it.</summary>
        static void Kill(string roleName, int times)
        {
            var victim = new GameObject(roleName);
            // Kept inactive so that the Enemy's own Unity callbacks do not run; only its RoleName
            // reaches KillTheEnemy.
            victim.SetActive(false);
            Enemy enemy = victim.AddComponent<Enemy>();
            enemy.RoleName = roleName;
            for (int i = 0; i < times; i++) ThePlayer.KillTheEnemy(victim.transform, enemy);
        }

        /// <summary>
        /// Sums stack counts of the given item id over every slot, including inactive ones.
        /// </summary>
        static int InBag(int id) => knapsack.Instence.GetComponentsInChildren<ItemUI>(true).Where(u => u.Item != null && u.Item.ID == id).Sum(u => u.num);

        /// <summary>A new game with the task panel opened once (its rows are made then) and closed again.</summary>
        static void NewGameWithTasks() => Run("click Canvas/StartGameButton\nframes 10\npress R\nframes 3\npress R\nframes 1");

        /// <summary>The player walks left into the trigger of the NPC of the room at the origin.</summary>
        static void WalkToTheNpc() => Run("down A\nseconds 0.5\nup A\nframes 2");

        [Fact]
        public void TakenTaskCountsKillsAndPaysItsRewardIntoTheBag()
        {
            NewGame();
            Run("press R\nframes 3");
            // The panel lists three tasks. TASK1's row asks for 3 Enemy-1 kills and rewards one of
            // item 1.
            Assert.Equal(new[] { "TASK1", "TASK2", "TASK3" }, Agents.dictionary.Keys);
            TaskItem row = Agents.dictionary["TASK1"];
            Assert.Equal(new[] { "Enemy-1", "0", "3" }, new[] { row.processes[0].id.text, row.processes[0].now.text, row.processes[0].target.text });
            Assert.Equal(new[] { "1", "1" }, new[] { row.rewards[0].id.text, row.rewards[0].amount.text });

            // GetButton takes the task. Its row leaves the panel, and TASK2 moves up to y -25.
            Run("click " + Content + "/TaskItem(Clone)/GetButton\nframes 1\npress R\nframes 1");
            Assert.True(TheTask("TASK1").isGet);
            Assert.Equal(new[] { "TASK2", "TASK3" }, Agents.dictionary.Keys);
            Assert.Equal(2, Agents.content.transform.childCount);
            Assert.Equal(-25, Agents.dictionary["TASK2"].transform.localPosition.y);

            // Two kills are counted but pay nothing. The third kill pays item 1 and sets the task
            // back to untaken with a count of 0.
            Kill("Enemy-1", 2);
            Assert.Equal(2, Count("TASK1"));
            Assert.Equal(0, InBag(1));
            Kill("Enemy-1", 1);
            Assert.Equal(1, InBag(1));
            Assert.False(TheTask("TASK1").isGet);
            Assert.Equal(0, Count("TASK1"));

            // The row comes back, made while the panel is closed, below the others and filled in.
            Run("press R\nframes 1");
            row = Agents.dictionary["TASK1"];
            Assert.Equal(-125, row.transform.localPosition.y);
            Assert.Equal(new[] { "Enemy-1", "0", "3" }, new[] { row.processes[0].id.text, row.processes[0].now.text, row.processes[0].target.text });
            // TASK1 has one condition, so its second process row stays hidden.
            Assert.False(row.processes[1].gameObject.activeSelf);
        }

        [Fact]
        public void KillsCountOnlyForTakenTasksNamingTheVictim()
        {
            NewGame();
            // A kill made before the task is taken is not counted. After taking it, kills of other
            // names do not count either, and the task stays taken.
            Kill("Enemy-1", 1);
            Run("press R\nframes 3");
            Assert.Equal(0, Count("TASK1"));
            Run("click " + Content + "/TaskItem(Clone)/GetButton\nframes 1\npress R\nframes 1");
            Kill("Enemy-2", 3);
            Kill("Player", 1);
            Assert.Equal(0, Count("TASK1"));
            Assert.Equal(0, Count("TASK2"));
            Assert.True(TheTask("TASK1").isGet);
        }

        [Fact]
        public void TaskOfTwoConditionsPaysOnlyWhenBothAreMetAndEachRewardAmount()
        {
            NewGameWithTasks();
            Agents.dictionary["TASK3"].getButton.onClick.Invoke();
            // Six Enemy-1 and four Enemy-2 kills do not complete TASK3. One more Enemy-2 does, and
            // pays 2 each of items 1 and 2.
            Kill("Enemy-1", 6);
            Kill("Enemy-2", 4);
            Assert.True(TheTask("TASK3").isGet);
            Assert.Equal(6, Count("TASK3", 0));
            Assert.Equal(0, InBag(1) + InBag(2));
            Kill("Enemy-2", 1);
            Assert.Equal(2, InBag(1));
            Assert.Equal(2, InBag(2));
            TaskItem row = Agents.dictionary["TASK3"];
            Assert.Equal(new[] { "Enemy-1", "Enemy-2" }, row.processes.Select(p => p.id.text));
            Assert.Equal(new[] { "2", "2" }, row.rewards.Select(r => r.amount.text));
        }

        [Fact]
        public void EAtTheNpcTypesAStageOneTextWithItsFaceAndLeavingClosesIt()
        {
            NewGame();
            Run("press E\nframes 1");
            // Pressing E away from the NPC opens no dialog box.
            Assert.Null(Find("Canvas/DialogBox"));
            WalkToTheNpc();
            Dialog npc = Object.FindObjectsOfType<Dialog>().Single(d => d.enabled);
            // The stage 1 texts are split into lines, so the line being typed can be found by its
            // prefix.
            var stage1 = Field<Dictionary<string, List<string>>>(npc, "DialogTXTListDic")["1"].SelectMany(t => t.Split('\n')).ToList();

            Run("press E\nframes 1");
            // The box shows one character after the first frame and three after ten more frames.
            // That prefix picks out a single stage 1 line.
            Assert.Equal(1, BoxText.Length);
            Assert.Equal("Img/FaceImg/" + Scenes.Npc, Find("Canvas/DialogBox/Face").GetComponent<Image>().sprite.name);
            Run("frames 10");
            Assert.Equal(3, BoxText.Length);
            string line = stage1.Single(l => l.StartsWith(BoxText));

            // A second E shows the whole line at once, and a third starts the next line at one
            // character.
            Run("press E\nframes 5");
            Assert.Equal(line, BoxText);
            Run("press E\nframes 1");
            Assert.Equal(1, BoxText.Length);

            // Walking right out of the trigger closes the box, and E then opens nothing.
            Run("down D\nseconds 0.5\nup D\nframes 2");
            Assert.Null(Find("Canvas/DialogBox"));
            Run("press E\nframes 1");
            Assert.Null(Find("Canvas/DialogBox"));
        }

        [Fact]
        public void NpcGroupsItsTextsByStageAndTheStagePicksTheGroup()
        {
            NewGame();
            WalkToTheNpc();
            Dialog npc = Object.FindObjectsOfType<Dialog>().Single(d => d.enabled);
            var groups = Field<Dictionary<string, List<string>>>(npc, "DialogTXTListDic");
            // There are two stages. Stage 1 has two texts, and stage 2 has one text that opens
            // with the NPC's name in brackets on its own line.
            Assert.Equal(new[] { "1", "2" }, groups.Keys.OrderBy(k => k));
            Assert.Equal(2, groups["1"].Count);
            string stage2 = Assert.Single(groups["2"]);
            Assert.StartsWith("[" + Scenes.Npc + "]\n", stage2);

            PlayerPrefs.SetInt("StageOfTheGame", 2);
            Run("press E\nframes 2\npress E\nframes 5");
            // With StageOfTheGame at 2, the box types the stage 2 text's second line, the one
            // after the name line.
            Assert.Equal(stage2.Split('\n')[1], BoxText);
        }
    }
}
