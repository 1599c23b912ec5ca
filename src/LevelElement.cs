/*
 * Fills one level card in the level list from game data and the level's content entry, and
 * forwards a tap to the main menu presenter. Init sets the card state and stars. For enabled cards
 * it also builds the goals text from AchievementsGenerator data and the level's stored objectives.
 * The level number is the card's 1-based position among its siblings, so card order must follow
 * level order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelElement : MonoBehaviour
{
    [Serializable]
    public new class Container : AbstractComponentContainer
    {
        public Text title;
        public Text goalsText;
        public Text goalsCountText;
        public GameObject   downSection;
        public Image        levelImageComponent;
        public GameObject   downGreenPanel;
        public GameObject   disablePanel;
        public GameObject tutorArrow;

        public Image[]      CompleteStars;
        public Image[]      IncompleteStars;
    }
    public      Container                           container;

    private     GameData                            gameData;
    private     int                                 campaignIndex;
    private     bool                                cardEnabled;

    /// <summary>
    /// Init must be called before OnTap or FillAchievements, since it stores the game data and
    /// campaign index they use. The level name must be a key of gameData.levels, or the dictionary
    /// lookup throws.
    /// </summary>
    public void Init(GameData _gameData, int _campaignIndex, LevelsCardContent.Level _content, bool _enabled)
    {
        cardEnabled = _enabled;

        gameData = _gameData;
        campaignIndex = _campaignIndex;

        GetComponent<Button>().interactable = _enabled;

        container.title.text = Localization.value(_content.levelName, string.Empty);

        container.downSection.SetActive(_enabled);
        container.disablePanel.SetActive(_enabled == false);

        container.levelImageComponent.sprite = _content.levelImage;

        int difficultyLevelPassed = _gameData.levels[_content.levelName].difficultyLevelPassed;

        // Both star arrays need at least three images. Each star is reset to incomplete, then
        // marked complete when its index is below difficultyLevelPassed, so 2 passed gives two
        // complete stars and one incomplete star.
        for (int i = 0; i < 3; i++)
        {
            container.IncompleteStars[i].gameObject.SetActive(true);
            container.CompleteStars[i].gameObject.SetActive(false);
            if (difficultyLevelPassed > i)
            {
                container.IncompleteStars[i].gameObject.SetActive(false);
                container.CompleteStars[i].gameObject.SetActive(true);

            }

            // For the level generated from campaign 1, level 1, the second and third stars are
            // hidden entirely, leaving a single star.
            if (i > 0)
            {
                if (_content.levelName == Service.SceneLoader.GenerateLevelName(1, 1))
                {
                    container.IncompleteStars[i].gameObject.SetActive(false);
                    container.CompleteStars[i].gameObject.SetActive(false);
                }
            }
        }

        if (_enabled == true)
        {
            FillAchievements();
        }
    }

    public int GetMyIndex()
    {
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            { // своя запись
                return i + 1;
            }
        }
        return -1;
    }

    public void OnTap()
    {
        MainMenuView.instance.presenter.LevelSelected(campaignIndex, GetMyIndex());
    }

    void FillAchievements()
    {
        // The goals are cleared and a dash is shown first; if no data container exists, the card
        // keeps that state and the green panel is left as it was.
        container.goalsText.text = string.Empty;
        container.goalsCountText.text = "-";

        string levelName = Service.SceneLoader.GenerateLevelName(campaignIndex, GetMyIndex());

        AchievementsGenerator.AchievementGeneratorDataContainer dataContainer = 
            AchievementsGenerator.GetAchievementDataConatiner(levelName);

        int achievementsCount = dataContainer != null ? dataContainer.achievements.Count : 0;
        int achievementsComplete = 0;

        if (dataContainer != null)
        {
            foreach (GameData.PacketAchievementData achievement in dataContainer.achievements)
            {
                string localizedText = achievement.localizedText;
                bool isThisAchievmentComplete = gameData.levels[levelName].objectives[achievement.achievementType];
                if (isThisAchievmentComplete)
                {
                    achievementsComplete++;
                    container.goalsText.text += "<color='#37C100FF'>" + localizedText + "</color>";
                }
                else
                {
                    container.goalsText.text += "<color='white'>" + localizedText + "</color>";
                }

                // Adds a line break after every entry except the list's last element.
                if (achievement != dataContainer.achievements.FindLast(x => true))
                {
                    container.goalsText.text += "\n";
                }
            }

            container.goalsCountText.text = achievementsComplete.ToString() + "/" + achievementsCount.ToString();

            // Shown when every goal is complete, such as 3/3; an empty achievement list gives 0/0
            // and also shows it.
            if (achievementsCount <= achievementsComplete)
            {
                container.downGreenPanel.SetActive(true);
            }
            else
            {
                container.downGreenPanel.SetActive(false);
            }
        }
    }

    public void SetTutorHighlight(bool _state)
    {
        container.tutorArrow.SetActive(_state);
    }

    public void SetInteractable(bool _state)
    {
        GetComponent<Button>().interactable = _state;
    }
}
