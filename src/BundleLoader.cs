/*
 * Loads scenes either from the build or from a downloaded AssetBundle, returning an AsyncOpWrapper
 * that the caller polls and reporting through a scene-loader invoker. Scenes in a fixed list load
 * directly. Other scenes go through DownloadSceneProcess, which first gets a version number and
 * URL root from LoadRootConfig, or from saved game data if that fails. It then downloads the
 * bundle, or reads the cached copy for that version, and loads the named scene from it. The bundle
 * is unloaded when the next scene finishes loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BundleLoader : MonoBehaviour
{

	public bool needToCleanCache = false;
	/// <summary>
	/// Passed as the cache version, so a changed number makes LoadFromCacheOrDownload fetch the
	/// bundle again.
	/// </summary>
	int bundleVersionNumber;
	/// <summary>
	/// Set by LoadRootConfig on success or fallback; DownloadSceneProcess waits on it.
	/// </summary>
	bool versionTaken = false;
	bool isDebug;
	bool isAndroid;
	bool isFirstTimeLoaded;
	bool isLoading;
	bool isCacheLoading;
	Text text;
	AssetBundle bundle;
	AsyncOpWrapper asyncOpWrapper;
	Service.I_SceneLoaderInvoker loaderInvoker;
	float progress;

	string BundleURLRoot
	{
		get
		{
			return Defaults.bundleUrlRoot;
		}
	}

	void Start()
	{

		SceneManager.sceneLoaded += OnSceneLoaded;
		if (Application.platform == RuntimePlatform.Android)
		{
			isAndroid = true;
		}
	}

	private bool DownloadInThisScene()
	{
		return true;
	}

	public AsyncOpWrapper LoadSceneAsync(string sceneName, Service.I_SceneLoaderInvoker _invoker)
	{
		if (_invoker != null)
		{
			loaderInvoker = _invoker;
		}
		else
		{
			// A no-op invoker, so the later callbacks need no null checks.
			loaderInvoker = new LoaderInvokerClassCap();
		}
		// The coroutine writes to this field when it finishes, so it fills whichever wrapper is
		// newest at that time.
		asyncOpWrapper = new AsyncOpWrapper();

		// Built-in scenes never call the invoker's OnStart or progress callbacks.
		if (IsSceneInBuild(sceneName))
		{
			AsyncOperation aop = SceneManager.LoadSceneAsync(sceneName);
			Debug.Log("Loading from build " + sceneName);
			asyncOpWrapper.ao.op = aop;
			aop.allowSceneActivation = true;
			Debug.Log("Loading " + sceneName + " is Done");
			return asyncOpWrapper;
		}
		Debug.Log("download scene " + sceneName);

		loaderInvoker.OnStart();
		StartCoroutine(DownloadSceneProcess(sceneName));
		return asyncOpWrapper;
	}

	bool IsSceneInBuild(string scenename)
	{
		List<string> sceneNames = new List<string> { "preloadScene", "EntryPoint", "MainMenu", "level_1001", "level_1002", "level_1003", "loadingscene" };
		return (sceneNames.Contains(scenename));
	}

	public IEnumerator DownloadSceneProcess(string sceneName)
	{

		//лоадинг конфига с номером версии
		if (!versionTaken)
		{
			StartCoroutine(LoadRootConfig());
		}
		// Polls in real time, so waiting still advances when timeScale is zero.
		while (!versionTaken)
		{
			yield return new WaitForSecondsRealtime(.1f);
		}
		if (isLoading)
		{

			if (isCacheLoading)
			{
				while (isLoading)
				{
					yield return new WaitForSecondsRealtime(.1f);
				}
			}
			else
			{
				yield break;
			}
		}

		Debug.Log("Download proc..");
		while (!Caching.ready)
			yield return null;

		Debug.Log("Cache is Ok");

		// For example, level_1005 maps to sgs1.dat, giving the URL root followed by sgs1.dat.
		string bundleUrl = BundleURLRoot + GetBundleFileName(sceneName);
		Debug.Log(string.Format("Download from {0} bundle ver {1}", BundleURLRoot, bundleVersionNumber));
		using (WWW www = WWW.LoadFromCacheOrDownload(bundleUrl, bundleVersionNumber))
		{
			do
			{
				yield return new WaitForSecondsRealtime(.1f);
				progress = www.progress;
				loaderInvoker.OnProgress(progress);
				string errString = www.error;
				// On a download error the coroutine stops before op is set, so the wrapper reports
				// not done, progress 0 and _isError true.
				if (!string.IsNullOrEmpty(errString))
				{
					asyncOpWrapper.ao._isError = true;
					Error("download from bundle error " + bundleUrl);
					yield break;
				}
			}
			while (!www.isDone);
			loaderInvoker.OnEndLoading();

			Debug.Log("bundle download Complete");
			bundle = www.assetBundle;

			string[] scenePath = bundle.GetAllScenePaths();
			bool found = false;
			for (int i = 0; i < scenePath.Length; i++)
			{
				// Matches on the bare name, so a path like Assets/Scenes/level_1005.unity matches
				// level_1005.
				if (Path.GetFileNameWithoutExtension(scenePath[i]) == sceneName)
				{
					Debug.Log("Found" + sceneName);
					// The scene loads by name because the bundle holding it has been loaded above.
					AsyncOperation aop = SceneManager.LoadSceneAsync(sceneName);
					asyncOpWrapper.ao.op = aop;
					aop.allowSceneActivation = true;
					found = true;
					Debug.Log("Loading " + sceneName + " is Done");
					break;
				}
			}
			if (!found)
			{
				Error("Scene " + sceneName + " not found in resource" + bundleUrl);
			}
		}
	}

	string GetBundleFileName(string _name)
	{
		// Several levels share one bundle file, so one download serves all of them.
		Dictionary<string, string> dict = new Dictionary<string, string>
		{
			{"level_1004","sgs1.dat"},
			{"level_1005","sgs1.dat"},
			{"level_1006","sgs1.dat"},
			{"level_1007","sgs1.dat"},
			{"level_1008","sgs1.dat"},
		   };
		if (!dict.ContainsKey(_name))
		{
			Error("wrong scene name to load bundle");
			return null;
		}
		return dict[_name];
	}

	public void ClearCache()
	{
		Debug.Log("Cache Cleaned " + Caching.ClearCache());
	}

	public void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
	{
		if (bundle != null)
		{
			// Unload(false) frees the bundle itself but keeps the objects already loaded from it,
			// such as the scene just opened.
			bundle.Unload(false);
			bundle = null;
		}

	}

	IEnumerator LoadRootConfig()
	{
		Debug.Log("Load ver Number");
		string url = "http://updates.example/bundles/version";
		Service.GameDataFileWork gameDataFileWork = new Service.GameDataFileWork();
		// Read before the request so it can serve as the fallback version.
		GameData gameData = gameDataFileWork.LoadGameData();
		using (WWW www = new WWW(url))
		{
			do
			{
				yield return new WaitForSecondsRealtime(.1f);
				if (!string.IsNullOrEmpty(www.error))
				{
					Error("Error Loading bundleVersion.\n" + www.error + "\nload from gdata");
					bundleVersionNumber = gameData.bundleVersionNumber;
					versionTaken = true;
					yield break;
				}
			} while (!www.isDone);

			// Turns every line-break style into spaces, so a reply like "12\r\nbase" splits into
			// version 12 and root "base".
			string wwwmessage=www.text.Replace("\n\r", " ");
			wwwmessage = wwwmessage.Replace("\r\n", " ");
			wwwmessage = wwwmessage.Replace("\r", " ");
			wwwmessage = wwwmessage.Replace("\n", " ");
			string[] splitted = wwwmessage.Split(' ');
			string versionNumber = splitted[0];
			// The reply needs at least two tokens and a numeric first one; otherwise the saved
			// version is used and the URL root is left unchanged.
			if (splitted.Length < 2 || !int.TryParse(versionNumber, out bundleVersionNumber))
			{
				Error("Wrong bundleVersion answer.\n" + wwwmessage + "\nload from gdata");
				bundleVersionNumber = gameData.bundleVersionNumber;
				versionTaken = true;
				yield break;
			}
			// Later BundleURLRoot reads return this root.
			Defaults.bundleUrlRoot = splitted[1];
			Debug.Log("Version number is " + bundleVersionNumber);

			//save new version to loadgamedata file, if new
			if (gameData.bundleVersionNumber != bundleVersionNumber)
			{
				Debug.Log(string.Format("Prev ver {0}\nSave To Gamedata", gameData.bundleVersionNumber));
				gameData.bundleVersionNumber = bundleVersionNumber;
				gameDataFileWork.SaveGameData(gameData);
			}

			versionTaken = true;
		}
	}

	void Error(string s, bool throwScreen = true)
	{
		Debug.LogError(s, throwScreen);
		loaderInvoker.OnError(s);
	}

	public class MyasyncOp
	{
		public AsyncOperation op;
		/// <summary>
		/// Returns false instead of throwing while op is still unset.
		/// </summary>
		public bool _isDone
		{
			get
			{
				bool _isDone;
				try
				{
					_isDone = op.isDone;
				}
				catch
				{
					return false;
				}
				return _isDone;
			}
		}
		/// <summary>
		/// Reads 0 until op is assigned.
		/// </summary>
		public float _progress
		{
			get
			{
				float _prog;
				try
				{
					_prog = op.progress;
				}
				catch
				{
					return 0;
				}
				return _prog;
			}
		}

		public bool _isError = false;

	}

	public class AsyncOpWrapper
	{
		public MyasyncOp ao = new MyasyncOp();
		public AsyncOpWrapper()
		{
			ao = new MyasyncOp();
		}
	}

	/// <summary>
	/// Stands in when LoadSceneAsync gets no invoker.
	/// </summary>
	class LoaderInvokerClassCap : Service.I_SceneLoaderInvoker
	{
		public void OnStart()
		{
		}

		public void OnProgress(float t)
		{
		}

		public void OnError(string error)
		{
		}

		public void OnEndLoading()
		{
		}
	}

}
