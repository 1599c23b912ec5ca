using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class Preloader : MonoBehaviour
{
	private const bool isSplittedVersion = false;

	void Start ()
	{
		Debug.Log("Run in not android or from big APK");
		SceneManager.LoadSceneAsync("EntryPoint");

		// Crash handler test
		try
		{
			UnityEngine.GameObject a = null;
			a.GetComponent<CharacterMain>().AddHealth(20f);
		}
		catch
		{
			// The null GameObject above always throws, so each Start counts exactly one error
			// here.
			ErrorsManager.IncrementError();
		}
	}

	IEnumerator LoaderOBB()
	{
		string savedMainPath = null;
		bool continueFlag = true;

		Debug.Log("Start to load OBB");

		do
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath(); // check if OBB are present
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

			// Messages only when the path changes, so repeated polls of the same path stay quiet.
			if (savedMainPath != mainPath)
			{
				savedMainPath = mainPath;
				MSGR.Message("MainPath\n" + savedMainPath);
			}
		
			GooglePlayDownloader.FetchOBB();    	// Call the function to download the OBB files

			// The loop exits only after a non-null main path, always after at least one wait.
			yield return new WaitForSeconds(1.0f);  // Wait to avoid overloading the CPU, 1 tick/second is quite enough...

			// if the OBB were recovered from Android, the main path is present and we can leave the loop for loading the first scene.
			if (mainPath != null)					// If the path has been found, we can load the first scene
				continueFlag = false;
		} while (continueFlag);

		MSGR.Message("finished to load OBB");
		SceneManager.LoadSceneAsync("EntryPoint");                      //Let's go ! Loading first scene
	}
}
