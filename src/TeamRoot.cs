/*
 * Shows the gang hiring grid. On each enable, TeamRoot walks its cells, gives each one its index
 * and a back-reference, and styles it from the player's level and the saved team state. Cells
 * above the player's level stay locked; the rest show a hire price, a ready label or a revive
 * price. A TeamCell click passes its container to TeamRoot.ButtonClick, which marks that slot
 * hired, applies the price, saves and redraws. GameLogicSettings.gangCells and gameData.team need
 * at least as many entries as there are cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamCell : MonoBehaviour
{

    [System.Serializable]
    public class Container: AbstractComponentContainer
    {
        public Image lockImage;
        public Image faceImage;
        public Text text;
        public Button button;
        /// <summary>
        /// Set by TeamRoot.UpdateView rather than in the Inspector; it picks the entry in gangCells
        /// and gameData.team.
        /// </summary>
        [HideInInspector]
        public int index;

    }

    public TeamRoot parentTeamRoot;
    public Container container;

    /// <summary>
    /// Relies on parentTeamRoot having been set by UpdateView before the first click.
    /// </summary>
    public void Click()
    {
        parentTeamRoot.ButtonClick(container);
    }
}


public class TeamRoot : MonoBehaviour
{

    [System.Serializable]
    public class Container : AbstractComponentContainer
    {
        public TeamCell[] teamcell;
        public Color enabledColor;
        public Color redColor;
        public Color disabledColor;


    }

    public Container container;

    /// <summary>
    /// Fetched from the main menu presenter on every access.
    /// </summary>
    GameData gameData
    {
        get
        {
            return MainMenuView.instance.presenter.getGameData();
        }
    }

    void OnEnable()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        for (int i = 0; i < container.teamcell.Length; i++)
        {
            int level = gameData.xp.getCurrentLevel();


            container.teamcell[i].container.index = i;

            container.teamcell[i].parentTeamRoot = this;

            // Example: at player level 4, a cell that needs level 5 stays locked and shows the
            // level that unlocks it.
            if (GameLogicSettings.gangCells[i].level > level)
            {
                var c = container.teamcell[i].container;
                c.lockImage.enabled = true;
                c.button.interactable = false;
                c.faceImage.color = container.disabledColor;
                c.text.text = Localization.value("openinlevel") + "\n" + GameLogicSettings.gangCells[i].level.ToString();
            }
            else
            {
                // A state that matches none of the three values leaves the cell as it was last
                // styled.
                if (gameData.team[i] == (int)GameLogicSettings.teamState.NONE)
                {
                    UpdateNone(container.teamcell[i].container);
                }
                if (gameData.team[i] == (int)GameLogicSettings.teamState.HIRED)
                {
                    UpdateHired(container.teamcell[i].container);
                }
                if (gameData.team[i] == (int)GameLogicSettings.teamState.WOUNDED)
                {
                    UpdateWounded(container.teamcell[i].container);
                }
            }
        }
    }

    void UpdateNone(TeamCell.Container _container)
    {
        _container.lockImage.enabled = false;
        
        int index = _container.index;
        int price = GameLogicSettings.gangCells[index].price;
        // The comparison is strict, so a balance equal to the price counts as insufficient.
        if (gameData.getSoftMoneyAmount() > price)
        {
            //text
            _container.text.text = Localization.value("hirefor") + "\n" + GameLogicSettings.gangCells[index].price.ToString();
            //image
            _container.faceImage.color = container.disabledColor;
            //button
            _container.button.interactable = true;
        }
        else
        {
            //text
            _container.text.text = Localization.value("hirefor") + "\n" + GameLogicSettings.gangCells[index].price.ToString() + "\n" + Localization.value("insufficientfunds");
            //image
            _container.faceImage.color = container.disabledColor;
            //button
            _container.button.interactable = false;
        }

    }

    void UpdateHired(TeamCell.Container _container)
    {
        _container.lockImage.enabled = false;

        _container.text.text = Localization.value("readyforaction");
        // Hired cells cannot be clicked.
        _container.button.interactable = false;
        _container.faceImage.color = container.enabledColor;


    }
    
    void UpdateWounded(TeamCell.Container _container)
    {
        _container.lockImage.enabled = false;

        int index = _container.index;
        int price = GameLogicSettings.gangCells[index].price;
        _container.faceImage.color = container.redColor;
        if (gameData.getSoftMoneyAmount() > price)
        {

            _container.text.text = Localization.value("revive") + "\n" + GameLogicSettings.gangCells[index].price.ToString();
            _container.button.interactable = true;
        }
        else
        {
            _container.text.text = Localization.value("revive") + "\n" + GameLogicSettings.gangCells[index].price.ToString() + "\n" + Localization.value("insufficientfunds");
            _container.button.interactable = false;
        }
    }

    /// <summary>
    /// Handles both hiring and reviving: either way the slot becomes HIRED and the same price is
    /// applied.
    /// </summary>
    public void ButtonClick(TeamCell.Container _container)
    {

        MainMenuView.instance.presenter.getGameData().team[_container.index] = (int)GameLogicSettings.teamState.HIRED;
        MainMenuView.instance.presenter.getGameData().changeSoftMoneyValue(GameLogicSettings.gangCells[_container.index].price);


        Debug.Log(string.Format("bought for {0}", GameLogicSettings.gangCells[_container.index]));
        
        MainMenuView.instance.presenter.saveGameData(MainMenuView.instance.presenter.getGameData());
        MainMenuView.instance.updateCurrency();

        UpdateView();
    }


}
