using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The game's jobs, played through the start's scene and commands.</summary>
    public class GameJobsTests
    {
        /// <summary>Opens the casual list and plays its current mission, up to the moment the enemy's first shot is in the air.</summary>
        static void PlayCasualMission(Play play)
        {
            play.Run("click PlayCasual", "wait 0.1", "click Play");
            play.Until(() => play.Find<GameManager>().gameState == GameState.playing);
        }

        static string WinLevel(Play play)
        {
            play.Until(() => play.Find<GameManager>().gameState == GameState.playing);
            string output = play.Run("click CheatWin");
            play.Until(() => play.Find<PopupWin>() != null || play.Find<PopupReward>() != null);
            return output + play.Run("wait 0.5");
        }

        [Fact]
        public void StartShowsTheMainMenu()
        {
            using (var play = new Play())
            {
                string shown = play.Run("show");
                Assert.Contains("MainMenu(Clone)/Coins: 0", shown);
                Assert.Contains("CoinsToEnter: 100 coins", shown);
                Assert.Contains("Prize: [Player3]", shown);
                Assert.Matches(@"TimeRemaining: (06:23|07:00):\d\d:\d\d", shown);
                Assert.Contains("Music plays MainMusic", play.Output);
                Assert.Contains("[firebase] event login", play.Output);
                Assert.Contains("content view State_mainmenu", play.Output);
            }
        }

        [Fact]
        public void CasualListOffersOnlyTheCurrentMission()
        {
            using (var play = new Play())
            {
                string shown = play.Run("click PlayCasual", "wait 0.1", "show");
                Assert.Single(Lines(shown, "/NotWon: Play"));
                Assert.Equal(2, Lines(shown, "/Locked: Locked").Length);
                Assert.Contains("MissionButton(Clone)/Prize/PrizeText: 150", shown);
                Assert.Contains("is not interactable", play.Run("click Play 1"));
            }
        }

        [Fact]
        public void LevelIsPlayedByTappingInTheWindow()
        {
            using (var play = new Play())
            {
                play.Run("click PlayCasual", "wait 0.1", "click Play", "wait 0.1");
                Assert.Contains("CountDown(Clone)/Timer: 3", play.Run("show"));
                Assert.Contains("Tutorial: Wait for the ball...", play.Run("show"));
                play.Until(() => play.Run("show").Contains("Tutorial: Tap now!"));
                Assert.Contains("FeedbackIndicator(Clone)/Good: Good! x1", play.Run("tap", "show"));
                Assert.Contains("Excellent! x2", play.TapInWindow(0.15f) + play.Run("show"));
                play.Until(() => play.Run("show").Contains("Win(Clone)/Title: Level won!"));
                Assert.Contains("level start Mission_Park_Level0", play.Output);
                Assert.Contains("level end Mission_Park_Level0", play.Output);
                Assert.Contains("plays SmallWin", play.Output);

                play.Run("click Continue");
                play.TapInWindow(0.5f);
                play.Run("wait 0.5");
                Assert.Contains("TopBar/LifeBar: 0.66", play.Run("show"));
                play.Until(() => play.Find<GameManager>().turnState == TurnState.none && play.Find<GameManager>().gameState == GameState.playing
                    && Play.Field<float>(play.Find<GameManager>(), "showIndicatorTime") > 0.8f);
                play.Run("tap", "wait 2");
                Assert.Contains("Lost(Clone)/Title: You lost", play.Run("show"));
            }
        }

        [Fact]
        public void WonLevelSavesProgressForCoinsOrGoesOn()
        {
            using (var play = new Play())
            {
                PlayCasualMission(play);
                Assert.Contains("SaveProgressCoins/Cost: 50", WinLevel(play) + play.Run("show"));
                play.Run("click SaveProgressCoins", "wait 0.1");
                Assert.Contains("Confirm(Clone)/Title: Not enough coins", play.Run("show"));
                play.Run("click Confirm", "wait 0.5");
                Assert.Contains("Store(Clone)/Content/PurchaseButton(Clone)/Title", play.Run("show"));
                play.Run("click Close", "wait 0.5");

                UserInventory.SetSoftCurrency(60);
                play.Run("click SaveProgressCoins");
                Assert.Equal(10, UserInventory.GetSoftCurrency());
                Assert.Equal(1, UserInventory.GetMissionSavedProgression("Player1"));
                Assert.Contains("level start Mission_Park_Level1", play.Output);
                Assert.Contains("SavingProgress_Coins", play.Output);
            }
        }

        [Fact]
        public void SaveByVideoGoesOnUnsavedAndContinueStartsTheNextLevel()
        {
            using (var play = new Play())
            {
                PlayCasualMission(play);
                WinLevel(play);
                Assert.Contains("no ad", play.Run("click SaveProgressVideo"));
                Assert.Equal(0, UserInventory.GetMissionSavedProgression("Player1"));
                Assert.Equal(1, play.Find<GameManager>().levelIndex);
                Assert.Contains("level start Mission_Park_Level1", play.Output);
            }
        }

        [Fact]
        public void CompletedMissionPaysItsRewardAndOpensTheNext()
        {
            using (var play = new Play())
            {
                PlayCasualMission(play);
                WinLevel(play);
                play.Run("click Continue");
                string shown = WinLevel(play) + play.Run("show");
                Assert.Contains("Reward(Clone)/Coins/CoinsText: 150", shown);
                shown = play.Run("click Continue", "wait 0.5", "show");
                Assert.Contains("MissionButton(Clone)/Won: Won", shown);
                Assert.Single(Lines(shown, "/NotWon: Play"));
                Assert.Contains("MainMenu(Clone)/Coins: 150", play.Run("click Back", "wait 0.1", "show"));

                play.Run("click PlayCasual", "wait 0.1", "click Play 1");
                for (int level = 0; level < 3; level++)
                {
                    shown = WinLevel(play) + play.Run("show", "click Continue");
                }
                Assert.Contains("Reward(Clone)/Avatar: [Player2]", shown);
                Assert.True(UserInventory.IsAvatarUnlocked("Player2"));
            }
        }

        [Fact]
        public void LostLevelRestartsFromTheSavedLevelOrLeaves()
        {
            using (var play = new Play())
            {
                UserInventory.SetMissionSavedProgression("Player1", 1);
                PlayerPrefs.SetInt("tapTutorialDone", 1);
                PlayCasualMission(play);
                Assert.Equal(1, play.Find<GameManager>().levelIndex);
                play.Run("wait 4");
                Assert.Contains("Lost(Clone)/Title: You lost", play.Run("show"));
                play.Run("click Restart", "wait 0.5");
                Assert.Equal(1, play.Find<GameManager>().levelIndex);
                Assert.DoesNotContain("Lost(Clone)", play.Run("show"));
                play.Run("wait 4", "click BackToMenu", "wait 0.5");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
            }
        }

        static string[] Lines(string text, string part)
        {
            return text.Split('\n').Where(l => l.Contains(part)).ToArray();
        }
    }
}
