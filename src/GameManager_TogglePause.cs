/*
 * Stops game time while paused or over and restores normal time otherwise, re-evaluated on each
 * menu, resume and game-over event.
 */
using Extensions;
using UnityEngine;

public class GameManager_TogglePause : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<GameManager>.Instance.MenuToggleEvent += TogglePause;
        Singleton<GameManager>.Instance.ResumeToggleEvent += TogglePause;
        Singleton<GameManager>.Instance.GameOverEvent += TogglePause;
    }

    private void OnDisable()
    {
        Singleton<GameManager>.Instance.MenuToggleEvent -= TogglePause;
        Singleton<GameManager>.Instance.ResumeToggleEvent -= TogglePause;
        Singleton<GameManager>.Instance.GameOverEvent -= TogglePause;
    }

    private void TogglePause()
    {
        // GameManager sets the state before raising these events, so the new state is read here.
        if (GameManager.GameState == GameState.Pause || GameManager.GameState == GameState.Over)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

}
