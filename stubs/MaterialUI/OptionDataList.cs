// Stand-in for the MaterialUI plug-in's MaterialUI.OptionDataList, written from the game's calls.
namespace MaterialUI
{
    public class OptionDataList
    {
    }
}
