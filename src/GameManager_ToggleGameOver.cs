/*
 * Whenever the game-over event fires, this shows the game-over canvas chosen by GameManager and
 * hides the HUD, staying subscribed only while enabled.
 */
using Extensions;
using UnityEngine;

public class GameManager_ToggleGameOver : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<GameManager>.Instance.GameOverEvent += ToggleGameOver;
    }

    private void OnDisable()
    {
        Singleton<GameManager>.Instance.GameOverEvent -= ToggleGameOver;
    }

    private void ToggleGameOver()
    {
        // Only the default canvas reference is checked; the canvas actually toggled is
        // UsedGameOverCanvas, chosen by play mode.
        if (Singleton<GameManager>.Instance.GameOverDefaultCanvas != null)
        {
            var isGameOver = GameManager.GameState == GameState.Over;
            Singleton<GameManager>.Instance.UsedGameOverCanvas.SetActive(isGameOver);
            Singleton<GameManager>.Instance.MainCanvas.SetActive(!isGameOver);
        }
        else
        {
            Debug.LogWarning("Please assign the Game Over Canvas in GameManager!");
        }
    }
}
