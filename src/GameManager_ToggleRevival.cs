/*
 * On revival this hides the active game-over canvas and brings the HUD back, staying subscribed
 * only while enabled.
 */
using Extensions;
using UnityEngine;

public class GameManager_ToggleRevival : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<GameManager>.Instance.RevivalToggleEvent += ToggleRevival;
    }

    private void OnDisable()
    {
        Singleton<GameManager>.Instance.RevivalToggleEvent -= ToggleRevival;
    }

    private void ToggleRevival()
    {
        Singleton<GameManager>.Instance.UsedGameOverCanvas.SetActive(false);
        Singleton<GameManager>.Instance.MainCanvas.SetActive(true);
    }

}
