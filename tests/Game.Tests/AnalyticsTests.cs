using System.Linq;
using UnityEngine.Analytics;
using Xunit;

public class AnalyticsTests
{
    [Fact]
    public void EventsReachBothServicesAndRepeatVisitsAreLogged()
    {
        NewGame.Start();
        GameHost.Execute("call MainMenu MainMenuPresenter energyBuyPressed");
        Assert.Equal("Получена энергия за хард", AppMetrica.Events.Last().Key);
        Assert.Equal("Получена энергия за хард", Analytics.StandInEvents.Last().Key);

        ApplicationMetrica.BeginGameLevel("Повторный заход ", "level_1001");
        Assert.DoesNotContain(AppMetrica.Events, e => e.Key == "Повторный заход level_1001");
        NewGame.Restart();
        ApplicationMetrica.BeginGameLevel("Повторный заход ", "level_1001");
        Assert.Contains(AppMetrica.Events, e => e.Key == "Повторный заход level_1001");
    }
}
