using System;
using UnityEngine;

/// <summary>
/// Refills energy in real time: one point per refillInterval seconds of wall-clock time while the
/// energy is below its maximum, also for the time the game was closed. lastTimeChecked is the
/// moment (UTC seconds) the running interval began; the presenter saves it with the game data.
/// </summary>
public class RealtimeTimer : MonoBehaviour
{
    public float refillInterval = 600f;

    private IMainMenuView view;
    private double lastTimeChecked;

    public void init(IMainMenuView view, double lastTimeChecked)
    {
        this.view = view;
        // A fresh save holds 0: the interval starts now.
        this.lastTimeChecked = lastTimeChecked > 0 ? lastTimeChecked : Now();
    }

    private static double Now()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    void Update()
    {
        if (view == null)
            return;

        IMainMenuPresenter presenter = view.getMainMenuPresenter();
        GameData gameData = presenter.getGameData();
        double now = Now();

        // At full energy no time is banked: the next interval begins when energy is spent.
        if (gameData.energy >= gameData.energyMax)
        {
            lastTimeChecked = now;
            view.saveEnergyTimerLastTimeChecked(lastTimeChecked, string.Empty);
            return;
        }

        int points = (int)((now - lastTimeChecked) / refillInterval);
        if (points > 0)
        {
            lastTimeChecked += points * (double)refillInterval;
            presenter.saveEnergyTimerLastTimeChecked(lastTimeChecked);
            view.addEnergy(points);
        }

        TimeSpan left = TimeSpan.FromSeconds(Math.Max(0, refillInterval - (now - lastTimeChecked)));
        view.saveEnergyTimerLastTimeChecked(lastTimeChecked, string.Format("{0:D2}:{1:D2}", (int)left.TotalMinutes, left.Seconds));
    }

    /// <summary>
    /// The interval's start is saved when the menu goes (a level loads or the game closes), so that
    /// energy spent at full energy starts its interval from then.
    /// </summary>
    void OnDestroy()
    {
        if (view == null)
            return;
        view.getMainMenuPresenter().saveEnergyTimerLastTimeChecked(lastTimeChecked);
    }
}
