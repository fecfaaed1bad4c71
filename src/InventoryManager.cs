/*
 * Single instance for the inventory scene. It keeps the coin balance and player level in
 * PlayerPrefs and works out the upgrade cost and earn rate from the level. It also shows a
 * countdown to the next hourly tick, at which it asks the EnterPriseManager on the same object to
 * pay the offices.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryManager : Extensions.Singleton<InventoryManager>
{
    public Image Black;
    public Animator Anim;
    public Text CoinText;
    public Text Timer;
    public GameObject[] Offices;
    public GameObject NotEnoughCoin;
    private int _preRestTimeSecond;
    private const int IncreaseLevel = 10;
    public const int MaxLevel = 100;
    private const int StartLevelCoin = 100;
    private const int IncreaseLevelCoin = 100;
    private const int MaxLevelCoin = 1000;
    private const float IncreaseEarnCoin = 0.5f;

    public static int PlayerCoin
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerCoin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PlayerCoin", value);
            // PlayerPrefs is written first, so the balance changes even when no instance exists;
            // the label updates only while one does.
            if (!Instance)
                return;
            Instance.UpdateText();
        }
    }

    public static int PlayerLevel
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerLevel", 1);
        }
        private set
        {
            // Values above MaxLevel are dropped without any message, so the saved level never goes
            // past it.
            if (value > MaxLevel)
                return;
            PlayerPrefs.SetInt("PlayerLevel", value);
        }
    }

    public static int LevelCoin
    {
        get
        {
            // Integer division raises the cost every 10 levels: levels 1 to 9 cost 100, levels 10
            // to 19 cost 200, and level 95 costs 1000, which is the cap.
            int levelCoin = PlayerLevel / IncreaseLevel * IncreaseLevelCoin + StartLevelCoin;
            return levelCoin < MaxLevelCoin ? levelCoin : MaxLevelCoin;
        }
    }

    public static float EarnCoin
    {
        get
        {
            // Level 4 gives 4 * 0.5 = 2.
            return PlayerLevel * IncreaseEarnCoin;
        }
    }

    private void Start()
    {
        // The default of 1000 applies only when no balance is stored; assigning through the
        // property saves it.
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoin", 1000);
        UpdateText();
    }

    private void Update()
    {
        // Counts down within each 3600 seconds of Time.time since launch, so ticks follow play
        // time rather than wall-clock hours.
        TimeSpan timeSpan = TimeSpan.FromSeconds(3600f - Time.time % 3600f);
        Timer.text = timeSpan.Minutes + ":" + timeSpan.Seconds;
        // Fires only on the frame where the display reaches 0:0 right after a frame that showed 1
        // second, so the payment runs once per hour instead of on every frame at zero.
        if (timeSpan.Minutes == 0 && timeSpan.Seconds == 0 && _preRestTimeSecond == 1)
            GetComponent<EnterPriseManager>().UpdatePerHour();
        _preRestTimeSecond = timeSpan.Seconds;
    }

    private void UpdateText()
    {
        CoinText.text = PlayerCoin.ToString();
    }

    public void GoToHomeScene()
    {
        StartCoroutine(Fading("Home"));
    }

    private IEnumerator Fading(string scene)
    {
        Anim.SetBool("Fade", true);
        Black.enabled = true;
        yield return new WaitUntil(() => Black.color.a == 1f);
        SceneManager.LoadScene(scene);
    }

    public void UpgradeLevel()
    {
        if (PlayerLevel >= MaxLevel)
            return;
        // The cost is read before the level goes up, so the current level's price is charged; the
        // balance check is done by the caller in UpgradeManager.
        PlayerCoin -= LevelCoin;
        ++PlayerLevel;
    }
}
