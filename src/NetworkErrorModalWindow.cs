/// <summary>
/// The dialog shown when a connection fails (in-app store, level download), through the Show it
/// inherits.
/// </summary>
public class NetworkErrorModalWindow : AbstractModalWindow
{
}
