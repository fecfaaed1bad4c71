/*
 * Keeps the pause menu and the HUD in step with the game state, so the menu shows only while
 * paused. It re-evaluates on menu, resume and game-over events, and on Escape once the game is
 * over.
 */
using Extensions;
using UnityEngine;

public class GameManager_ToggleMenu : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        CheckForMenuToggleRequest();
    }

    private void OnEnable()
    {
        Singleton<GameManager>.Instance.MenuToggleEvent += ToggleMenu;
        Singleton<GameManager>.Instance.ResumeToggleEvent += ToggleMenu;
        Singleton<GameManager>.Instance.GameOverEvent += ToggleMenu;
    }

    private void OnDisable()
    {
        Singleton<GameManager>.Instance.MenuToggleEvent -= ToggleMenu;
        Singleton<GameManager>.Instance.ResumeToggleEvent -= ToggleMenu;
        Singleton<GameManager>.Instance.GameOverEvent -= ToggleMenu;
    }

    private void CheckForMenuToggleRequest()
    {
        // After game over, Escape hides the menu and shows the HUD, because the state is not
        // Pause.
        if (Input.GetKeyUp(KeyCode.Escape) && GameManager.GameState == GameState.Over)
            ToggleMenu();
    }

    private void ToggleMenu()
    {
        // If either canvas reference is missing, nothing changes.
        if (Singleton<GameManager>.Instance.MenuCanvas == null || Singleton<GameManager>.Instance.MainCanvas == null)
            return;

        Singleton<GameManager>.Instance.MenuCanvas.SetActive(GameManager.GameState == GameState.Pause);
        Singleton<GameManager>.Instance.MainCanvas.SetActive(GameManager.GameState != GameState.Pause);
    }

}
