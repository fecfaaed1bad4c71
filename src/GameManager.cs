/*
 * Central game controller: it reads the chosen play mode from PlayerPrefs and spawns the player.
 * It then runs a Start countdown, after which distance and speed advance each frame while Playing.
 * Deliveries, misses, revival, pause, restart and scene changes come in through the public On
 * methods. Each of these updates state first and then raises the matching event, so listener
 * components see the new state. GameState and PlayMode are static, so spawners and toggle scripts
 * read them directly. Game over settles the coin reward, stores it in PlayerPrefs and, in
 * challenge modes, fills the result canvas.
 */
using System;
using System.Collections;
using Controller;
using Extensions;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager>
{
    public delegate void GameManagerEventHandler();

    public event GameManagerEventHandler MenuToggleEvent;
    public event GameManagerEventHandler RevivalToggleEvent;
    public event GameManagerEventHandler RestartToggleEvent;
    public event GameManagerEventHandler ResumeToggleEvent;
    public event GameManagerEventHandler StartGameEvent;
    public event GameManagerEventHandler OpenHomeSceneEvent;

    public event GameManagerEventHandler OpenInventoryEvent;
    public event GameManagerEventHandler GameOverEvent;
    public event GameManagerEventHandler MissMailBoxEvent;
    public event GameManagerEventHandler CompleteMailBoxEvent;

    public float StartSpeed = 2f;
    /// <summary>
    /// Current scroll speed in distance units per second; reset to StartSpeed in InitArgument and
    /// raised only by UpdateSpeed.
    /// </summary>
    public float Speed { get; private set; }

    [Space(10f)]
    [Header("Challenge Elements")]
    [SerializeField]
    private Text _title;
    [SerializeField]
    private Text _message;
    [SerializeField]
    private Text _scoreDistance;
    [SerializeField]
    private Text _scoreDistanceValue;
    [SerializeField]
    private Text _earnCoin;
    [SerializeField]
    private Button _playAgainButton;
    [SerializeField]
    private Button _continueButton;
    [SerializeField]
    private Button _revivalChallengeButton;

    public GameObject MainCanvas;
    public GameObject MenuCanvas;
    public GameObject GameOverDefaultCanvas;
    public GameObject GameOverChallengeCanvas;
    public GameObject NotificationCanvas;
    public GameObject ButtonRevival;
    public GameObject[] PlayerPrefabs;

    [Space(10f)]
    public Text DistanceTextMainCanvas;
    public Text DistanceTextOverCanvas;
    public Text ScoreTextMainCanvas;
    public Text ScoreTextOverCanvas;
    public Text CoinText;

    public Joystick Joystick;
    public Button LeftFireBtn;
    public Button RightFireBtn;

    /// <summary>
    /// Distance thresholds per difficulty index: once Distance passes the entry at
    /// CurrentDifficult, UpdateSpeed ramps speed and moves to the next index; the last entry has no
    /// effect on the outcome.
    /// </summary>
    public int[] ListCoinDifficult = new[]
    {
        20,
        50,
        100,
        200,
        500,
        800,
        1200,
        1500,
        2000,
        3000
    };

    /// <summary>
    /// Must be a valid index into ListCoinDifficult, because UpdateSpeed reads that entry on every
    /// Playing frame.
    /// </summary>
    public int StartDifficult;

    public bool DieWhenMissOverMax = true;

    public int MaxMissMailBox = 5;

    [Tooltip("Set -1 to turn on revival unlimited, 0 to turn off revival")]
    public int MaxRevivalTime = 3;

    public float StartTime = 2f;
    public float TimePerThrowPaper = 0.5f;
    /// <summary>
    /// Normal-mode reward divisors: one coin per DistancePerCoin units and one per ScorePerCoin
    /// points, so 0.5 means two coins per delivered mailbox.
    /// </summary>
    public float DistancePerCoin = 100f;
    public float ScorePerCoin = 0.5f;

    public AudioSource SoundEffect;

    public Image FadeImage;
    public Animator FadeAnim;

    /// <summary>
    /// Spawners inset these bounds by half a car's collider width so cars stay inside.
    /// </summary>
    public Vector2 LimitMoveHorizontal = new Vector2(-5.3f, 5.3f);
    /// <summary>
    /// Spawners use only the top bound, placing cars 3 units above it.
    /// </summary>
    public Vector2 LimitMoveVertical = new Vector2(-6.2f, 6.2f);

    /// <summary>
    /// Mailboxes, trash and sewers spawn at this y; mailboxes and trash pick +x or -x at random.
    /// </summary>
    public Vector2 SpawnMailBoxPosition = new Vector2(6.24f, 8f);

    [HideInInspector] public GameObject UsedGameOverCanvas;

    /// <summary>
    /// Set on game over and cleared on revival; while set, Update stops advancing even if the state
    /// is still Playing.
    /// </summary>
    private bool _isGameOver;
    /// <summary>
    /// Keeps SpawnPlayer from creating a second player if it runs again.
    /// </summary>
    private bool _isSpawnPlayer;

    /// <summary>
    /// Counts consecutive misses; a delivered mailbox or a revival resets it.
    /// </summary>
    private int _currentMissMailBox;
    private int _currentRevival;

    private int _difficult = 0;
    public int CurrentDifficult
    {
        get { return _difficult; }
    }

    private float _distance = 0;
    private float Distance
    {
        get { return _distance; }
        set
        {
            _distance = value;
            // In Score challenges the distance label shows the scene number instead, so it is left
            // untouched.
            if (PlayMode == PlayMode.Score)
                return;
            DistanceTextMainCanvas.text = "Distance\n" + (int)_distance + " m";
            DistanceTextOverCanvas.text = (int)_distance + "M";
        }
    }

    private int _score = 0;
    private int Score
    {
        get { return _score; }
        set
        {
            _score = value;
            // In Distance challenges the score label shows the scene number instead, so it is left
            // untouched.
            if (PlayMode == PlayMode.Distance)
                return;
            ScoreTextMainCanvas.text = "Score\n" + _score;
            ScoreTextOverCanvas.text = _score.ToString();
        }
    }

    private int _coin;
    private int Coin
    {
        get { return _coin; }
        set
        {
            _coin = value;
            CoinText.text = "x" + Coin;
        }
    }

    /// <summary>
    /// Target and reward of the current challenge, loaded in GetPlayMode; unused in Normal mode.
    /// </summary>
    private int _scoreLevelValue;
    private int _scoreLevelCoin;

    private int _distanceLevelValue;
    private int _distanceLevelCoin;

    /// <summary>
    /// Static so spawners and toggle scripts can read the state without a reference; assigned only
    /// inside this class.
    /// </summary>
    public static GameState GameState { get; private set; }
    public static PlayMode PlayMode { get; private set; }

    private void Start()
    {
        // Order matters: GetPlayMode must set PlayMode and UsedGameOverCanvas before InitArgument,
        // whose setters check PlayMode, and before OnStartGameEvent hides that canvas.
        SpawnPlayer();
        GetPlayMode();
        InitArgument();

        // Written to the backing field after InitArgument, so the stored value replaces the zero
        // without refreshing the distance labels.
        _distance = PlayerPrefs.GetInt("Distance", 0);

        OnStartGameEvent();
    }

    private void SpawnPlayer()
    {
        if (_isSpawnPlayer)
            return;

        _isSpawnPlayer = true;
        var skinIndex = SkinController.SelectedSkin;
        // SelectedSkin is treated as 1-based: with three prefabs, skin 2 gives index 1 and skin 5
        // falls back to index 0.
        var pPlayer = Instantiate(PlayerPrefabs[skinIndex > PlayerPrefabs.Length ? 0 : skinIndex - 1]);
        // The fire buttons are wired to the spawned player's PlayerController, so they act on this
        // instance.
        LeftFireBtn.onClick.AddListener(pPlayer.GetComponent<PlayerController>().LeftFire);
        RightFireBtn.onClick.AddListener(pPlayer.GetComponent<PlayerController>().RightFire);
    }

    private void GetPlayMode()
    {
        // Any stored value other than Score or Distance, including none, means free play with the
        // default game-over canvas.
        switch (PlayerPrefs.GetString("PlayMode", string.Empty))
        {
            case "Score":
                PlayMode = PlayMode.Score;
                UsedGameOverCanvas = GameOverChallengeCanvas;

                _scoreLevelValue = ChallengeManager.GetScoreLevelValue();
                _scoreLevelCoin = ChallengeManager.GetScoreCoin();
                DistanceTextMainCanvas.text = "Scene\n" + ChallengeManager.ScoreLevel;
                break;
            case "Distance":
                PlayMode = PlayMode.Distance;
                UsedGameOverCanvas = GameOverChallengeCanvas;

                _distanceLevelValue = ChallengeManager.GetDistanceLevelValue();
                _distanceLevelCoin = ChallengeManager.GetDistanceCoin();
                ScoreTextMainCanvas.text = "Scene\n" + ChallengeManager.DistanceLevel;
                break;
            default:
                PlayMode = PlayMode.Normal;
                UsedGameOverCanvas = GameOverDefaultCanvas;
                break;
        }
    }

    private void InitArgument()
    {
        _difficult = StartDifficult;
        Speed = StartSpeed;

        _currentMissMailBox = 0;
        _currentRevival = 0;
        Distance = 0;
        Score = 0;
        Coin = 0;
    }

    private void Update()
    {
        // Nothing advances during the Start countdown or a pause, or once game over is flagged,
        // even before the state becomes Over.
        if (GameState != GameState.Playing || _isGameOver)
            return;

        UpdateDistance();
        UpdateSpeed();

        // The challenge end is checked after this frame's distance is added; OnGameOverEvent then
        // decides win or loss with the same comparison.
        switch (PlayMode)
        {
            case PlayMode.Distance:
                if (Distance >= _distanceLevelValue)
                {
                    OnGameOverEvent();
                }
                break;
            case PlayMode.Score:
                if (Score >= _scoreLevelValue)
                {
                    OnGameOverEvent();
                }
                break;
        }
    }

    private void HideAllCanvas()
    {
        MainCanvas.SetActive(false);
        MenuCanvas.SetActive(false);
        UsedGameOverCanvas.SetActive(false);
        NotificationCanvas.SetActive(false);
    }

    private void SetupGameInPlaying()
    {
        // In the Start state distance holds still while SpawnEnemy runs its start timer and every
        // canvas stays hidden.
        GameState = GameState.Start;
        HideAllCanvas();
        NotificationCanvas.SetActive(false);
        StartCoroutine(WaitForPlaying());
    }

    /// <summary>
    /// After StartTime seconds this switches to Playing and shows the HUD; Update starts moving
    /// distance from then on.
    /// </summary>
    private IEnumerator WaitForPlaying()
    {
        yield return new WaitForSeconds(StartTime);
        GameState = GameState.Playing;
        MainCanvas.SetActive(true);
    }

    private void UpdateSpeed()
    {
        // Ramping happens only once Distance has passed the threshold for the current difficulty,
        // and stops at the last index.
        if (!(Distance > ListCoinDifficult[_difficult]) || _difficult >= ListCoinDifficult.Length - 1)
            return;

        // Speed grows by 1 per second until it exceeds difficulty + StartSpeed + 1, and then the
        // next threshold applies. Example with StartSpeed 2: after 20 m speed climbs from 2 to
        // just above 3, difficulty becomes 1, and the next ramp waits until 50 m and is capped
        // just above 4.
        if (Speed > _difficult + StartSpeed + 1)
            _difficult++;
        else
            Speed += Time.deltaTime;
    }

    private void UpdateDistance()
    {
        // Scaled by frame time: at speed 2 and 60 fps each frame adds about 0.033.
        Distance += Speed * Time.deltaTime;
    }

    public void OnMenuToggleEvent()
    {
        // The state is set before the event is raised, so pause and menu listeners freeze time and
        // show the menu.
        GameState = GameState.Pause;
        if (MenuToggleEvent != null)
            MenuToggleEvent();
    }

    public void OnRestartToggleEvent()
    {
        var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        // Reloads the active scene by name after the fade; listeners are raised at once, before
        // the load happens.
        StartCoroutine(LoadSceneFading(scene.name));
        if (RestartToggleEvent != null)
            RestartToggleEvent();
    }

    public void OnStartGameEvent()
    {
        SetupGameInPlaying();
        if (StartGameEvent != null)
            StartGameEvent();
    }

    public void OnGameOverEvent()
    {
        // Set first so Update stops immediately. The reward block runs only from Playing, so a
        // later call, such as a miss after the end, only re-raises the event.
        _isGameOver = true;
        if (GameState == GameState.Playing)
        {
            switch (PlayMode)
            {
                case PlayMode.Normal:
                    // Example: 250 m with DistancePerCoin 100 gives 2, and score 3 with
                    // ScorePerCoin 0.5 gives 6, so 8 coins. With EarnCoin 25 the bonus is
                    // (int)(8*25/100) = 2, making Coin 10.
                    var tmpCoin = (int)(Distance / DistancePerCoin) + (int)(Score / ScorePerCoin);
                    var tmpBonus = (int)(tmpCoin * InventoryManager.EarnCoin / 100f);
                    Debug.Log("Bonus Coin " + tmpBonus);
                    Coin = tmpCoin + tmpBonus;
                    // Overwrites the total that the Coin setter just wrote, showing base and bonus
                    // separately, as in x8 + 2.
                    CoinText.text = "x" + tmpCoin + " + " + tmpBonus;
                    break;
                case PlayMode.Score:
                    // A win pays the fixed challenge reward; a loss pays nothing and shows the
                    // score reached.
                    if (Score >= _scoreLevelValue)
                    {
                        Coin = _scoreLevelCoin;
                        SetUpGameOverChallengeCanvas(true, true, _scoreLevelValue);

                    }
                    else
                    {
                        Coin = 0;
                        SetUpGameOverChallengeCanvas(false, true, Score);
                    }
                    break;
                case PlayMode.Distance:
                    if (Distance >= _distanceLevelValue)
                    {
                        Coin = _distanceLevelCoin;
                        SetUpGameOverChallengeCanvas(true, false, _distanceLevelValue);
                    }
                    else
                    {
                        Coin = 0;
                        SetUpGameOverChallengeCanvas(false, false, (int)Distance);
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The run's coins are added to the stored total before the state changes to Over.
            var playerCoin = PlayerPrefs.GetInt("PlayerCoin", 0);
            playerCoin += Coin;
            PlayerPrefs.SetInt("PlayerCoin", playerCoin);

            // Over is set before GameOverEvent, so toggle listeners show the game-over canvas and
            // stop time.
            GameState = GameState.Over;
        }

        if (GameOverEvent != null)
            GameOverEvent();
    }

    public void OnResumeToggleEvent()
    {
        GameState = GameState.Playing;
        if (ResumeToggleEvent != null)
            ResumeToggleEvent();
    }

    private IEnumerator LoadSceneFading(string scene)
    {
        // Resuming first sets Playing, so the TogglePause listener restores Time.timeScale to 1
        // before the fade runs.
        OnResumeToggleEvent();
        HideAllCanvas();
        FadeAnim.SetBool("Fade", true);
        FadeImage.enabled = true;
        // Waits until the fade image is fully opaque before switching scenes.
        yield return new WaitUntil(() => FadeImage.color.a == 1);
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }

    public void OnMissMailBoxEvent()
    {
        // The event fires before the counter increments, so listeners see the count from before
        // this miss.
        if (MissMailBoxEvent != null)
            MissMailBoxEvent();
        _currentMissMailBox++;
        NotificationCanvas.GetComponent<NotificaitonController>().OnNotifyEvent("Miss " + _currentMissMailBox + " Mail Box(es)");
        // With MaxMissMailBox 5, the fifth miss in a row ends the run when DieWhenMissOverMax is
        // set.
        if (_currentMissMailBox >= MaxMissMailBox && DieWhenMissOverMax)
            OnGameOverEvent();
    }

    public void OnCompleteMailBoxEvent()
    {
        // A delivery resets the miss streak, so only consecutive misses count toward the limit.
        _currentMissMailBox = 0;
        Score++;
        if (CompleteMailBoxEvent != null)
            CompleteMailBoxEvent();
    }

    public void OnRevivalToggleEvent()
    {
        _isGameOver = false;
        _currentRevival++;
        // With MaxRevivalTime 3 the button hides after the third revival; -1 never matches, so the
        // button stays.
        if (_currentRevival == MaxRevivalTime && MaxRevivalTime >= 0)
            ButtonRevival.SetActive(false);

        // Takes back the Coin value that game over credited, since the next game over credits the
        // whole run again.
        var playerCoin = PlayerPrefs.GetInt("PlayerCoin", 0);
        playerCoin -= Coin;
        PlayerPrefs.SetInt("PlayerCoin", playerCoin);

        GameState = GameState.Playing;
        _currentMissMailBox = 0;
        // Also raises ResumeToggleEvent, so menu and pause listeners restore the HUD and time
        // scale alongside the revival listeners.
        OnResumeToggleEvent();
        if (RevivalToggleEvent != null)
            RevivalToggleEvent();
    }

    public void OnOpenInventoryEvent()
    {
        StartCoroutine(LoadSceneFading("Inventory"));
        if (OpenInventoryEvent != null)
            OpenInventoryEvent();
    }

    public void OnOpenHomeSceneEvent()
    {
        StartCoroutine(LoadSceneFading("Home"));
        if (OpenHomeSceneEvent != null)
            OpenHomeSceneEvent();
    }

    public void SetUpGameOverChallengeCanvas(bool isWin, bool isScoreChallenge, int scoreOrDistance)
    {
        _title.text = isWin ? "You Won" : "You Lose";
        // The level number is read before the increment below, so the message names the scene just
        // completed.
        _message.text = isWin ? "Complete Scene " + (isScoreChallenge ? ChallengeManager.ScoreLevel : ChallengeManager.DistanceLevel) : "Not Complete Mission";
        _scoreDistance.text = isScoreChallenge ? "Score:" : "Distance:";
        _scoreDistanceValue.text = scoreOrDistance.ToString();
        // The reward text is also read from ChallengeManager before the level advances.
        _earnCoin.text = "x" + (isWin ? isScoreChallenge ? ChallengeManager.GetScoreCoin().ToString() : ChallengeManager.GetDistanceCoin().ToString() : "0");

        // A loss offers replay and revival; a win offers only continue.
        _playAgainButton.gameObject.SetActive(!isWin);
        _revivalChallengeButton.gameObject.SetActive(!isWin);
        _continueButton.gameObject.SetActive(isWin);

        // Only a win advances the matching challenge level.
        if (isScoreChallenge && isWin)
            ChallengeManager.ScoreLevel++;

        if (!isScoreChallenge && isWin)
            ChallengeManager.DistanceLevel++;
    }

    public void OnContinueChallenge()
    {
        // The level has already gone up, so reloading plays the next challenge scene.
        OnRestartToggleEvent();
    }
}
