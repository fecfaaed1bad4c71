/*
 * Shows one of three panels, chosen by whichever of three toggles is on, with the upgrade panel
 * visible at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlPanel : MonoBehaviour
{
    public Toggle UpgradeToggle;
    public Toggle NewSkinToggle;
    public Toggle EnterpriseToggle;
    public GameObject UpgradePanel;
    public GameObject NewSkinPanel;
    public GameObject EnterprisePanel;

    /// <summary>
    /// Start sets the panels without looking at the toggles, so the upgrade panel shows until
    /// ToggleChange first runs.
    /// </summary>
    private void Start()
    {
        UpgradePanel.SetActive(true);
        NewSkinPanel.SetActive(false);
        EnterprisePanel.SetActive(false);
    }

    public void ToggleChange()
    {
        // The toggles are checked in the fixed order upgrade, new skin, enterprise, and the first
        // one that is on wins; if none is on, the panels stay as they were.
        if (UpgradeToggle.isOn)
        {
            UpgradePanel.SetActive(true);
            NewSkinPanel.SetActive(false);
            EnterprisePanel.SetActive(false);
        }
        else if (NewSkinToggle.isOn)
        {
            UpgradePanel.SetActive(false);
            NewSkinPanel.SetActive(true);
            EnterprisePanel.SetActive(false);
        }
        else if (EnterpriseToggle.isOn)
        {
            UpgradePanel.SetActive(false);
            NewSkinPanel.SetActive(false);
            EnterprisePanel.SetActive(true);
        }
    }
}
