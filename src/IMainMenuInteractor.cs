/// <summary>
/// Saves and loads GameData for the presenter passed to Initialize.
/// </summary>
public interface IMainMenuInteractor {
    void Initialize(IMainMenuPresenter presenter);
    void saveData(GameData data);
    GameData loadData();
}
