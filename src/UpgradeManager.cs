/*
 * Upgrade panel that shows the level, earn rate and next-level cost from InventoryManager, and
 * raises the level when the balance covers the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public Text LevelText;
    public Text LevelCoinText;
    public Text EarnCoinText;
    public Button UpgradeButton;

    private void Start()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        LevelText.text = InventoryManager.PlayerLevel.ToString();
        EarnCoinText.text = InventoryManager.EarnCoin + "%";
        // At MaxLevel the cost shows as Max and the button is disabled;
        // InventoryManager.UpgradeLevel also refuses to go further.
        if (InventoryManager.PlayerLevel != InventoryManager.MaxLevel)
        {
            LevelCoinText.text = InventoryManager.LevelCoin.ToString();
            UpgradeButton.interactable = true;
        }
        else
        {
            LevelCoinText.text = "Max";
            UpgradeButton.interactable = false;
        }
    }

    public void UpgradeLevel()
    {
        // The coin check is made here because InventoryManager.UpgradeLevel takes the coins
        // without checking.
        if (InventoryManager.PlayerCoin < InventoryManager.LevelCoin)
            Extensions.Singleton<InventoryManager>.Instance.NotEnoughCoin.SetActive(true);
        else
        {
            Extensions.Singleton<InventoryManager>.Instance.UpgradeLevel();
            // The labels are refreshed here because this panel does not update them on its own.
            UpdateText();
        }
    }
}
