/*
 * Shows one campaign card in a selection list. On enable it finds its text and panel references,
 * decides whether the campaign can be played, and toggles the lock and versus objects to match. It
 * then writes the completion percentages. The campaign number is the card's 1-based position among
 * its parent's children, so card order must follow campaign numbering. Level lists and playability
 * come from the game data held by the main menu presenter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CampaignElement : MonoBehaviour
{
    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        [Tooltip("Init onEnable in code. But can to be set manualy")]
        public Text ourPercentTextComp;
        [Tooltip("Init onEnable in code. But can to be set manualy")]
        public Text oppositePercentTextComp;
        [Tooltip("Init onEnable in code. But can to be set manualy")]
        public GameObject                           vsObj;
        [Tooltip("Init onEnable in code. But can to be set manualy")]
        public GameObject                           lockObj;
    }
    public Container container;

    /// <summary>
    /// Returns this card's 1-based sibling position, so the third child gives 3; -1 is returned
    /// only when no child matches.
    /// </summary>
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

    public bool campaignAvailable { get; protected set; }

    private void OnEnable()
    {
        // InitContainer must run first because the SetActive calls and text writes below use the
        // container fields; availability must be computed before ShowCampaignProgress, which reads
        // it.
        InitContainer();

        campaignAvailable = CalcCampaignAvailable();

        container.lockObj.SetActive(campaignAvailable == false);
        container.vsObj.SetActive  (campaignAvailable == true);

        ShowCampaignProgress();
    }

    private void InitContainer()
    {
        // Only fields left empty in the inspector are looked up by child name; Unity's object
        // truth test also treats destroyed references as empty.
        if (!container.ourPercentTextComp)
        {
            container.ourPercentTextComp = transform.SearchHierarchyForChild("OurPercent", false).GetComponent<Text>();
        }
        if (!container.oppositePercentTextComp)
        {
            container.oppositePercentTextComp = transform.SearchHierarchyForChild("OppositePercent", false).GetComponent<Text>();
        }
        if (!container.vsObj)
        {
            container.vsObj = transform.SearchHierarchyForChild("vs", false).gameObject;
        }
        if (!container.lockObj)
        {
            container.lockObj = transform.SearchHierarchyForChild("LockPanel", false).gameObject;
        }
    }

    private void ShowCampaignProgress()
    {
        if (campaignAvailable == true)
        {
            int campaignLevelsCount = MainMenuView.instance.presenter.getGameData().GetAllCampaignLevels(GetMyIndex()).Count;
            // Falling back to 100 keeps an empty campaign from dividing by zero: 0 completed of
            // 100 then shows 0% and 100%.
            if (campaignLevelsCount < 1)
            {
                campaignLevelsCount = 100;
            }
            // This counts completed levels and the value above counts all campaign levels; e.g. 3 of
            // 12 gives 0.25, shown as 25% and 75%.
            int completedLevelsCount = MainMenuView.instance.presenter.getGameData().GetCompletedLevels(GetMyIndex()).Count;

            float percent = (1.0f * completedLevelsCount) / campaignLevelsCount;
            // Rounded to a whole percent, so 1 of 3 gives 33% and the other label 67%, and the
            // pair always sums to 100.
            int boundPercent = Mathf.RoundToInt(percent * 100);

            container.ourPercentTextComp.text = boundPercent.ToString() + "%";
            container.oppositePercentTextComp.text = (100 - boundPercent).ToString() + "%";
        }
        else
        {
            container.ourPercentTextComp.text = "0%";
            container.oppositePercentTextComp.text = "100%";
        }
    }

    /// <summary>
    /// A campaign is locked unless some stored level name maps to this card's campaign index; the
    /// first such match hands the final answer to CanCampaignBePlayed.
    /// </summary>
    private bool CalcCampaignAvailable()
    {
        GameData gameData = MainMenuView.instance.presenter.getGameData();

        Dictionary<string, GameData.Level> storedLevels = gameData.levels;

        foreach (string levelName in storedLevels.Keys)
        {
            int campaigIndex = 0, levelIndex = 0;
            Service.SceneLoader.LevelNameToIndexes(levelName, out campaigIndex, out levelIndex);
            if (campaigIndex == GetMyIndex())
            {
                return gameData.CanCampaignBePlayed(GetMyIndex());
            }
        }
        return false;
    }

}
