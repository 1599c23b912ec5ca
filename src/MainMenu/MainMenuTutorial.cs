/*
 * Runs a one-time scripted main-menu tutorial as a coroutine. It first locks every button under
 * the level selection panel's scene root. It then shows localized dialogue messages and unlocks
 * one control at a time, waiting for the player to open the briefing, then the market and the
 * weapon list, and then buy a weapon. The serialized Container supplies every control it touches,
 * and the nested ButtonCacher does the locking. At the end it marks the tutorial complete in the
 * game data and saves it to file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MainMenu;
using UnityEngine.UI;
using Service;

namespace MainMenu
{

	public class MainMenuTutorial : MonoBehaviour
	{

        /// <summary>
        /// Set while the coroutine is running, so StartTutorial cannot launch a second copy.
        /// </summary>
        public bool running;
        /// <summary>
        /// External gate: the coroutine waits at its first step until this becomes true.
        /// </summary>
        public bool canToStartTutor;

        [SerializeField] public Container container;

		private ButtonCacher buttonCacher;

		public void StartTutorial ()
		{
			// If the container check fails, this logs an error and returns before any state
			// changes.
			if (!container.CheckMembers()) {
				Debug.LogError("Not set tutorial container Components");
				return;
			}

			if (!running) {
				running = true;
				StartCoroutine(RunTutorial ());
			}
		}

		private IEnumerator RunTutorial ()
		{
            yield return new WaitUntil(() => canToStartTutor);

			// Built after the start gate, so it snapshots every Button under the panel's root as
			// it is at that moment.
			buttonCacher = new ButtonCacher ();
			buttonCacher.Setup (container.levelSelectionPanelRoot.transform.root);

            Debug.Log ("Start mainMenu tutor");

			container.levelSelectionPanelRoot.AllCardsSetIncactive ();
			buttonCacher.SetAllOff ();

			// This first delay uses real time and ignores Time.timeScale; the later WaitForSeconds
			// delays are scaled.
			yield return new WaitForSecondsRealtime (1f);
            OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor1"), true);

			yield return new WaitForSeconds (0.5f);
			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor2"), true);

            //ждем
            yield return new WaitForSeconds (0.5f);
			// The briefing's start button stays locked until the last step, where it is
			// re-enabled.
			container.toGameButtonFromBriefing.interactable = false;
			container.levelSelectionPanelRoot.HighLightSndCardTutorial(true);
			
			yield return new WaitForSeconds (0.5f);

			// Continues once the briefing's start button is active in the hierarchy.
			yield return new WaitUntil (() => container.toGameButtonFromBriefing.gameObject.activeInHierarchy);

			// Each SetAllOff also relocks any control that was unlocked for the previous step.
			buttonCacher.SetAllOff ();
			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor3"), true);

			yield return new WaitForSeconds (0.5f);
			container.marketButton.interactable = true;
			container.marketArrow.SetActive (true);

			//ждем

			yield return new WaitUntil (() => container.marketPanel.activeInHierarchy);
			buttonCacher.SetAllOff ();
			container.marketArrow.SetActive (false);

			// Only the secondary weapon category is left clickable.
			container.mainWeapCategory.interactable = false;
			container.secondWeapCategory.interactable = true;
			container.specialWeapCategory.interactable = false;

			container.secondCategoryArrow.SetActive (true);

			yield return new WaitUntil (() => container.weaponScroller.activeInHierarchy);
			container.secondCategoryArrow.SetActive (false);

			buttonCacher.SetAllOff ();
			//объяснение

			yield return new WaitForSeconds (0.5f);
			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor4"), true);

			yield return new WaitForSeconds (0.5f);
			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor5"), true);

			yield return new WaitForSeconds (0.5f);

			container.TES9.interactable = true;
			container.UZI.interactable = true;
			container.yesButton.interactable = true;
			container.noButton.interactable = true;

            //ждем
            GameData gameData = MainMenuView.instance.presenter.getGameData();
			// Continues when either the TES9 or the UZI weapon is marked as bought in the game
			// data.
			yield return new WaitUntil (() => gameData.weapons ["tes9"].isBought || gameData.weapons ["uzi"].isBought);
			buttonCacher.SetAllOff ();

			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor6"), true);

			yield return new WaitForSeconds (0.5f);
			container.backButton.interactable = true;
			OnScreenMessager.DialogueMessage(Localization.value("mainmenu_tutor7"), true);

			yield return new WaitForSeconds (0.5f);
			container.backButtonArrow.SetActive (true);
			//ждем
			yield return new WaitUntil (() => container.toGameButtonFromBriefing.gameObject.activeInHierarchy);

			// Back in the briefing, the arrow moves to the mission start button, which is then
			// unlocked.
			buttonCacher.SetAllOff ();
			container.backButtonArrow.SetActive (false);
			container.beginMissionArrow.SetActive (true);
			container.toGameButtonFromBriefing.interactable = true;


			TakeBoughtweapon ();
        
			running = false;

			// The game data is fetched from the presenter again before the completion flag is set
			// and saved.
			gameData = MainMenuView.instance.presenter.getGameData ();
			gameData.mainMenuTutorialComplete = true;

			new GameDataFileWork ().SaveGameData (gameData);
		}

		private void TakeBoughtweapon()
		{
			var briefing = MainMenuView.instance.briefingView;

			briefing.SetSecondaryAllowedNonGuninSlot ();
		}


		/// <summary>
		/// Serialized so these references show in the Inspector; its CheckMembers result gates
		/// StartTutorial.
		/// </summary>
		[System.Serializable]
		public class Container : AbstractComponentContainer
		{
			public LevelSelectionPanelRoot levelSelectionPanelRoot;
			public GameObject marketArrow;
			public Button toGameButtonFromBriefing;
			public Button mainWeapCategory;
			public Button secondWeapCategory;
			public Button specialWeapCategory;
			public Button marketButton;
			public Button TES9;
			public Button UZI;
			public Button backButton;
			public GameObject weaponScroller;
			public GameObject backButtonArrow;
			public GameObject beginMissionArrow;
			public GameObject marketPanel;
			public Button yesButton;
			public Button noButton;
			public GameObject secondCategoryArrow;
		}

		/// <summary>
		/// Keeps the interactable state each Button had at Setup; SetAllOff locks them all, and
		/// RestoreStates writes the saved states back.
		/// </summary>
		private class ButtonCacher
		{
			private Dictionary<Button, bool> buttonStates;

			public void Setup (Transform _root)
			{
				buttonStates = new Dictionary<Button, bool> ();

				// Passing true includes buttons on inactive objects, so screens that are not yet
				// open get locked too.
				var buttons = _root.GetComponentsInChildren<Button> (true);

				foreach (var item in buttons)
                {
					buttonStates.Add (item, item.interactable);         
				}
			}

			public void SetAllOff ()
			{
				foreach (var item in buttonStates)
                {
					// Destroyed buttons compare equal to null in Unity and are skipped.
					if (item.Key != null) {
						item.Key.interactable = false;

					}
				}
			}

			public void RestoreStates ()
			{
				foreach (var item in buttonStates)
                {
					if (item.Key != null) {
						item.Key.interactable = item.Value;
					}
				}
			}
		}
	}
}
