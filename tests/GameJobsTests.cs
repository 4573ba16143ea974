using Xunit;

namespace Tests
{
    public class GameJobsTests
    {
        [Fact]
        public void StartShowsTheMainMenu()
        {
            using (var play = new Play())
            {
                string shown = play.Run("show");
                Assert.Contains("MainMenu(Clone)/Coins: 0", shown);
                Assert.Contains("CoinsToEnter: 100 coins", shown);
                Assert.Contains("Prize: [Player3]", shown);
                Assert.Matches(@"TimeRemaining: 06:23:\d\d:\d\d", shown);
                Assert.Contains("Music plays MainMusic", play.Output);
                Assert.Contains("[firebase] event login", play.Output);
                Assert.Contains("content view State_mainmenu", play.Output);
            }
        }
    }
}
