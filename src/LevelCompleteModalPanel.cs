/*
 * Runs the level-complete screen: it freezes time, works out the level reward, and animates each
 * objective and the coin total counting up before enabling the replay, continue and double
 * buttons. FillAchievements first copies the level's saved objective flags into
 * cachedGameDataObjectives, so later checks can tell objectives done on earlier runs from ones
 * done now. SetLevelScore stores the score, unlocks the next level, marks objectives done and
 * saves; it runs once during the tally and again on Continue. Waits use real time because Start
 * sets timeScale to 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System.Linq;
using AppodealAds.Unity.Api;

public class LevelCompleteModalPanel : MonoBehaviour, IPointerClickHandler
{
    public Text[] Achieve;
    public Text[] AchieveProgressText;
    public Text[] AchieveAmount;
    public Image[] AchieveIcons;
    public Text moneyTotal;
    public Button doubleButton, replayButton, continueButton;
    public GameObject bonusPanel, authorityPanel;
    public Text authorityText;

    /// <summary>
    /// Snapshot of the level's objective flags taken before this run's results are saved; true
    /// means the objective was done on an earlier run. Reading it by indexer throws on a missing
    /// key, so every displayed or completed achievement must be one of the level's objectives.
    /// </summary>
    public Dictionary<MainInGameLogic.WhatToDoAchievement, bool> cachedGameDataObjectives = new Dictionary<MainInGameLogic.WhatToDoAchievement, bool>();
    /// <summary>
    /// Full reward for this run: the level bonus, the bonuses of newly completed objectives and the
    /// money picked up in the level. DoubleButton doubles it before Continue applies it.
    /// </summary>
    int receivedMoneyFromLevel;
    public static int newSoftMoneyCount;
    private bool isDoublePressedOnce = false;
    /// <summary>
    /// Every wait in FillAchievements is divided by this: 1 at the start and 10 after a click, so a
    /// 0.1 s step becomes 0.01 s.
    /// </summary>
    float fillSpeed;

    void Start()
    {
        OnScreenMessager.CloseStaticMessage();
        Time.timeScale = 0;
        FadeIn();
        // Stretches the panel to fill its parent with zero offsets and unit scale, whatever layout
        // it was spawned with.
        RectTransform trPanelRoot = gameObject.GetComponent<RectTransform>();
        trPanelRoot.anchoredPosition = new Vector2(0f, 0f);
        trPanelRoot.offsetMin = new Vector2(0f, 0f);
        trPanelRoot.offsetMax = new Vector2(0f, 0f);
        trPanelRoot.localScale = Vector3.one;

        string levelName = Extensions.GetLevelName();
        // Read before the tally, because SetLevelScore marks the level completed; true here means
        // the level was won on an earlier run.
        bool isPass = CheckIfLevelComplete(levelName);
        if (isPass)
        {
            ApplicationMetrica.LoggedEvent("Перепрошёл уровень после победы | " + levelName);
        }
        string tutorialLevelName = Service.SceneLoader.GenerateLevelName(1, 1);

        StartCoroutine(FillAchievements());
        // The first level of the first map offers no replay.
        if (levelName == tutorialLevelName)
        {
            replayButton.gameObject.SetActive(false);
        }
        new Service.InGameControls().TurnGameControlls(false);
    }

    public void FadeOut()
    {
        Extensions.SearchHierarchyForChild(transform, "RootPanel", false).GetComponent<Animator>().Play("ZoominPanelOut");
        // Destroys the panel half a second of real time after the close animation starts; real
        // time is used because timeScale is 0 here.
        MainProcessLogic.instance.ExecuteThread(Extensions.WaitTime(this, 0.5f, DestroyMe, TimeType.RealTime));
    }

    public void Continue()
    {
        // Swaps the in-level money already in softMoneyAmount for the full reward. Example: a
        // level bonus of 100, one new objective worth 50 and 30 picked up give 180, so the balance
        // moves by -30 and then +180, a net +150.
        MainInGameLogic.GetInstance().cachedGameData.softMoneyAmount -= MainInGameLogic.GetInstance().cachedGameData.softMoneyAmountReceivedInlevel;
        MainInGameLogic.GetInstance().cachedGameData.softMoneyAmount += receivedMoneyFromLevel;
        // Runs SetLevelScore again with the possibly doubled reward; the stored score keeps the
        // larger of the old and new values.
        SetLevelScore(receivedMoneyFromLevel);
        FadeOut();
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }

    public void FadeIn()
    {
        Extensions.SearchHierarchyForChild(transform, "RootPanel", false).GetComponent<Animator>().Play("ZoominPanelIn");
    }

    void Update()
    {

    }

    public void OnPointerClick(PointerEventData _data)
    {
        // A click anywhere on the panel makes the remaining tally waits ten times shorter.
        fillSpeed = 10f;
    }

    /// <summary>
    /// Animates the reward tally and grants XP. Slots 0 to Achieve.Length - 2 show objectives and
    /// the last slot shows coins. An objective not done before pays its bonus, counted up in ten
    /// steps, only if it is completed now; otherwise it is dimmed. Objectives done before are shown
    /// dimmed with no amount. The buttons are disabled during the count and are re-enabled
    /// afterwards only outside the tutorial.
    /// </summary>
    private IEnumerator FillAchievements()
    {
        fillSpeed = 1f;
        AchievementSprite AS = new AchievementSprite();

        // The snapshot must exist before CalcAllReceived reads it and before SetLevelScore
        // overwrites the saved flags.
        CacheObjectives();
        MainInGameLogic.GetInstance().AddXP(GameLogicSettings.XP_FOR__FINISH_LEVEL);
        receivedMoneyFromLevel = CalcAllReceived();
        
        SetLevelScore(receivedMoneyFromLevel);

        doubleButton.interactable = false;
        continueButton.interactable = false;
        replayButton.interactable = false;

        // Hides and zeroes the objective slots; the last index is skipped because it is the coin
        // slot.
        for (int i = 0; i < Achieve.Length - 1; i++)
        {
            Achieve[i].enabled = false;
            AchieveAmount[i].enabled = false;
            AchieveProgressText[i].enabled = false;
            AchieveAmount[i].text = "0";
        }

        yield return new WaitForSecondsRealtime(0.2f / fillSpeed);

        GameData gameData = MainProcessLogic.instance.postBox.gameData;
        IngameMoneyWeaponsData cachedGameData = MainInGameLogic.GetInstance().cachedGameData;
        int score = 0;
        int partial_score = 0;
        int displayScore = 0;
        int displayTotalScore = 0;

        List<MainInGameLogic.WhatToDoAchievement> completedAchievements = new List<MainInGameLogic.WhatToDoAchievement>();
        List<MainInGameLogic.WhatToDoAchievement> displayAchievements = new List<MainInGameLogic.WhatToDoAchievement>();

        score = 0;
        int total = gameData.bonusLevelComplete;
        moneyTotal.text = total.ToString();

        completedAchievements.AddRange(MainInGameLogic.GetInstance().mainAchievements.CheckAchievements());//Достижения, которые только выполнил игрок
        displayAchievements.AddRange(MainInGameLogic.GetInstance().mainAchievements.GetTargetAchievements());//Все достижения

        yield return new WaitForSecondsRealtime(0.6f / fillSpeed);

        // Stops at whichever runs out first, the objective slots or the target achievements, so
        // surplus achievements are not shown.
        for (int i = 0; i < Achieve.Length - 1 && i < displayAchievements.Count; i++)
        {
            MainInGameLogic.WhatToDoAchievement item = displayAchievements[i];

            AchieveIcons[i].sprite = AS.GetSprite(item);
            AchieveIcons[i].color = Color.white;
            AchieveIcons[i].enabled = true;

            bool objetiveWasCompletedBefore;

            if (cachedGameDataObjectives[item])
            {
                objetiveWasCompletedBefore = true;
            }
            else
            {
                objetiveWasCompletedBefore = false;
            }

            // This branch is for objectives still open before this run: a met one is shown at full
            // alpha and pays, and an unmet one is dimmed to half alpha.
            if (objetiveWasCompletedBefore == false)
            {
                bool objetiveCompleted;

                if (completedAchievements.Contains(item))
                {
                    objetiveCompleted = true;
                }
                else
                {
                    objetiveCompleted = false;
                }

                if (objetiveCompleted == false)
                {
                    Color colorT = Achieve[i].color;
                    Image iconT = AchieveIcons[i];
                    Color newColorT = new Color(colorT.r, colorT.g, colorT.b, 0.5f);
                    Achieve[i].color = newColorT;
                    iconT.color = newColorT;
                }
                DisplayProgressAchievement(item, objetiveCompleted, false, AchieveProgressText[i]);
                Achieve[i].enabled = true;
                AchieveAmount[i].enabled = true;
                AchieveProgressText[i].enabled = true;
                Achieve[i].text = gameData.GetAchievement(item).localizedText;

                // Only objectives completed for the first time pay, as in CalcAllReceived.
                partial_score = objetiveCompleted ? gameData.GetAchievement(item).bonus : 0;

                if (partial_score > 0)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        // Counts the bonus up in ten integer steps. With 25 the amounts are 2, 5,
                        // 7, 10, 12, 15, 17, 20, 22 and 25, and the last step equals the bonus.
                        displayScore = (partial_score * j) / 10;
                        AchieveAmount[i].text = displayScore.ToString();
                        score = displayScore + displayTotalScore;
                        int total1 = gameData.bonusLevelComplete + displayTotalScore + displayScore;

                        moneyTotal.text = total1.ToString();
                        yield return new WaitForSecondsRealtime(0.1f / fillSpeed);

                    }

                    displayTotalScore += partial_score;
                    total += partial_score;
                }

                if (objetiveCompleted)
                {
                    // A met objective waits 0.3 s and grants its XP; an unmet one waits 1.3 s.
                    yield return new WaitForSecondsRealtime(0.3f / fillSpeed);

                    MainInGameLogic.GetInstance().AddXP(MainProcessLogic.instance.postBox.gameData.targetAchievementsXP[item]);
                }
                else
                {
                    yield return new WaitForSecondsRealtime(1.3f / fillSpeed);
                }
            }

            if (objetiveWasCompletedBefore)
            {
                Achieve[i].enabled = true;
                AchieveAmount[i].enabled = true;
                AchieveProgressText[i].enabled = true;
                Achieve[i].text = gameData.GetAchievement(item).localizedText;
                Color colorT = Achieve[i].color;
                Image iconT = AchieveIcons[i];
                Color newColorT = new Color(colorT.r, colorT.g, colorT.b, 0.5f);
                // For objectives done before, the amount is half-transparent and empty, the text
                // and icon keep their RGB at full alpha, and progress shows as complete.
                AchieveAmount[i].color = newColorT;
                newColorT.a = 1;
                Achieve[i].color = newColorT;
                iconT.color = newColorT;
                AchieveAmount[i].text = "";
                DisplayProgressAchievement(item, true, true, AchieveProgressText[i]);
            }

        }

        //Additional money for level
        int coinsSlot = Achieve.Length - 1;
        Achieve[coinsSlot].enabled = true;
        AchieveAmount[coinsSlot].enabled = true;
        AchieveIcons[coinsSlot].enabled = true;

        int amountToAdd = MainInGameLogic.GetInstance().cachedGameData.softMoneyAmountReceivedInlevel;
        int displaySoftMoneyAmount = 0;
        // Counts the picked-up coins in ten steps, as with the objective bonuses; the shown total
        // adds them to the level bonus and the counted objective bonuses.
        for (int i = 1; i <= 10; i++)
        {
            displaySoftMoneyAmount = (amountToAdd * i) / 10;
            AchieveAmount[coinsSlot].text = displaySoftMoneyAmount.ToString();
            int total1 = displayTotalScore + displaySoftMoneyAmount + gameData.bonusLevelComplete;
            moneyTotal.text = total1.ToString();
            yield return new WaitForSecondsRealtime(0.1f / fillSpeed);
        }

        score += amountToAdd;
        displayTotalScore += amountToAdd;
        total = gameData.bonusLevelComplete + displayTotalScore;
        moneyTotal.text = total.ToString();

        // During the tutorial the buttons stay disabled here; the tutorial component, if present,
        // is started at the end.
        if (MainProcessLogic.instance.tutorialRun == false)
        {
            doubleButton.interactable = true;
            continueButton.interactable = true;
            replayButton.interactable = true;
        }
        


        yield return new WaitForSecondsRealtime(0.7f / fillSpeed);

        // The bonus panel appears only on the run that closes the last open objectives.
        if (IsAllAchievementsTakenFirstTime(completedAchievements))
        {
            ApplicationMetrica.LoggedEvent("Выполнил все задания на уровне " + SceneManager.GetActiveScene().name);
            bonusPanel.SetActive(true);
            MainProcessLogic.instance.postBox.gameData.changeHardMoneyValue(-1);
            cachedGameData.hardMoneyAmount += 1;            
        }


        // Display authority added

        yield return new WaitForSecondsRealtime(0.7f / fillSpeed);
        authorityPanel.SetActive(true);
        authorityText.text = "+" + MainInGameLogic.GetInstance().cachedGameData.XPFromLevel.ToString();
        if (MainProcessLogic.instance.tutorialRun)
        {
            LevelCompletePanelTutorial tutorial = GetComponent<LevelCompletePanelTutorial>();
            if (tutorial)
            {
                StartCoroutine(tutorial.Tutorial(this));
            }
        }
    }

    /// <summary>
    /// Writes one objective's progress text and dims it to half alpha if it was done before or is
    /// not done now. Counting objectives show current/target, with current capped at target, or
    /// target/target once complete, so 7 of 10 kills reads 7/10. Health objectives show the
    /// player's remaining health as a percentage, so 45 of 150 reads 30%. The timed objective shows
    /// minutes and seconds since level start, so 125 s reads 2m:5s. Other objectives read 100% when
    /// done and a dash otherwise.
    /// </summary>
    private void DisplayProgressAchievement(MainInGameLogic.WhatToDoAchievement _achievement, bool _completed, bool _completedbefore, Text txtComponent)
    {
        float target = MainInGameLogic.GetInstance().mainAchievements.GetTargetAchievementValue(_achievement);
        float current = MainInGameLogic.GetInstance().mainAchievements.GetcurrentAchievementValue(_achievement);

        string strProgress = string.Empty;

        txtComponent.text = strProgress;

        if (_completedbefore)
        {
            Color old = txtComponent.color;
            txtComponent.color = new Color(old.r, old.g, old.b, 0.5f);
        }
        else
        {
            if (!_completed)
            {
                Color old = txtComponent.color;
                txtComponent.color = new Color(old.r, old.g, old.b, 0.5f);
            }
        }

        current = Mathf.Min(current, target);

        switch (_achievement)
        {
            case MainInGameLogic.WhatToDoAchievement.DoKills:
                if (_completed || _completedbefore)
                {
                    strProgress = string.Format("{0}/{1}", target, target);
                }
                else
                {
                    strProgress = string.Format("{0}/{1}", current, target);
                }
                break;
            case MainInGameLogic.WhatToDoAchievement.CompleteLevel:
                if (_completed || _completedbefore)
                {
                    strProgress = "100%";
                }
                else
                {
                    strProgress = "-";
                }
                break;
            case MainInGameLogic.WhatToDoAchievement.CompleteLevelLessThan20Left:
            case MainInGameLogic.WhatToDoAchievement.CompleteLevelMoreThan80Left:
                strProgress = string.Format("{0}%", Mathf.RoundToInt(100f * MainController.instance.GetPlayer().
                    GetComponent<CharacterMain>().characterHealth /
                    MainController.instance.GetPlayer().
                    GetComponent<CharacterMain>().maxCharacterHealth));
                break;
            case MainInGameLogic.WhatToDoAchievement.CompleteLevelLessThanTime:
                float time = Time.time - MainInGameLogic.GetInstance().startLevelTime;
                strProgress = string.Format("{0}m:{1}s", Mathf.FloorToInt(time / 60), Mathf.FloorToInt(time % 60));
                break;
            case MainInGameLogic.WhatToDoAchievement.DoHeadshots:
            case MainInGameLogic.WhatToDoAchievement.ExplodeEnemy:
            case MainInGameLogic.WhatToDoAchievement.ExplodeCars:
            case MainInGameLogic.WhatToDoAchievement.KillFromHide:
            case MainInGameLogic.WhatToDoAchievement.KillWithMG:
            case MainInGameLogic.WhatToDoAchievement.KillWithGun:
            case MainInGameLogic.WhatToDoAchievement.KillWithRLAtOneTime:
            case MainInGameLogic.WhatToDoAchievement.KillWithGrenadeAtOneTime:
            case MainInGameLogic.WhatToDoAchievement.KillWithCarAtOneTime:
                if (_completed || _completedbefore)
                {
                    strProgress = string.Format("{0}/{1}", target, target);
                }
                else
                {
                    strProgress = string.Format("{0}/{1}", current, target);
                }
                break;
            case MainInGameLogic.WhatToDoAchievement.KillBoss:
                if (_completed || _completedbefore)
                {
                    strProgress = "100%";
                }
                else
                {
                    strProgress = "-";
                }
                break;
            default:
                if (_completed || _completedbefore)
                {
                    strProgress = "100%";
                }
                else
                {
                    strProgress = "-";
                }
                break;
        }
        txtComponent.text = strProgress;
    }

    /// <summary>
    /// Sums the full reward: the level bonus, the bonus of each achievement completed now that was
    /// not done before, and the money picked up. CacheObjectives must have run first. Example: a
    /// bonus of 100, new objectives worth 50 and 20, an old one worth 40 and 30 picked up give 200.
    /// </summary>
    private int CalcAllReceived()
    {
        GameData gameData = MainProcessLogic.instance.postBox.gameData;
        IngameMoneyWeaponsData cachedGameData = MainInGameLogic.GetInstance().cachedGameData;
        int allReceived = gameData.bonusLevelComplete;

        var completedAchievements = MainInGameLogic.GetInstance().mainAchievements.CheckAchievements();
        foreach (MainInGameLogic.WhatToDoAchievement item in completedAchievements)
        {
            if (!cachedGameDataObjectives[item]) allReceived += gameData.GetAchievement(item).bonus;
        }
        allReceived += cachedGameData.softMoneyAmountReceivedInlevel;
        return allReceived;
    }

    public void ReplayButton()
    {
        MainProcessLogic.GetMainInGameCanvas().GetComponent<InGameMenuElementsLogic>().OnReplayPressed(new Action(FadeOut));
    }
    public void ContinueButton()
    {        
        ApplicationMetrica.LoggedEvent("AD Уровень закончен " + Extensions.GetLevelName());
        // Continue, which applies the reward and closes the panel, is passed on as the action for
        // leaving to the map.
        MainProcessLogic.GetMainInGameCanvas().GetComponent<InGameMenuElementsLogic>().OnToMapMenuButton(new Action(Continue), false);
    }
    public void DoubleButton()
    {
        // Reward callback for the ad: disables the currently selected button, doubles the reward
        // and its display, then leaves through ContinueButton.
        Action onRewardResieved = () =>
        {
            ApplicationMetrica.LoggedEvent("AD Кнопка х2 Валюта");
            GameObject buttonsGO = EventSystem.current.currentSelectedGameObject;
            buttonsGO.GetComponent<Button>().interactable = false;
            receivedMoneyFromLevel = receivedMoneyFromLevel * 2;
            moneyTotal.text = receivedMoneyFromLevel.ToString();            
            ContinueButton();
        };
        Monetization.instance.ShowAd(Appodeal.NON_SKIPPABLE_VIDEO, onRewardResieved);
    }

    /// <summary>
    /// Updates the current scene's saved level: it keeps the higher score, marks the level enabled
    /// and completed, stores the difficulty, unlocks the next level and sets the flags of newly
    /// completed objectives. From indexes (2, 3) it tries (2, 4) and then (3, 1). A scene missing
    /// from the game data changes nothing, but the data is still saved.
    /// </summary>
    private void SetLevelScore(int score)
    {
        GameData gameData = MainProcessLogic.instance.postBox.gameData;

        string currentSceneName = SceneManager.GetActiveScene().name;

        if (gameData.LevelNamePresentInGameData(currentSceneName))
        {
            GameData.Level curLevel = gameData.levels[currentSceneName];
            curLevel.score = Mathf.Max(curLevel.score, score);
            curLevel.enabledLevelToPass = true;
            curLevel.completed = true;
            MainProcessLogic.instance.postBox.gameData.levels[currentSceneName].difficultyLevelPassed = MainProcessLogic.instance.postBox.gameData.getDifficultyLevel();


            int lvlL, lvlM;
            Service.SceneLoader.LevelNameToIndexes(currentSceneName, out lvlL, out lvlM);
            string nextLevelName = Service.SceneLoader.GenerateLevelName(lvlL, (lvlM + 1));

            if (gameData.LevelNamePresentInGameData(nextLevelName))
            {
                gameData.levels[nextLevelName].enabledLevelToPass = true;
            }
            else
            {
                string nextMapName = Service.SceneLoader.GenerateLevelName((lvlL + 1), 1);
                if (gameData.LevelNamePresentInGameData(nextMapName))
                {
                    gameData.levels[nextMapName].enabledLevelToPass = true;
                }
            }

            var refToCachedObjectives = curLevel.objectives;

            var completedAchievements = MainInGameLogic.GetInstance().mainAchievements.CheckAchievements();
            foreach (var item in completedAchievements)
            {
                if (refToCachedObjectives.ContainsKey(item))
                {
                    refToCachedObjectives[item] = true;
                }
            }
        }
        new Service.GameDataFileWork().SaveGameData(gameData);

    }

    /// <summary>
    /// Copies the saved flags into a separate dictionary, so later writes by SetLevelScore do not
    /// reach the snapshot. Add throws on a duplicate key, so this must run only once per panel.
    /// </summary>
    private void CacheObjectives()
    {
        GameData gameData = MainProcessLogic.instance.postBox.gameData;
        string currentSceneName = SceneManager.GetActiveScene().name;

        foreach (var item in gameData.levels[currentSceneName].objectives)
        {
            cachedGameDataObjectives.Add(item.Key, item.Value);
        }
    }

    /// <summary>
    /// True only when some objectives were still open and the ones completed now close all of them.
    /// Example: with 3 objectives, 1 done before and 2 completed now, 1 + 2 = 3 gives true; if all
    /// 3 were done before, the first check returns false.
    /// </summary>
    private bool IsAllAchievementsTakenFirstTime(List<MainInGameLogic.WhatToDoAchievement> completedAchievements)
    {
        int numberOfObjectives = cachedGameDataObjectives.Count;
        int numberOfNotCompletedObjectivesCompletedNow = 0;
        // Objectives completed on earlier runs count whether or not this run repeats them.
        int completedObjectives = cachedGameDataObjectives.Count(objective => objective.Value);

        foreach (var item in completedAchievements)
        {

            // Counts only completed achievements that are level objectives not done before.
            if (cachedGameDataObjectives.ContainsKey(item))
            {
                if (cachedGameDataObjectives[item] == false)
                {
                    numberOfNotCompletedObjectivesCompletedNow++;
                }
            }
        }

        if (completedObjectives >= numberOfObjectives) return false;

        if ((completedObjectives + numberOfNotCompletedObjectivesCompletedNow) < numberOfObjectives)
        {
            return false;
        }

        return true;
    }

    public void ClickSound()
    {
        MainProcessLogic.GetMainInGameCanvas().GetComponent<InGameMenuElementsLogic>().ClickSound();
    }

    void OnEnable()
    {
        OnScreenMessager.ClearAll();
    }

    private bool CheckIfLevelComplete(string _levelName)
    {
        // Throws if the level name is not in the game data.
        return MainProcessLogic.instance.postBox.gameData.levels[_levelName].completed;
    }
}
