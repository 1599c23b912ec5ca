/*
 * Builds the level cards for one campaign each time the panel is shown. It selects the game-data
 * levels whose names map to the campaign index set through SetCampaignIndex, instantiates a card
 * for each one that has card content, and then appends three under-construction cards. Hiding
 * destroys all of these children, so every Show rebuilds them from current data. Show and Hide
 * also switch the main menu tutorial's start flag, and the tutorial helpers disable cards or
 * highlight the card whose index is 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MainMenu
{
    public class LevelSelectionPanelRoot : AbstractMainMenuPanelRoot
    {
        [Serializable]
        public class Container : AbstractComponentContainer
        {
            public Transform rootElementTransform;
            public LevelsCardContent levelsCardContent;
            public GameObject levelCardPrefab;
            public GameObject underConstrutionPrefab;
        }

        /// <summary>
        /// Must be set through SetCampaignIndex before Show; until then it is 0.
        /// </summary>
        private int campaignIndex;
        protected IMainMenuPresenter presenter;
        private HorizontalScrollSnap _cachedHorizontalScrollSnap;
        public Container container;

        public void SetCampaignIndex(int _index)
        {
            campaignIndex = _index;
        }
        
        /// <summary>
        /// Looked up in the children on first use and cached once found; the lookup repeats while
        /// it is still null.
        /// </summary>
        protected HorizontalScrollSnap horizontalScrollSnap
        {
            get
            {
                if (_cachedHorizontalScrollSnap == null)
                {
                    _cachedHorizontalScrollSnap = GetComponentInChildren<HorizontalScrollSnap>();
                }
                return _cachedHorizontalScrollSnap;
            }
        }

        public override void Show()
        {
            base.Show();
            MainMenuView.instance.ShowTopPanel(true);
            Init();
            BornCards();
            // The tutorial is allowed to start only while the cards exist, and Hide switches this
            // off again.
            SwitchTutorStartFlag(true);
        }

        public override void Hide()
        {
            DestroyChilds();
            SwitchTutorStartFlag(false);
            base.Hide();
            gameObject.SetActive(false);
            MainMenuView.instance.ShowTopPanel(false);
        }

        protected virtual void Init()
        {
            presenter = GetPresenter();
        }

        IMainMenuPresenter GetPresenter()
        {
            return MainMenuView.instance.presenter;
        }

        public void OnCurrentPageChange(int _index)
        {
        }

        protected int GetCurrentIndex()
        {
            // Converts the zero-based scroll screen to a one-based index; for example, the first
            // screen gives 1.
            return horizontalScrollSnap.CurrentScreen() + 1;
        }

        private void DestroyChilds()
        {
            var childCount = container.rootElementTransform.childCount;
            for (int i = 0; i < childCount; ++i)
            {
                // Unity's Destroy takes effect at the end of the frame, so childCount and
                // GetChild(i) stay valid for the whole loop.
                Destroy(container.rootElementTransform.GetChild(i).gameObject);
            }
        }

        private void BornCards()
        {
            GameData _gameData = MainMenuView.instance.presenter.getGameData();

            IEnumerable<KeyValuePair<string, GameData.Level>> _campaignLevels =
                _gameData.levels.Where(x =>
                {
                    string _levelName = x.Key;
                    // Names that the game data does not recognise are dropped before any index
                    // parsing.
                    if (_gameData.LevelNamePresentInGameData(_levelName))
                    {
                        int _outCampaignIndex, _missionIndex;
                        Service.SceneLoader.LevelNameToIndexes(_levelName, out _outCampaignIndex, out _missionIndex);
                        // Only levels whose parsed campaign index matches this panel's campaign
                        // are kept.
                        if (_outCampaignIndex == this.campaignIndex)
                        {
                            return true;
                        }
                    }

                    return false;
                });

            foreach (var element in _campaignLevels)
            {
                // The level's enabledLevelToPass flag is passed on to the card as its enabled
                // state.
                var _enabled = element.Value.enabledLevelToPass;
                var _name = element.Key;
                
                var _levelCardContent = container.levelsCardContent.GetLevelCardContentByRefName(_name);
                // Levels with no matching card content get no card.
                if (_levelCardContent != null)
                {
                    var card = Instantiate(container.levelCardPrefab, container.rootElementTransform);
                    var level = card.GetComponent<LevelElement>();
                    level.Init(_gameData, campaignIndex, _levelCardContent, _enabled);
                }
            }
            
            // Three placeholders are always appended after the level cards, so they are the last
            // children.
            for (int i = 0; i < 3; i++)
            {
                Instantiate(container.underConstrutionPrefab, container.rootElementTransform);
            }
        }

        private void SwitchTutorStartFlag(bool _state)
        {
            // When no tutorial is in the scene, FindObjectOfType returns null and nothing is
            // changed.
            MainMenuTutorial _tutor = FindObjectOfType<MainMenuTutorial>();
            if (_tutor != null)
            {
                _tutor.canToStartTutor = _state;
            }
        }

        public void AllCardsSetIncactive()
        {
            var _childCount = container.rootElementTransform.childCount;
            for (int i = 0; i < _childCount; ++i)
            {
                var level = container.rootElementTransform.GetChild(i).GetComponent<LevelElement>();
                level.SetTutorHighlight(false);
                level.SetInteractable(false);
            }
        }

        public void HighLightSndCardTutorial(bool _flag = true)
        {
            var _childCount = container.rootElementTransform.childCount;
            for (int i = 0; i < _childCount; ++i)
            {
                var level = container.rootElementTransform.GetChild(i).GetComponent<LevelElement>();
                // With _flag true, only the card with index 2 is highlighted and interactable.
                // Every other card gets the inverse of _flag for both its highlight and its
                // interactable state.
                if (level.GetMyIndex() == 2)
                {
                    level.SetTutorHighlight(_flag);
                    level.SetInteractable(true);
                }
                else
                {
                    level.SetTutorHighlight(!_flag);
                    level.SetInteractable(!_flag);
                }
            }
        }
    }
}
