/*
 * Each office is bought once and then collects coins up to EarnCoin, which the player claims into
 * the shared balance. State is held in an OfficeData object that the IsPurchased and CurrentCoin
 * properties mirror. Each change to them updates the UI and writes JSON to a file named after the
 * GameObject in the persistent data path. LoadData must run before any payment is applied, and
 * EnterPriseManager calls it in its Start.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class OfficeData
{
    public bool IsPurchased;
    public int CurrentCoin;
}

public class OfficeController : MonoBehaviour
{
    public GameObject BuyPanel;
    public GameObject ClaimPanel;
    public Text BuyText;
    public Text ClaimText;
    public Button BuyBtn;
    public Button ClaimBtn;
    public int BuyCoin;
    public int EarnCoin;
    private bool _isPurchased;
    private int _currentCoin;
    private OfficeData _data;

    public bool IsPurchased
    {
        get
        {
            return _isPurchased;
        }
        set
        {
            // The equality check avoids extra saves and also ends the back-and-forth with Data's
            // setter, which assigns through these properties.
            if (value == _isPurchased)
                return;
            _isPurchased = value;
            // Data must exist at this point; a loaded file or InitData provides it.
            Data.IsPurchased = _isPurchased;
            UpdateUi();
            SaveData();
        }
    }

    public int CurrentCoin
    {
        get
        {
            return _currentCoin;
        }
        set
        {
            if (value == _currentCoin)
                return;
            _currentCoin = value;
            Data.CurrentCoin = _currentCoin;
            UpdateUi();
            SaveData();
        }
    }

    private OfficeData Data
    {
        get
        {
            return _data;
        }
        set
        {
            // A reference comparison, so any new OfficeData object is accepted even if its values
            // are the same.
            if (value == _data)
                return;
            _data = value;
            // Copies the loaded values into the fields; when a value differs, its setter also
            // updates the UI and saves.
            CurrentCoin = _data.CurrentCoin;
            IsPurchased = _data.IsPurchased;
        }
    }

    private void Start()
    {
        UpdateUi();
        BuyText.text = BuyCoin.ToString();
        BuyBtn.onClick.AddListener(OnClickBuyButton);
        ClaimBtn.onClick.AddListener(OnClickClaimButton);
    }

    private void UpdateUi()
    {
        if (!IsPurchased)
        {
            BuyPanel.SetActive(true);
            ClaimPanel.SetActive(false);
        }
        else
        {
            BuyPanel.SetActive(false);
            ClaimPanel.SetActive(true);
            // Claim is disabled while nothing has been collected.
            ClaimBtn.interactable = CurrentCoin > 0;
            ClaimText.text = CurrentCoin.ToString();
        }

    }

    private void InitData()
    {
        // Builds a new Data object from the current fields. When no file could be loaded this
        // creates Data for the first time; otherwise the loaded values are wrapped again.
        Data = new OfficeData()
        {
            CurrentCoin = CurrentCoin,
            IsPurchased = IsPurchased
        };
    }

    private void SaveData()
    {
        // The GameObject name is the file key, so offices with the same name share one file.
        string path = Application.persistentDataPath + "/" + gameObject.name + ".data";
        File.WriteAllText(path, JsonUtility.ToJson(Data));
        Debug.Log(gameObject.name + " saved: " + path);
    }

    public void LoadData()
    {
        string path = Application.persistentDataPath + "/" + gameObject.name + ".data";
        if (File.Exists(path))
        {
            OfficeData officeData = null;
            try
            {
                officeData = JsonUtility.FromJson<OfficeData>(File.ReadAllText(path));
            }
            catch (ArgumentException)
            {
            }
            if (officeData != null)
                Data = officeData;
        }
        InitData();
    }

    public void UpdateCoinPerHour(uint hour = 1)
    {
        if (hour < 1)
            return;
        if (!IsPurchased)
            return;
        // Offices that are already full skip both the payment and the save.
        if (CurrentCoin >= EarnCoin)
            return;
        // EarnCoin builds up over 24 hours: with EarnCoin 240 and 5 hours, 0 + 240*5/24 = 50.
        // Because int times uint gives long, the sum is a long, and it is capped at EarnCoin
        // before going back to int.
        long coin = CurrentCoin + EarnCoin * hour / 24;
        if (coin >= EarnCoin)
            CurrentCoin = EarnCoin;
        else
            CurrentCoin = (int)coin;
        SaveData();
    }

    private void OnClickBuyButton()
    {
        int playerCoin = InventoryManager.PlayerCoin;
        if (playerCoin < BuyCoin)
        {
            Extensions.Singleton<InventoryManager>.Instance.NotEnoughCoin.SetActive(true);
        }
        else
        {
            // Marked as bought first; setting the balance then updates the inventory label.
            IsPurchased = true;
            InventoryManager.PlayerCoin = playerCoin - BuyCoin;
        }
    }

    private void OnClickClaimButton()
    {
        // The total is taken before CurrentCoin is set to zero, so the claimed amount is kept.
        int playerCoin = InventoryManager.PlayerCoin + CurrentCoin;
        CurrentCoin = 0;
        InventoryManager.PlayerCoin = playerCoin;
    }
}
