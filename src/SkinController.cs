/*
 * One shop entry per skin: a skin is bought once with coins and can then be chosen with its
 * toggle. Whether it was bought is kept in PlayerPrefs under a key built from the GameObject name.
 * The chosen skin is stored as that name parsed as an integer, so the names must be numbers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkinController : MonoBehaviour
{
    public string SkinName;
    public int SkinCoin;
    public Button BuyBtn;
    public Toggle SelectToggle;
    public GameObject BuyPanel;
    public GameObject SelectPanel;
    public Text BuyText;
    public Text SelectText;

    public static int SelectedSkin
    {
        get
        {
            return PlayerPrefs.GetInt("SelectedSkin", 1);
        }
        private set
        {
            PlayerPrefs.SetInt("SelectedSkin", value);
            Debug.Log("Selected Skin " + value);
        }
    }

    public bool IsPurchased
    {
        private get
        {
            // A SkinCoin of -1 means the skin is owned from the start, whatever PlayerPrefs holds.
            if (SkinCoin == -1)
                return true;
            return PlayerPrefs.GetInt("IsPurchasedSkin" + gameObject.name, 0) != 0;
        }
        set
        {
            // Whatever value is given, the setter switches the entry to the select panel.
            PlayerPrefs.SetInt("IsPurchasedSkin" + gameObject.name, value ? 1 : 0);
            BuyPanel.SetActive(false);
            SelectPanel.SetActive(true);
        }
    }

    private void Start()
    {
        BuyBtn.onClick.AddListener(OnClickBuyButton);
        SelectToggle.onValueChanged.AddListener(OnClickSelectButton);
        SelectText.text = SkinName;
        BuyText.text = SkinCoin.ToString();
        // The listener is already attached here, so turning the toggle on runs
        // OnClickSelectButton, which writes the same choice again if the skin is owned.
        if (SelectedSkin.ToString() == gameObject.name)
            SelectToggle.isOn = true;
        if (IsPurchased)
        {
            BuyPanel.SetActive(false);
            SelectPanel.SetActive(true);
        }
        else
        {
            BuyPanel.SetActive(true);
            SelectPanel.SetActive(false);
        }
    }

    private void OnClickBuyButton()
    {
        if (InventoryManager.PlayerCoin < SkinCoin)
            Extensions.Singleton<InventoryManager>.Instance.NotEnoughCoin.SetActive(true);
        else
        {
            InventoryManager.PlayerCoin -= SkinCoin;
            IsPurchased = true;
        }
    }

    private void OnClickSelectButton(bool isOn)
    {
        // Ignores the toggle turning off and skins that are not owned.
        if (!IsPurchased || !isOn)
            return;
        SelectedSkin = Convert.ToInt32(gameObject.name);
    }
}
