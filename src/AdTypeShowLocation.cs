/// <summary>
/// Where in the game an ad is shown. The value is the Appodeal ad type shown there.
/// </summary>
public enum AdTypeShowLocation
{
    SkipComics = 3
}
