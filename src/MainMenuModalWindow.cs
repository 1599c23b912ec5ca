/// <summary>
/// The main menu's dialog. The energy, in-app and buy windows find it through their Instance().
/// </summary>
public class MainMenuModalWindow : AbstractModalWindowOld
{
}
