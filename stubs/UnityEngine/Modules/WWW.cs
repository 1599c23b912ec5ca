// Stand-in for Unity's UnityEngine.WWW (engine), written from the game's calls.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// A real HTTP GET, started by the constructor. Env GAME_WWW_HOST (e.g. http://127.0.0.1:5055) replaces the
    /// scheme and host of the URL; without it, or with GAME_NETWORK=none, the request fails at once (no network).
    /// Yield it to wait.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient();

        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url)
        {
            string host = Environment.GetEnvironmentVariable("GAME_WWW_HOST");
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Finish(null, "Cannot resolve destination host: no network (GAME_NETWORK=none)");
                return;
            }
            if (string.IsNullOrEmpty(host))
            {
                Finish(null, "Cannot connect to destination host: no network (GAME_WWW_HOST not set)");
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    string target = host.TrimEnd('/') + new Uri(url).PathAndQuery;
                    using (HttpResponseMessage response = await s_Client.GetAsync(target))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync();
                        Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    Finish(null, e.Message);
                }
            });
        }

        private void Finish(byte[] bytes, string error)
        {
            m_Bytes = bytes ?? new byte[0];
            m_Error = error;
            m_Done = true;
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url);
        }

        public bool isDone { get { return m_Done; } }

        /// <summary>Null while running and on a 2xx answer, else a message.</summary>
        public string error { get { return m_Done ? m_Error : null; } }

        public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }

        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

        public float progress { get { return m_Done ? 1f : 0f; } }

        /// <summary>A downloaded bundle (its content is not read here), or null when the download failed.</summary>
        public AssetBundle assetBundle { get { return m_Done && m_Error == null ? new AssetBundle() : null; } }

        public override bool keepWaiting { get { return !m_Done; } }

        public void Dispose() { }
    }
}
