using UnityEngine;

/// <summary>
/// The main menu's level selection view, handed to the presenter by MainMenuView. The level cards
/// themselves are built by MainMenu.LevelSelectionPanelRoot; nothing is called on this view.
/// </summary>
public class LevelSelectionView : MonoBehaviour
{
}
