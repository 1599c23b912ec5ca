/*
 * Checks that an event the game logs reaches both AppMetrica.Events and Analytics.StandInEvents.
 * It also checks that a level played again after a restart logs a repeat-visit event that the
 * first play does not.
 */
using System.Linq;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests
{
    [Fact]
    public void EventsReachBothServicesAndRepeatVisitsAreLogged()
    {
        NewGame.Start();
        // Energy is spent first so that the energy panel's buy button has something to refill.
        GameHost.Execute("call MainMenu MainMenuView removeEnergy");
        GameHost.Execute("call MainMenu MainMenuView energyButtonPressed");
        GameHost.Execute("click MainMenu/energyPanel/energyBuyButton");
        Assert.Equal("Получена энергия за хард", AppMetrica.Events.Last().Key);
        Assert.Equal("Получена энергия за хард", Analytics.StandInEvents.Last().Key);

        PlayTheFirstLevel();
        Assert.DoesNotContain(AppMetrica.Events, e => e.Key == "Повторный заход level_1001");
        // The repeat-visit event appears only after Restart, so the record of the first visit
        // survives it.
        NewGame.Restart();
        PlayTheFirstLevel();
        Assert.Contains(AppMetrica.Events, e => e.Key == "Повторный заход level_1001");
    }

    /// <summary>
    /// Opens the briefing, presses play and waits until the level has loaded.
    /// </summary>
    static void PlayTheFirstLevel()
    {
        GameHost.Execute("call MainMenu MainMenuView briefingButtonPressed");
        GameHost.Execute("call MainMenu MainMenuView playButtonPressed");
        LevelGame.WaitForLevel();
    }
}
