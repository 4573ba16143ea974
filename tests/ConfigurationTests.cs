/*
 * Checks the game configuration reached through GameConfiguration.instance while a Play is open.
 * It covers lookups by name and id across the six JSON sections, a full save and load round trip,
 * and the order in which lookups search the sections. The save test works on copies of the Assets
 * JSON files in a temporary directory that it makes current, so SaveConfig writes to the copies
 * and the shared files stay as they were.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void LoadConfigReadsTheSixFiles()
        {
            using (var play = new Play())
            {
                var config = GameConfiguration.instance;
                // The attack, enemy and mission lookups, the cup count, a locale text and a
                // gameplay value between them touch all six sections.
                Assert.IsType<AttackProperties>(config.GetObjectByName("Messi_Attack"));
                Assert.Equal("Rookie", config.GetObjectByID("enemy-rookie").name);
                Assert.Equal("Park", config.GetObjectByID("mission-park").name);
                Assert.Equal(3, config.cupsConfiguration.cups.Length);
                Assert.Equal("Yes", config.localeConfiguration.GetText("CONFIRM"));
                Assert.Equal(3, config.gameplayConfiguration.endlessMonssisPerCheckpoint);
            }
        }

        [Fact]
        public void SaveThenLoadKeepsEverySection()
        {
            // The previous directory is kept for the finally block, and the new GUID keeps each
            // run's temporary folder apart.
            string previous = Directory.GetCurrentDirectory();
            string temp = Path.Combine(Path.GetTempPath(), "config-" + System.Guid.NewGuid());
            using (var play = new Play())
            {
                Directory.CreateDirectory(Path.Combine(temp, "Assets"));
                // Assets still resolves against the previous current directory here, so the
                // originals are what get copied.
                foreach (string file in Directory.GetFiles("Assets", "*.json"))
                {
                    File.Copy(file, Path.Combine(temp, "Assets", Path.GetFileName(file)));
                }
                try
                {
                    Directory.SetCurrentDirectory(temp);
                    var c = GameConfiguration.instance;
                    // A change in every section, so a section left unsaved reads back the old file.
                    c.attacksConfiguration.attacks[0].name = "A";
                    c.enemiesConfiguration.enemies[0].name = "E";
                    c.missionsConfiguration.missions[0].name = "M";
                    c.cupsConfiguration.cups[0].name = "C";
                    c.localeConfiguration.languages[0].items[4].text = "L";
                    c.gameplayConfiguration.saveProgressCost = 77;
                    // The six files are read right after saving and before LoadConfig, so each
                    // reloaded section can be compared with exactly what was written.
                    GameConfiguration.SaveConfig();
                    string[] saved = System.Array.ConvertAll(new[] { "attacks", "enemies", "missions", "cups", "locale", "gameplay" },
                        f => File.ReadAllText("Assets/" + f + "Configuration.json"));
                    GameConfiguration.LoadConfig();

                    object[] loaded = { c.attacksConfiguration, c.enemiesConfiguration, c.missionsConfiguration,
                        c.cupsConfiguration, c.localeConfiguration, c.gameplayConfiguration };
                    for (int i = 0; i < loaded.Length; i++)
                    {
                        // Each section serialized again with pretty printing must match its file
                        // text exactly, so the save is expected to write the same indented JSON.
                        Assert.Equal(saved[i], JsonUtility.ToJson(loaded[i], true));
                    }
                    // These read through c, taken before LoadConfig, so the reload is expected to
                    // refill that same instance.
                    Assert.Equal("AEMC", c.attacksConfiguration.attacks[0].name + c.enemiesConfiguration.enemies[0].name
                        + c.missionsConfiguration.missions[0].name + c.cupsConfiguration.cups[0].name);
                    Assert.Equal("L", c.localeConfiguration.GetText("CONFIRM"));
                    Assert.Equal(77, c.gameplayConfiguration.saveProgressCost);
                }
                finally
                {
                    // Runs whether or not an assertion failed: it restores the directory, then
                    // removes the copies with their folder.
                    Directory.SetCurrentDirectory(previous);
                    Directory.Delete(temp, true);
                }
            }
        }

        [Fact]
        public void LookupsSearchAttacksThenEnemiesThenMissions()
        {
            using (var play = new Play())
            {
                var config = GameConfiguration.instance;
                var attack = config.attacksConfiguration.attacks[1];
                var enemy = config.enemiesConfiguration.enemies[0];
                var mission = config.missionsConfiguration.missions[0];
                // The attack, the first enemy and the first mission share one name and one id, and
                // the attack wins both lookups, so attacks are searched first.
                enemy.name = mission.name = attack.name;
                enemy.objectId = mission.objectId = attack.objectId;
                Assert.Same(attack, config.GetObjectByName(attack.name));
                Assert.Same(attack, config.GetObjectByID(attack.objectId));

                // With only the enemy and the mission now named and identified twin, the enemy
                // wins, so enemies come before missions.
                mission.name = enemy.name = mission.objectId = enemy.objectId = "twin";
                Assert.Same(enemy, config.GetObjectByName("twin"));
                Assert.Same(enemy, config.GetObjectByID("twin"));

                // A mission that shares nothing is still found, and an unknown key gives null from
                // both lookups.
                var other = config.missionsConfiguration.missions[1];
                Assert.Same(other, config.GetObjectByName(other.name));
                Assert.Same(other, config.GetObjectByID(other.objectId));
                Assert.Null(config.GetObjectByName("nothing"));
                Assert.Null(config.GetObjectByID("nothing"));
            }
        }
    }
}
