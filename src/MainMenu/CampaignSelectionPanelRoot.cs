/*
 * Shows the campaign selection panel, enables the start button only for a playable campaign, and
 * opens level selection for the campaign on screen. Show runs Init, which caches the presenter, so
 * Show must come before OnStartPressed. Scroll screens are 0-based while campaign numbers are
 * 1-based, hence the +1 in GetCurrentIndex.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MainMenu {
    public class CampaignSelectionPanelRoot : AbstractMainMenuPanelRoot
    {
        protected IMainMenuPresenter presenter = null;

        private HorizontalScrollSnap _cachedHorizontalScrollSnap = null;

        [Serializable]
        public new class Container : AbstractComponentContainer
        {
            public Button startButton;
            public Transform rootElementTransform;
        }
        public Container container;

        protected HorizontalScrollSnap horizontalScrollSnap
        {
            // Looks up the scroll snap on first use and again whenever the cached reference is
            // null or destroyed.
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

            MainMenuView.instance.toggleMarketButton(true);
            MainMenuView.instance.ShowTopPanel(true);

            Init();
        }

        public override void Hide()
        {
            base.Hide();

            gameObject.SetActive(false);

            MainMenuView.instance.ShowTopPanel(false);
        }

        protected virtual void Init()
        {
            presenter = GetPresenter();
        }

        private IMainMenuPresenter GetPresenter()
        {
            return MainMenuView.instance.presenter;
        }

        /// <summary>
        /// The index is the 0-based scroll page; pages without a matching child are ignored, which
        /// leaves the button as it was.
        /// </summary>
        public void OnCurrentPageChange(int _index)
        {
            if (container.rootElementTransform.childCount <= _index)
            {
                return;
            }
            container.startButton.interactable = container.rootElementTransform.GetChild(_index).GetComponent<CampaignElement>().campaignAvailable == true;
        }

        protected int GetCurrentIndex()
        {
            return horizontalScrollSnap.CurrentScreen() + 1;
        }

    #region OnClickHandlers
        public void OnStartPressed()
        {
            presenter.ShowLevelSelectionPanel(GetCurrentIndex());
        }
    #endregion 
    }
}
