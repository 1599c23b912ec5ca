// Stand-in for the MaterialUI plug-in's MaterialUI.RippleData, written from the game's calls.
namespace MaterialUI
{
    public class RippleData
    {
    }
}
