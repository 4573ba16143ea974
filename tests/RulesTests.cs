/*
 * Checks the game's rules: coin spending, stored locks, avatars, progress counters, persistence,
 * cup locks, the pro cup rotation and its remaining time, localized texts, endless checkpoint
 * rewards and the shot curve. Most tests wrap a Play, which gives each one an empty prefs file and
 * reset statics, so every count starts from zero. Lock, Cup and Shoot are built directly where no
 * scene is needed.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// The balance becomes 20 + 30 = 50. Spending 60 fails and leaves 50; spending 50 succeeds
        /// and leaves 0.
        /// </summary>
        [Theory]
        [InlineData(60, false, 50)]
        [InlineData(50, true, 0)]
        public void SpendingNeedsEnoughCoins(int spend, bool spent, int left)
        {
            using (var play = new Play())
            {
                UserInventory.GainSoftCurrency(20);
                UserInventory.GainSoftCurrency(30);
                Assert.Equal(spent, UserInventory.SpendSoftCurrency(spend));
                Assert.Equal(left, UserInventory.GetSoftCurrency());
            }
        }

        [Fact]
        public void ALockIsStoredOnce()
        {
            using (var play = new Play())
            {
                // Storing the same lock id twice keeps one entry, and an id never stored reads as
                // locked.
                UserInventory.SetUnlockedLock("lock-x");
                UserInventory.SetUnlockedLock("lock-x");
                Assert.Equal(new[] { "lock-x" }, UserInventory.GetUnlockedLocks());
                Assert.False(UserInventory.IsLockUnlocked("lock-y"));
            }
        }

        [Fact]
        public void FreshInventoryHasPlayer1AndOnlyUnlockedAvatarsAreSelected()
        {
            using (var play = new Play())
            {
                // Unlocking an unknown name has no effect, and selecting the still-locked Player5
                // is ignored, so Player1 stays current.
                UserInventory.UnlockAvatar("Nobody");
                UserInventory.SetCurrentAvatar("Player5");
                Assert.Equal(new[] { "Player1" }, UserInventory.GetUnlockedAvatars());
                Assert.Equal("Player1", UserInventory.GetCurrentAvatar());

                // The repeated unlock is stored once, after Player1. Now that Player5 is unlocked,
                // it can be selected.
                UserInventory.UnlockAvatar("Player5");
                UserInventory.UnlockAvatar("Player5");
                UserInventory.SetCurrentAvatar("Player5");
                Assert.Equal(new[] { "Player1", "Player5" }, UserInventory.GetUnlockedAvatars());
                Assert.Equal("Player5", UserInventory.GetCurrentAvatar());
            }
        }

        [Fact]
        public void IdProgressCountsAndMissionProgressIsOverwritten()
        {
            using (var play = new Play())
            {
                // Each AdvanceIdProgress call adds one, so three calls read 3, and an id never
                // advanced reads 0. Mission progression is overwritten instead, so 2 then 1 leaves
                // 1.
                for (int i = 0; i < 3; i++)
                {
                    UserInventory.AdvanceIdProgress("cup");
                }
                UserInventory.SetMissionSavedProgression("mission", 2);
                UserInventory.SetMissionSavedProgression("mission", 1);
                Assert.Equal(3, UserInventory.GetIdProgress("cup"));
                Assert.Equal(0, UserInventory.GetIdProgress("other"));
                Assert.Equal(1, UserInventory.GetMissionSavedProgression("mission"));
            }
        }

        [Fact]
        public void TheInventoryPersistsInThePrefsFile()
        {
            using (var play = new Play())
            {
                UserInventory.GainSoftCurrency(30);
                UserInventory.UnlockAvatar("Player7");
                // Engine.Reset drops the loaded state. The coins and avatar read back afterwards
                // come from the prefs file named by PLAYERPREFS.
                Engine.Reset();
                Assert.Equal(30, UserInventory.GetSoftCurrency());
                Assert.True(UserInventory.IsAvatarUnlocked("Player7"));
            }
        }

        /// <summary>
        /// The first lock of Player3's cup costs 100 coins. With 99 coins it cannot open and
        /// nothing is spent. With 150 it opens, leaving 50, and lock-pro-a is recorded as unlocked.
        /// </summary>
        [Theory]
        [InlineData(99, false, 99)]
        [InlineData(150, true, 50)]
        public void ACoinLockSpendsItsCostToOpen(int coins, bool opened, int left)
        {
            using (var play = new Play())
            {
                var cupLock = UserInventory.GetCupWithAvatarAward("Player3").locks[0];
                UserInventory.GainSoftCurrency(coins);
                Assert.Equal(100f, cupLock.GetUnlockAmmount());
                Assert.Equal(opened, cupLock.CanUnlock());
                Assert.Equal(opened, cupLock.Unlock());
                Assert.Equal(left, UserInventory.GetSoftCurrency());
                Assert.Equal(opened, UserInventory.IsLockUnlocked("lock-pro-a"));
            }
        }

        [Fact]
        public void ALockOfTypeNoneIsFree()
        {
            // A lock of type none ignores its amount of 100: it costs 0 and always opens.
            var free = new Lock(new LockProperties { type = lockType.none, ammount = 100 });
            Assert.Equal(0f, free.GetUnlockAmmount());
            Assert.True(free.CanUnlock());
            Assert.True(free.Unlock());
        }

        [Fact]
        public void ACupWithoutLocksIsUnlocked()
        {
            // A cup with no missions and no locks counts as unlocked.
            Assert.True(new Cup(new CupProperties { missions = new MissionProperties[0] }).IsUnlocked());
        }

        /// <summary>
        /// Stores FirstRun as the binary DateTime form of now minus the given days, written as
        /// text, so the test controls how long ago the first run was.
        /// </summary>
        static void DaysSinceFirstRun(double days)
        {
            PlayerPrefs.SetString("FirstRun", (DateTime.UtcNow - TimeSpan.FromDays(days)).ToBinary().ToString());
        }

        /// <summary>
        /// The current pro cup is cup-pro-a at day 1, cup-pro-b at day 8 and cup-pro-a again at day
        /// 15. Among all configured cups, only the current one can be played.
        /// </summary>
        [Theory]
        [InlineData(1, "cup-pro-a")]
        [InlineData(8, "cup-pro-b")]
        [InlineData(15, "cup-pro-a")]
        public void ProCupsTakeTurnsByDaysSinceFirstRun(double days, string current)
        {
            using (var play = new Play())
            {
                DaysSinceFirstRun(days);
                Cup cup = UserInventory.GetCurrentProCup();
                Assert.Equal(current, cup.properties.objectId);
                Assert.True(cup.CanBePlayed());
                Assert.Single(GameConfiguration.instance.cupsConfiguration.cups, p => new Cup(p).CanBePlayed());
            }
        }

        [Fact]
        public void RemainingTimeCountsToTheCupsEndDate()
        {
            using (var play = new Play())
            {
                // The first run was 1.5 days minus 30 seconds ago. A remaining time starting with
                // 05:12:00 means the cup ends about seven days after the first run, and the 30
                // seconds keep the check clear of a minute boundary.
                DaysSinceFirstRun(1.5 - 30 / 86400.0);
                Assert.StartsWith("05:12:00:", UserInventory.GetCurrentProCup().GetRemainingTime());
            }
        }

        [Fact]
        public void CupProgressIsWonMissionsOverMissions()
        {
            using (var play = new Play())
            {
                // Progress moves from 0 to 0.5 after one won mission, so this cup has two
                // missions.
                Cup cup = UserInventory.GetCupWithAvatarAward("Player3");
                Assert.Equal(0f, cup.NormalizedProgress());
                UserInventory.AdvanceIdProgress(cup.properties.objectId);
                Assert.Equal(0.5f, cup.NormalizedProgress());
            }
        }

        /// <summary>
        /// Player3 is a pro cup's prize avatar and Player2 is not. The empty name is not matched to
        /// any cup.
        /// </summary>
        [Theory]
        [InlineData("Player3", "cup-pro-a")]
        [InlineData("Player2", null)]
        [InlineData("", null)] // the casual cup's last prize: coins, value ""
        public void ThePrizeAvatarFindsItsProCup(string avatar, string cupId)
        {
            using (var play = new Play())
            {
                Cup cup = UserInventory.GetCupWithAvatarAward(avatar);
                Assert.Equal(cupId, cup == null ? null : cup.properties.objectId);
            }
        }

        /// <summary>
        /// With no language stored, texts come from the first language. A stored "es" gives its own
        /// text, the unknown "fr" falls back to the first language, and a missing key returns the
        /// key wrapped in "# ... #".
        /// </summary>
        [Theory]
        [InlineData(null, "Yes")]
        [InlineData("es", "Sí")]
        [InlineData("fr", "Yes")]
        public void TextsFollowThePrefsLanguageAndFallBackToTheFirst(string language, string text)
        {
            using (var play = new Play())
            {
                if (language != null)
                {
                    PlayerPrefs.SetString("language", language);
                }
                var locale = GameConfiguration.instance.localeConfiguration;
                Assert.Equal(text, locale.GetText("CONFIRM"));
                Assert.Equal("# NOKEY #", locale.GetText("NOKEY"));
            }
        }

        [Fact]
        public void ALanguageWithAnotherKeyCountIsReported()
        {
            using (var play = new Play())
            {
                // Parsing alone runs the key count check. Here en has 2 keys and es has 1, so the
                // error is printed and captured in Play.Output.
                JsonUtility.FromJson<LocaleConfiguration>("{\"languages\":[{\"LangID\":\"en\",\"items\":[{\"key\":\"A\"},{\"key\":\"B\"}]},"
                    + "{\"LangID\":\"es\",\"items\":[{\"key\":\"A\"}]}]}");
                Assert.Contains("Error: language es does not have 2 keys!", play.Output);
            }
        }

        [Theory]
        [InlineData(0, 45, true)]
        [InlineData(2, 45, false)]
        [InlineData(3, 120, true)]
        public void EndlessCheckpointsComeEveryThreeEnemiesWithGrowingRewards(int levelIndex, int reward, bool checkpoint)
        {
            using (var play = new Play())
            {
                // 3 enemies a checkpoint, 10 coins base, 5 more a checkpoint: c * 3 * (10 + 5c)
                GameManager manager = play.Find<GameManager>();
                manager.levelIndex = levelIndex;
                Assert.Equal(reward, manager.GetCheckpointReward(levelIndex));
                Assert.Equal(checkpoint, manager.isEndlessCheckpoint);
            }
        }

        [Fact]
        public void AShotStartsAndEndsOnTheLineAboveTheGround()
        {
            // One curve with a single parable bounce and two comba items, each with a decay. The
            // shot built from it is sampled over t from 0 to 1.
            var curve = new CurveProperties();
            curve.parableBounces.value = 1;
            curve.parableAmplitude.value = 4;
            curve.parableDecay.value = 0.5f;
            curve.combaNum.value = 2;
            curve.combaAmplitude.value = 2;
            curve.combaDecay.value = 0.5f;
            curve.combaOffset.value = 0.5f;
            var shoot = new Shoot(new ShootProperties { curves = new[] { curve } });

            // Both ends of the shot sit at the origin, to four decimal places.
            Assert.Equal(0f, shoot.InterpolatePosition(0).x, 4);
            Assert.Equal(0f, shoot.InterpolatePosition(1).x, 4);
            Assert.Equal(0f, shoot.InterpolatePosition(0).y, 4);
            Assert.Equal(0f, shoot.InterpolatePosition(1).y, 4);
            float highest = 0;
            // Sampled every 0.05, the height never drops below 0, and with an amplitude of 4 the
            // peak must pass 2.
            for (float t = 0; t <= 1; t += 0.05f)
            {
                Assert.True(shoot.InterpolatePosition(t).y >= 0);
                highest = Mathf.Max(highest, shoot.InterpolatePosition(t).y);
            }
            Assert.True(highest > 2);
        }
    }
}
