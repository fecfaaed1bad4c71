/*
 * Runs the home screen. It switches between the home and challenge canvases and saves the chosen
 * play mode in PlayerPrefs before fading into the gameplay scene. It can also fade into the
 * inventory scene or open a store rating page. Start fills the coin and challenge labels from
 * PlayerPrefs and ChallengeManager and builds the rating URL for the current platform.
 * OnApplicationQuit saves the quit time that Start later compares against.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour
{
    private AsyncOperation _async;
    public GameObject HomeCanvas;
    public GameObject ChallengeCanvas;
    public GameObject ComfirmQuitPanel;
    [SerializeField]
    private Text _distanceValue;
    [SerializeField]
    private Text _distanceLevel;
    [SerializeField]
    private Text _scoreValue;
    [SerializeField]
    private Text _scoreLevel;
    public Image Black;
    public Animator Anim;
    public Text CoinText;
    private const string AndroidRatingUri = "http://play.google.com/store/apps/details?id={0}";
    private const string IosRatingUri = "itms://itunes.apple.com/us/app/apple-store/{0}?mt=8";
    /// <summary>
    /// Set only in Start, and only when the required app id for the platform is available.
    /// </summary>
    private string _ratingUrl;
    [Tooltip("iOS App ID (number), example: 1122334455")]
    public string IosAppId = string.Empty;
    [Tooltip("Android App ID , example: com.facebook.orca")]
    public string AndroidAppId = string.Empty;

    /// <summary>
    /// The getter reads PlayerPrefs each time, so coins changed in other scenes show up here; the
    /// setter saves the value and updates the label.
    /// </summary>
    public int PlayerCoin
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerCoin", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PlayerCoin", value);
            CoinText.text = value.ToString();
        }
    }

    private void HideAllCanvas()
    {
        HomeCanvas.SetActive(false);
        ChallengeCanvas.SetActive(false);
    }

    public void OpenChallengeCanvas()
    {
        ChallengeCanvas.SetActive(true);
        HomeCanvas.SetActive(false);
    }

    public void OpenHomeCanvas()
    {
        HomeCanvas.SetActive(true);
        ChallengeCanvas.SetActive(false);
    }

    public void GoToGamePlayScene()
    {
        // An empty PlayMode means regular play; the challenge buttons store Score or Distance
        // under the same key, so only the last choice is kept.
        PlayerPrefs.SetString("PlayMode", string.Empty);
        StartCoroutine(Fading("GamePlay"));
    }

    public void GoToChallengeScore()
    {
        PlayerPrefs.SetString("PlayMode", "Score");
        StartCoroutine(Fading("GamePlay"));
    }

    public void GoToChallengeDistance()
    {
        PlayerPrefs.SetString("PlayMode", "Distance");
        StartCoroutine(Fading("GamePlay"));
    }

    public void GoToStoreScene()
    {
        StartCoroutine(Fading("Inventory"));
    }

    public void GoToStarScene()
    {
        Application.OpenURL(_ratingUrl);
    }

    public void QuitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// Starts the fade animation, then waits until the black overlay's alpha is exactly 1 before
    /// loading the scene.
    /// </summary>
    private IEnumerator Fading(string scene)
    {
        Anim.SetBool("Fade", true);
        Black.enabled = true;
        yield return new WaitUntil(() => Black.color.a == 1f);
        SceneManager.LoadScene(scene);
    }

    private void Start()
    {
        CoinText.text = PlayerCoin.ToString();
        // Both times are stored as DateTime.ToBinary strings; a missing key parses as 0.
        DateTime appOnline = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("AppOnline", "0")));
        DateTime lastOnline = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("LastOnline", "0")));
        _distanceLevel.text = ChallengeManager.DistanceLevel.ToString();
        _distanceValue.text = "Need Distance: " + ChallengeManager.GetDistanceLevelValue();
        _scoreLevel.text = ChallengeManager.ScoreLevel.ToString();
        _scoreValue.text = "Need Score: " + ChallengeManager.GetScoreLevelValue();
        // AppOnline is updated only when the last quit is later than it. On a first run both
        // values are 0, so nothing is written.
        if (appOnline < lastOnline)
        {
            Debug.Log("App Online " + DateTime.Now);
            PlayerPrefs.SetString("AppOnline", DateTime.Now.ToBinary().ToString());
        }
        // On iOS the IosAppId field is required. On Android the running app's identifier is used.
        // On any other platform, such as the editor, the AndroidAppId field fills the
        // Android-style URL.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!string.IsNullOrEmpty(IosAppId))
                _ratingUrl = IosRatingUri.Replace("{0}", IosAppId);
            else
                Debug.LogWarning("Please set iOSAppID variable");
        }
        else if (Application.platform == RuntimePlatform.Android)
            _ratingUrl = AndroidRatingUri.Replace("{0}", Application.identifier);
        else if (!string.IsNullOrEmpty(AndroidAppId))
            _ratingUrl = AndroidRatingUri.Replace("{0}", AndroidAppId);
        else
            Debug.LogWarning("Please set AndroidAppId variable");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape shows or hides the quit confirmation panel, so a second press hides it again.
            ComfirmQuitPanel.SetActive(!ComfirmQuitPanel.activeSelf);
        }
    }

    private void OnApplicationQuit()
    {
        Debug.Log("App Quit " + DateTime.Now);
        // Read by the next Start as LastOnline.
        PlayerPrefs.SetString("LastOnline", DateTime.Now.ToBinary().ToString());
    }
}
