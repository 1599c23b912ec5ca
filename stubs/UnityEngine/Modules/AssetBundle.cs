// Stand-in for Unity's UnityEngine.AssetBundle (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>A bundle whose content is not read here: it holds no scenes.</summary>
    public class AssetBundle : Object
    {
        public string[] GetAllScenePaths() { return new string[0]; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
