/*
 * Plays the game end to end through text commands on a Play. Click presses a named button, with an
 * index where the name repeats; wait advances by the given seconds; show returns the screen's
 * texts as object path and content. Tap and key send input, and slide moves a slider. Each test
 * starts a fresh Play, sets inventory or PlayerPrefs where its case needs it, and drives the
 * screens with Run and Until. It then checks the shown text, the accumulated Output log,
 * UserInventory and private GameManager fields read with Play.Field. PlayCasualMission and
 * WinLevel are shared steps, and Lines picks the shown lines that contain a fragment.
 */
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
            // The short wait lets the casual list appear before its Play button is clicked, and
            // the Until waits past the countdown.
            play.Run("click PlayCasual", "wait 0.1", "click Play");
            play.Until(() => play.Find<GameManager>().gameState == GameState.playing);
        }

        static string WinLevel(Play play)
        {
            // CheatWin is only clicked once the level is in the playing state.
            play.Until(() => play.Find<GameManager>().gameState == GameState.playing);
            string output = play.Run("click CheatWin");
            // A mission's last level ends in the reward popup instead of the win popup, so either
            // one ends the wait; the returned text joins both outputs.
            play.Until(() => play.Find<PopupWin>() != null || play.Find<PopupReward>() != null);
            return output + play.Run("wait 0.5");
        }

        [Fact]
        public void StartShowsTheMainMenu()
        {
            using (var play = new Play())
            {
                // A fresh start has no coins, offers the pro cup for 100 coins with Player3 as the
                // prize, and logs the menu music, the login event and the main menu view.
                string shown = play.Run("show");
                Assert.Contains("MainMenu(Clone)/Coins: 0", shown);
                Assert.Contains("CoinsToEnter: 100 coins", shown);
                Assert.Contains("Prize: [Player3]", shown);
                // Only the first two fields of the remaining time are pinned, to one of two
                // values, and the seconds may be anything.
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
                // Saved progression 1 on Player1 gives one Play, one Continue and two locked
                // missions, and a second Play button refuses the click.
                UserInventory.SetMissionSavedProgression("Player1", 1);
                string shown = play.Run("click PlayCasual", "wait 0.1", "show");
                Assert.Single(Lines(shown, "/NotWon: Play"));
                Assert.Single(Lines(shown, "MissionButton(Clone)/Continue: Continue"));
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
                // Once Play is clicked, the countdown and the tutorial's waiting prompt appear
                // first, and the test waits until the prompt asks for a tap.
                play.Run("click PlayCasual", "wait 0.1", "click Play", "wait 0.1");
                Assert.Contains("CountDown(Clone)/Timer: 3", play.Run("show"));
                Assert.Contains("Tutorial: Wait for the ball...", play.Run("show"));
                play.Until(() => play.Run("show").Contains("Tutorial: Tap now!"));
                // A tap at the prompt scores Good as the first in a row, and TapInWindow(0.15f)
                // then scores Excellent as the second.
                Assert.Contains("FeedbackIndicator(Clone)/Good: Good! x1", play.Run("tap", "show"));
                Assert.Contains("Excellent! x2", play.TapInWindow(0.15f) + play.Run("show"));
                play.Until(() => play.Run("show").Contains("Win(Clone)/Title: Level won!"));
                Assert.Contains("level start Mission_Park_Level0", play.Output);
                Assert.Contains("level end Mission_Park_Level0", play.Output);
                Assert.Contains("plays SmallWin", play.Output);

                // Continue goes on to the mission's next level, with the first point of the
                // progress map marked finished.
                Assert.Contains("GamePlay(Clone)/ProgressMap/Point1: [LevelFinished]", play.Run("click Continue", "show"));
                // After this tap and half a second, the life bar stands at 0.66.
                play.TapInWindow(0.5f);
                play.Run("wait 0.5");
                Assert.Contains("TopBar/LifeBar: 0.66", play.Run("show"));
                // The last tap waits until no turn runs, the game plays and the indicator has
                // shown for over 0.8; that tap and two more seconds end in the lost popup.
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
                // A won level offers saving progress for 50 coins; with none, the confirm popup
                // says so and Confirm opens the store.
                Assert.Contains("SaveProgressCoins/Cost: 50", WinLevel(play) + play.Run("show"));
                play.Run("click SaveProgressCoins", "wait 0.1");
                Assert.Contains("Confirm(Clone)/Title: Not enough coins", play.Run("show"));
                play.Run("click Confirm", "wait 0.5");
                Assert.Contains("Store(Clone)/Content/PurchaseButton(Clone)/Title", play.Run("show"));
                play.Run("click Close", "wait 0.5");

                // With 60 coins the save costs 50, leaving 10, stores progression 1 for Player1
                // and starts the next level.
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
                // No ad is available, so saving by video still goes on to level 1 but stores no
                // progression.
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
                // Winning both levels of the first mission pays its 150-coin reward, marks it Won
                // and leaves one new playable mission; the coins then show on the main menu.
                PlayCasualMission(play);
                WinLevel(play);
                play.Run("click Continue");
                string shown = WinLevel(play) + play.Run("show");
                Assert.Contains("Reward(Clone)/Coins/CoinsText: 150", shown);
                shown = play.Run("click Continue", "wait 0.5", "show");
                Assert.Contains("MissionButton(Clone)/Won: Won", shown);
                Assert.Single(Lines(shown, "/NotWon: Play"));
                Assert.Contains("MainMenu(Clone)/Coins: 150", play.Run("click Back", "wait 0.1", "show"));

                // The second mission takes three wins, and the last one shows Player2 as the
                // reward avatar and unlocks it.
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
                // Starting at saved level 1 with the tutorial marked done, four idle seconds lose
                // the level, and Restart plays level 1 again.
                UserInventory.SetMissionSavedProgression("Player1", 1);
                PlayerPrefs.SetInt("tapTutorialDone", 1);
                PlayCasualMission(play);
                Assert.Equal(1, play.Find<GameManager>().levelIndex);
                play.Run("wait 4");
                Assert.Contains("Lost(Clone)/Title: You lost", play.Run("show"));
                play.Run("click Restart", "wait 0.5");
                Assert.Equal(1, play.Find<GameManager>().levelIndex);
                Assert.DoesNotContain("Lost(Clone)", play.Run("show"));
                // A second idle loss followed by BackToMenu returns to the main menu.
                play.Run("wait 4", "click BackToMenu", "wait 0.5");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
            }
        }

        [Fact]
        public void ProCupIsBoughtWithCoinsAndAwardsItsAvatar()
        {
            using (var play = new Play())
            {
                // The pro cup costs 100 coins, so with none Confirm leads to the not-enough popup.
                Assert.Contains("Content: Enter the pro cup for 100 coins?", play.Run("click PlayPro", "wait 0.1", "show"));
                play.Run("click Confirm", "wait 0.1");
                Assert.Contains("Confirm(Clone)/Title: Not enough coins", play.Run("show"));
                play.Run("click Cancel", "wait 0.5");

                // With 150 coins, entering leaves 50, unlocks lock-pro-a and lists two missions.
                UserInventory.SetSoftCurrency(150);
                play.Run("click PlayPro", "wait 0.1", "click Confirm", "wait 0.5");
                Assert.Equal(50, UserInventory.GetSoftCurrency());
                Assert.True(UserInventory.IsLockUnlocked("lock-pro-a"));
                Assert.Equal(2, Lines(play.Run("show"), "CupListPro(Clone)/Content/MissionButton(Clone)/Title").Length);
                play.Run("click Play");
                WinLevel(play);
                // Saving in the pro cup stores progression under cup-pro-a and leaves Player1 at
                // 0.
                play.Run("click SaveProgressCoins");
                Assert.Equal(1, UserInventory.GetMissionSavedProgression("cup-pro-a"));
                Assert.Equal(0, UserInventory.GetMissionSavedProgression("Player1"));

                // Advancing cup-pro-a and resetting its saved level lets the cup's next mission be
                // played from its first level. Back during play needs a Confirm, and two wins
                // bring the Player3 avatar.
                UserInventory.AdvanceIdProgress("cup-pro-a");
                UserInventory.SetMissionSavedProgression("cup-pro-a", 0);
                play.Run("click Back", "click Confirm", "wait 0.5", "click PlayPro", "wait 0.5", "click Play 1");
                WinLevel(play);
                play.Run("click Continue");
                Assert.Contains("Reward(Clone)/Avatar: [Player3]", WinLevel(play) + play.Run("show"));
                Assert.True(UserInventory.IsAvatarUnlocked("Player3"));
            }
        }

        [Fact]
        public void EndlessCountsEnemiesToCheckpointsAndScores()
        {
            using (var play = new Play())
            {
                PlayerPrefs.SetInt("tapTutorialDone", 1);
                play.Run("click PlayEndless", "wait 0.1");
                string shown = play.Run("show");
                Assert.Contains("Endless/Enemies: 0", shown);
                Assert.Contains("Endless/NextReward: 45", shown);
                // Each of three enemies, named Enemy1 to Enemy10, is beaten with CheatWin, and
                // waiting for the state to leave playing keeps each click to one enemy.
                for (int enemy = 0; enemy < 3; enemy++)
                {
                    Assert.Matches("Enemy([1-9]|10)", play.Find<EnemyController>().name);
                    play.Until(() => play.Find<GameManager>().gameState == GameState.playing);
                    play.Run("click CheatWin");
                    play.Until(() => play.Find<GameManager>().gameState != GameState.playing);
                }
                // The checkpoint after three enemies comes through PopupLostEndless, and the best
                // score of 3 is reported to the leaderboard.
                play.Until(() => play.Find<PopupLostEndless>() != null);
                shown = play.Run("show");
                Assert.Contains("Checkpoint(Clone)/Enemies: 3", shown);
                Assert.Contains("reported to YOUR_LEADERBOARD_ID, best 3", play.Output);
                // Continue raises the next reward from 45 to 120. The following lost popup offers
                // a reward between 40 and 45 that falls to 0 within 2.5 seconds.
                play.Run("click Continue");
                Assert.Contains("Endless/NextReward: 120", play.Run("wait 0.1", "show"));
                play.Until(() => play.Find<PopupLostEndless>() != null);
                shown = play.Run("show");
                Assert.Contains("LostEndless(Clone)/Enemies: 3", shown);
                Assert.Matches(@"LostEndless\(Clone\)/Reward: 4[0-5]\n", shown);
                Assert.Contains("LostEndless(Clone)/Reward: 0", play.Run("wait 2.5", "show"));
            }
        }

        [Fact]
        public void AlbumShowsAvatarsAndSelectsOrOpensCups()
        {
            using (var play = new Play())
            {
                // Player5 and lock-pro-b are unlocked before the album opens: it shows 15 avatar
                // buttons with one selected, numbers such as 02 but not 05, and one Win now title.
                UserInventory.UnlockAvatar("Player5");
                UserInventory.SetUnlockedLock("lock-pro-b");
                string shown = play.Run("click OpenAlbum", "wait 1", "show");
                Assert.Equal(15, Lines(shown, "AlbumBtn(Clone)/Avatar:").Length);
                Assert.Single(Lines(shown, "/SelectedBackground"));
                Assert.Contains("AlbumBtn(Clone)/Number: 02", shown);
                Assert.DoesNotContain("AlbumBtn(Clone)/Number: 05", shown);
                Assert.Contains("AlbumBtn(Clone)/NowTitle/Label: Now!", shown);
                Assert.Matches(@"AlbumBtn\(Clone\)/TimeLeft: 0[67]:", shown);
                Assert.Single(Lines(shown, "WinNowTitle/Label: Win now!"));

                // Button 4 makes Player5 the current avatar and returns to the menu, button 2 also
                // returns, and button 3 opens the pro cup list showing Player4.
                play.Run("click AlbumBtn 4", "wait 0.5");
                Assert.Equal("Player5", UserInventory.GetCurrentAvatar());
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
                play.Run("click OpenAlbum", "wait 1", "click AlbumBtn 2", "wait 0.5");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
                play.Run("click OpenAlbum", "wait 1", "click AlbumBtn 3", "wait 0.5");
                Assert.Contains("CupListPro(Clone)/Character: [Player4]", play.Run("show"));
            }
        }

        [Fact]
        public void StorePurchasesAreNotPaid()
        {
            using (var play = new Play())
            {
                // The store lists three purchases, a purchase fails as declined, and the coins
                // stay at 0.
                string shown = play.Run("click OpenStore", "wait 0.1", "show");
                Assert.Equal(3, Lines(shown, "PurchaseButton(Clone)/Title").Length);
                Assert.Contains("failed because PaymentDeclined", play.Run("click Click 1"));
                Assert.Contains("Coins: 0", play.Run("show"));
                Assert.DoesNotContain("Store(Clone)", play.Run("click Close", "wait 0.5", "show"));
            }
        }

        [Fact]
        public void SettingsSetVolumeAndLanguageAndPauseTheGame()
        {
            // A new prefs file is shared by both runs, so the second one reads the volume set by
            // the first; the file is deleted at the end.
            string prefs = Play.NewPrefsPath();
            using (var play = new Play("game", prefs))
            {
                play.Run("click Settings", "wait 0.1");
                // Sliding music to 0.5 replays the menu music at that volume, and choosing Spanish
                // localizes the settings title and the menu button.
                Assert.Contains("Music plays MainMusic at volume 0.5", play.Run("slide Music 0.5"));
                play.Run("click Spanish");
                Assert.Contains("Settings(Clone)/Title: Ajustes", play.Run("show"));
                Assert.Contains("PlayCasual/Label: Copa casual", play.Run("click Close", "wait 0.5", "show"));
                PlayCasualMission(play);
                // In-game music keeps the chosen volume, and the ambient sound plays at 0.325.
                Assert.Contains("Music plays IngameMusic at volume 0.5", play.Output);
                Assert.Contains("Ambient plays Park at volume 0.325", play.Output);
                // While the game is paused, showIndicatorTime stays the same over a second of
                // waiting.
                play.Run("wait 3", "click Pause", "wait 0.1");
                float shownFor = Play.Field<float>(play.Find<GameManager>(), "showIndicatorTime");
                play.Run("wait 1");
                Assert.Equal(shownFor, Play.Field<float>(play.Find<GameManager>(), "showIndicatorTime"));
            }
            using (var play = new Play("game", prefs))
            {
                Assert.Contains("Settings(Clone)/Music: 0.5", play.Run("click Settings", "wait 0.1", "show"));
            }
            System.IO.File.Delete(prefs);
        }

        [Fact]
        public void LeaderboardsShowFromTheMenuAndTheGame()
        {
            using (var play = new Play())
            {
                // Both the menu's and the game's leaderboard buttons write output containing
                // leaderboard.
                Assert.Contains("leaderboard", play.Run("click LeaderBoards"));
                PlayCasualMission(play);
                Assert.Contains("leaderboard", play.Run("click GamePlay/LeaderBoards"));
            }
        }

        [Fact]
        public void EscapeGoesBackOrQuits()
        {
            using (var play = new Play())
            {
                // Escape in the casual list goes back to the menu without quitting. After settings
                // opened from the album are closed, Escape leaves the album for the menu. Escape
                // on the menu itself requests quit.
                play.Run("click PlayCasual", "wait 0.1", "key Escape", "wait 0.1");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
                Assert.False(Engine.QuitRequested);
                play.Run("click OpenAlbum", "wait 0.1", "click Album/OnSettings", "wait 0.1", "click Settings/Close", "wait 0.1", "key Escape", "wait 0.1");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
                Assert.False(Engine.QuitRequested);
                play.Run("key Escape");
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void LeavingAGameAsksFirstUnlessLost()
        {
            using (var play = new Play())
            {
                // Back during play pauses game time and asks for confirmation; Cancel resumes, and
                // Confirm leaves for the menu.
                PlayCasualMission(play);
                play.Run("wait 3", "click GamePlay/Back");
                Assert.True(TimeManager.IsGamePaused);
                Assert.Contains("Confirm(Clone)/Title: Are you sure?", play.Run("wait 0.1", "show"));
                play.Run("click Cancel");
                Assert.False(TimeManager.IsGamePaused);
                play.Run("click GamePlay/Back", "click Confirm", "wait 0.5");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));

                // With the tutorial done, four idle seconds lose the level, and Back then leaves
                // without asking.
                PlayerPrefs.SetInt("tapTutorialDone", 1);
                PlayCasualMission(play);
                play.Run("wait 4", "click GamePlay/Back", "wait 0.5");
                Assert.Contains("MainMenu(Clone)/Coins", play.Run("show"));
            }
        }

        [Fact]
        public void KeyTPlaysTheTransition()
        {
            using (var play = new Play())
            {
                // Key T turns on the transition image, which finishes animating within two seconds
                // without any exception.
                play.Run("key T");
                Assert.True(play.Find<GlobalTransitionAnimation>().animationImage.enabled);
                play.Run("wait 2");
                Assert.False(Play.Field<bool>(play.Find<GlobalTransitionAnimation>(), "animating"));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        /// <summary>
        /// Splits on newlines only, so each line of show output is matched on its own and the
        /// length counts matching lines.
        /// </summary>
        static string[] Lines(string text, string part)
        {
            return text.Split('\n').Where(l => l.Contains(part)).ToArray();
        }
    }
}
