/// <summary>
/// View operations for the in-game menu: settings, menu, game, loading.
/// </summary>
public interface IGameMenuView
{
    void showSettings();
    void hideLoading();
    void showMenu();
    void showGame();
}
