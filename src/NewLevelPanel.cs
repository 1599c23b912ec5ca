/*
 * Pops up a level-up panel that shows the new level's number sprite over a rotating light effect.
 * NewLevel picks the sprite for the level after the last one viewed, advances that marker in the
 * game data, shows the panel and logs a metrics event. OnOkPressed hides the panel and passes
 * control to MainMenuView to open a loot box.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Панель нового уровня
/// </summary>
public class NewLevelPanel : MonoBehaviour
{
    [Serializable]
    public  class Container : AbstractComponentContainer
    {               
        public Transform lights;
        public Image numberImage; 
        [Serializable]
        public class Sprites : AbstractComponentContainer
        {
            public Sprite[] numberSprites;

            /// <summary>
            /// Sprites start at level 2, so the index is the level minus 2. With five sprites,
            /// levels 2 to 6 are valid and level 3 uses index 1; any other level logs an error and
            /// returns null.
            /// </summary>
            public Sprite GetSpriteLevel(int _level)
            {
                if(_level-2 >= numberSprites.Length || _level < 2)
                {
                    Debug.LogError("sprites error level", true);
                    return null;
                }
                return numberSprites[_level - 2];
            }
        }
        public Sprites numberSprites;
        
    }

    GameData gameData;
    public Container container;

    void OnEnable()
    {
        transform.SetAsLastSibling();
    }
    void Start()
    {
        if(!container.CheckMembers())
        {
            Debug.LogError("No comps initialized in " + this.name);
        }

        transform.SetAsLastSibling();
    }

    void Update()
    {
        // Re-applied every frame so the panel stays on top of siblings added after it opened.
        transform.SetAsLastSibling();        
        RotateChilds();
    }

    /// <summary>
    /// Новый уровень
    /// </summary>
    public void NewLevel(GameData _gamedata)
    {
        gameData = _gamedata;
        // The sprite is chosen before the increment, for lastViewLevel + 1.
        container.numberImage.sprite = container.numberSprites.GetSpriteLevel(gameData.xp.lastViewLevel + 1);
        gameData.xp.IncrementLastViewLevel();
        gameObject.SetActive(true); // Выскакивающая панелька из MainMenuView
        // This is read after IncrementLastViewLevel, so the event reports the updated value.
        SendMetrica(gameData.xp.lastViewLevel);        
    }

    private void RotateChilds()
    {       
        // Turns the lights about Z by 3 degrees per real second; unscaled time keeps them turning
        // while the time scale is zero.
        container.lights.Rotate(Vector3.forward * Time.unscaledDeltaTime * 3);

    }
    /// <summary>
    /// Нажали на кнопку панельки нового левела
    /// </summary>
    public void OnOkPressed()
    {
        gameObject.SetActive(false);
        MainMenuView.instance.openLootBoxPressed();
    }

    private void SendMetrica(int _levelNum)
    {
            ApplicationMetrica.LoggedEvent("Игрок получил уровень " + _levelNum.ToString());
     
    }  
}
