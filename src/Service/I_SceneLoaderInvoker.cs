namespace Service
{
    /// <summary>
    /// Receives the progress of a scene load (LoadingScreen, BundleLoader's own cap).
    /// </summary>
    public interface I_SceneLoaderInvoker
    {
        void OnStart();
        void OnProgress(float _progress);
        void OnError(string _error);
        void OnEndLoading();
    }
}
