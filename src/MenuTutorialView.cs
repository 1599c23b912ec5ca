/*
 * Drives a step-by-step menu tutorial by switching blockers, hint panels, arrows and button states
 * on objects assigned in the inspector. The public stage methods zoneCaptured, newZoneSelect,
 * playZone, prepareBriefing, ammoPickup, gangPickup and finalPlay follow the order of
 * TutorialState. Each stage hides the previous stage's hints and opens only the controls the next
 * step uses. tutorialClickedAmmo and tutorialClickedGang advance a numeric step counter that
 * mirrors TutorialState. Several stages attach UIBringToFront to the object they highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuTutorialView : MonoBehaviour {
    /// <summary>
    /// While this is false, tutorialClickedAmmo and tutorialClickedGang do nothing.
    /// </summary>
    [SerializeField]
    public bool isTutorial = false;
    [SerializeField]
    public GameObject topBarBackButton;
    [SerializeField]
    public LevelObject level2;
    [SerializeField]
    public LevelObject level1;
    public GameObject playBlock;
    public GameObject topBarBlock;
    public GameObject lockSprite;

    public GameObject levelSelectionTutorialPanel;
    public GameObject briefingTutorialPanel;
    public GameObject levelArrorSprite;
    public GameObject levelPlayArrowSprite;

    public GameObject levelsParent;
    public GameObject rightPanelParent;

    public GameObject ammoArrow;
    public GameObject tutorialAmmoBlock;
    public Button pistolButtonPrev;
    public Button pistolButtonNext;
    public Button pistolGetMore;
    public GameObject pistolParent;
    /// <summary>
    /// Set by the first accepted ammo click, so repeat clicks cannot advance the tutorial again.
    /// </summary>
    bool ammoClicked = false;


    public GameObject gangArrow;
    public GameObject gangParent;
    public Button gangButtonPrev;
    public Button gangButtonNext;
    public Button gangMore;
    /// <summary>
    /// The gang click keeps its own one-shot flag, separate from the ammo flag.
    /// </summary>
    bool gangClicked = false;

    public TutorialState tutorialState;

    public GameObject playArrow;
    public GameObject gangSelectedArrow;
    public GameObject secondaryWeaponSelectArrow;
    public GameObject playButton;

    public enum TutorialState {
        ZoneCaptured,
        NewZoneSelect,
        PlayZone,
        PrepareBriefing,
        AmmoPickup,
        GangPickup,
        FinalPlay
    };
    /// <summary>
    /// This is the index of the last TutorialState value: seven values give 6, so the counter can
    /// reach FinalPlay but never step past it.
    /// </summary>
    int numberOfTutorialTypes = System.Enum.GetValues(typeof(TutorialState)).Length-1;
    /// <summary>
    /// Holds the current step as an enum index, starting at ZoneCaptured (0), and is cast back to
    /// TutorialState after each advance.
    /// </summary>
    int TutorialTypeNumber = 0;
    public GameObject tutorialCaptured;
    public GameObject tutorialZoneSelect;
    public GameObject tutorialBriefing;
    public GameObject tutorialAmmo;
    public GameObject tutorialGang;
    public GameObject tutorialPlay;

    public GameObject levelSelectBlocker;
    public GameObject levelCapturedBlocker;
    GameData data;
    void stateChanged() {
    }

    /// <summary>
    /// True moves focus to the gang arrow by hiding the play arrow and making the play button
    /// non-interactable; false restores both and hides the gang arrow.
    /// </summary>
    public void activateGangArrow(bool value) {
        if (value) {
            playButton.GetComponent<MaterialUI.MaterialButton>().interactable = false;
            gangSelectedArrow.SetActive(value);
            playArrow.SetActive(!value);
        } else {
            playArrow.SetActive(!value);
            playButton.GetComponent<MaterialUI.MaterialButton>().interactable = true;
            gangSelectedArrow.SetActive(value);
        }
    }

    /// <summary>
    /// True hides the play and gang arrows and locks the play button. False only hides the
    /// secondary-weapon arrow and leaves the play button's interactable state as it is.
    /// </summary>
    public void activateSecondaryWeaponArrow(bool value) {
        if (value) {
            playButton.GetComponent<MaterialUI.MaterialButton>().interactable = false;
            playArrow.SetActive(false);
            gangSelectedArrow.SetActive(false);            
            secondaryWeaponSelectArrow.SetActive(value);
        } else {            
            secondaryWeaponSelectArrow.SetActive(value);
        }
    }

    public void Start() {
        
    }

    public void tutorialStart(GameData data) {

    }

    public void tutorialClicked() {

    }

    public void tutorialClickedAmmo() {

        // Advances only when a step remains, this is the first ammo click and tutorial mode is on;
        // for example, from index 3 (PrepareBriefing) it moves to 4 (AmmoPickup).
        if( TutorialTypeNumber < numberOfTutorialTypes && !ammoClicked && isTutorial) {
            ammoClicked = true;
            TutorialTypeNumber++;
            tutorialState = (TutorialState)TutorialTypeNumber;
            stateChanged();
        }        
    }

    public void tutorialClickedGang() {

        // Uses the same guard as the ammo click but with its own flag; for example, from 4
        // (AmmoPickup) it moves to 5 (GangPickup).
        if ( TutorialTypeNumber < numberOfTutorialTypes && !gangClicked && isTutorial) {
            gangClicked = true;
            TutorialTypeNumber++;
            tutorialState = (TutorialState)TutorialTypeNumber;
            stateChanged();            
        }
    }

    public void hideRedArrows() {
        levelPlayArrowSprite.SetActive(false);
        levelArrorSprite.SetActive(false);        
    }

    public void showPlayArrow() {
        levelPlayArrowSprite.SetActive(true);
    }

    /// <summary>
    /// First stage: blocks the map and the top bar, shows the captured hint, and locks level2 with
    /// its raycasts turned off.
    /// </summary>
    public void zoneCaptured() {

        levelCapturedBlocker.SetActive(true);
        tutorialCaptured.SetActive(true);
        topBarBlock.SetActive(true);
        level2.GetComponent<Image>().raycastTarget = false;
        levelSelectionTutorialPanel.gameObject.SetActive(true);
        lockSprite.SetActive(true);
        level2.setDisabled();
    }

    /// <summary>
    /// Swaps the captured blocker for the selection blocker, unlocks level2, starts the lock
    /// animation, and turns off level1 together with the tutorial panel's raycasts and Button.
    /// </summary>
    public void newZoneSelect() {

        levelCapturedBlocker.SetActive(false);
        levelSelectBlocker.SetActive(true);
        tutorialCaptured.SetActive(false);
        tutorialZoneSelect.SetActive(true);
        level2.setEnabled();           
        lockSprite.GetComponent<Animator>().enabled = true;
        level1.isEnabled = false;
        levelSelectionTutorialPanel.GetComponent<Image>().raycastTarget = false;
        levelSelectionTutorialPanel.GetComponent<Button>().enabled = false;
        // AddComponent attaches a new component on every call, so running a stage again adds
        // another UIBringToFront to the same object.
        level2.gameObject.AddComponent<UIBringToFront>();
        levelArrorSprite.SetActive(true);
    }

    public void playZone() {

        levelSelectBlocker.SetActive(false);
        tutorialZoneSelect.SetActive(false);
        lockSprite.SetActive(false);
        // Level2 stops taking raycasts again, while playBlock and the play arrow point the player
        // to the play control.
        level2.GetComponent<Image>().raycastTarget = false;
        playBlock.SetActive(true);        
        levelArrorSprite.SetActive(false);
        levelPlayArrowSprite.SetActive(true);
    }

    public void prepareBriefing() {
        tutorialBriefing.SetActive(true);
        tutorialBriefing.AddComponent<UIBringToFront>();
        briefingTutorialPanel.SetActive(true);
        // Removes the top-bar blocker that zoneCaptured switched on.
        topBarBlock.SetActive(false);
    }  

    /// <summary>
    /// Moves from the briefing step to the ammo step: the ammo hint and arrow appear, the briefing
    /// panel is disabled, and the pistol's previous, next and get-more buttons are switched off.
    /// </summary>
    public void ammoPickup() {
        tutorialBriefing.SetActive(false);
        tutorialAmmo.SetActive(true);
        tutorialAmmo.AddComponent<UIBringToFront>();
        ammoArrow.SetActive(true);
        briefingTutorialPanel.SetActive(false);
        briefingTutorialPanel.GetComponent<Button>().enabled = false;
        tutorialAmmoBlock.SetActive(true);
        pistolButtonPrev.GetComponent<Button>().enabled = false;
        pistolButtonNext.GetComponent<Button>().enabled = false;
        pistolGetMore.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Re-enables the pistol buttons that ammoPickup disabled and locks the gang browsing buttons
    /// while the gang hint is shown.
    /// </summary>
    public void gangPickup() {              

        tutorialAmmo.SetActive(false);
        tutorialGang.SetActive(true);
        tutorialGang.AddComponent<UIBringToFront>();
        ammoArrow.SetActive(false);
        gangArrow.SetActive(true);

        pistolGetMore.GetComponent<Button>().enabled = true;
        pistolButtonPrev.GetComponent<Button>().enabled = true;
        pistolButtonNext.GetComponent<Button>().enabled = true;

        gangButtonNext.enabled = false;
        gangButtonPrev.enabled = false;
        gangMore.enabled = false;
        gangParent.AddComponent<UIBringToFront>();
    }

    /// <summary>
    /// Last stage: gang next and previous work again, gangMore stays disabled, and the play button
    /// is brought forward.
    /// </summary>
    public void finalPlay() {
        tutorialGang.SetActive(false);
        tutorialPlay.SetActive(true);
        tutorialPlay.AddComponent<UIBringToFront>();        
        gangArrow.SetActive(false);

        gangButtonNext.enabled = true;
        gangButtonPrev.enabled = true;
        gangMore.enabled = false;
        playButton.AddComponent<UIBringToFront>();   
    }

    // Update is called once per frame
    void Update () {
        
	}
}
