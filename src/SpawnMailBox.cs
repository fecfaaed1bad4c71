/*
 * Spawns roadside objects at the top of the screen while the game is Playing. Mailboxes and trash
 * appear on the left or right at SpawnMailBoxPosition, and sewers at their own two x positions.
 * Each kind has its own timer, with a fresh random interval after every spawn. Mailboxes are
 * capped at _maxMailBox alive at once; each one reports its destruction through BoxController's
 * DestroyEvent, which frees a slot.
 */
using Boo.Lang;
using Controller;
using Extensions;
using UnityEngine;

public class SpawnMailBox : MonoBehaviour
{
    [SerializeField] private GameObject _mailboxPrefab;
    [SerializeField] private GameObject _trashPrefab;

    [SerializeField] private int _maxMailBox = 3;

    [SerializeField] private float _spawnTimeMax = 5f;
    [SerializeField] private float _spawnTimeMin = 1f;
    [SerializeField] private float _timeStartSpawn = 2f;

    private float _currentMailTime;
    private float _currentTrashTime;
    private int _currentAmountBoxes;
    private float _spawnMailTime;
    private float _spawnTrashTime;

    [Space(10f)]
    [Header("Sewers")]
    [SerializeField]
    private GameObject[] _sewers;
    [SerializeField]
    private float _spawnSewerTimeMax = 5f;
    [SerializeField]
    private float _spawnSewerTimeMin = 1f;
    [SerializeField]
    private Vector2 _spawnSewerPositionX = new Vector2(-4.54f, 4.5f);

    private float _currentSewerTime;
    private float _spawnSewerTime;

    private List<GameObject> _listObjSpawned;

    private void Start()
    {
        // Mailboxes and trash wait _timeStartSpawn for their first spawn. The sewer interval
        // starts at zero, so a sewer appears on the first Playing frame.
        _spawnMailTime = _timeStartSpawn;
        _spawnTrashTime = _timeStartSpawn;
        _listObjSpawned = new List<GameObject>();

    }

    private void Update()
    {
        if (GameManager.GameState != GameState.Playing && GameManager.GameState != GameState.Start)
            return;
        // Nothing spawns during the Start countdown, and the timers advance only in Playing.
        if (GameManager.GameState == GameState.Start)
            return;

        _currentMailTime += Time.deltaTime;
        _currentTrashTime += Time.deltaTime;
        _currentSewerTime += Time.deltaTime;

        if (GameManager.GameState == GameState.Playing)
        {
            // At the cap the mail timer keeps running, so a mailbox spawns as soon as one is
            // destroyed.
            if (_currentMailTime >= _spawnMailTime && _currentAmountBoxes < _maxMailBox)
            {
                SpawnMail();
            }
            if (_currentTrashTime >= _spawnTrashTime)
            {
                SpawnTrash();
            }
            if (_currentSewerTime >= _spawnSewerTime)
            {
                SpawnSewer();
            }
        }
    }

    private void SpawnMail()
    {
        if (_currentAmountBoxes > _maxMailBox)
            return;

        // Random.Range(0, 2) yields 0 or 1, so each side is equally likely; with the default x of
        // 6.24 the box goes to -6.24 or 6.24.
        var spawnX = Random.Range(0, 2) == 0
            ? -Singleton<GameManager>.Instance.SpawnMailBoxPosition.x
            : Singleton<GameManager>.Instance.SpawnMailBoxPosition.x;

        var mailBox = Instantiate(_mailboxPrefab,
            new Vector2(spawnX, Singleton<GameManager>.Instance.SpawnMailBoxPosition.y),
            Quaternion.identity, transform);
        // This subscription is what lowers the live count; without it the cap would fill and mail
        // spawning would stop.
        mailBox.GetComponent<BoxController>().DestroyEvent += OnDestroyBox;

        _currentMailTime = 0;
        _currentAmountBoxes++;
        // The float overload of Random.Range is used, so with the defaults the next interval is
        // any value from 1 to 5 seconds.
        _spawnMailTime = Random.Range(_spawnTimeMin, _spawnTimeMax);
        _listObjSpawned.Add(mailBox);
    }

    private void SpawnTrash()
    {
        var spawnX = Random.Range(0, 2) == 0
            ? -Singleton<GameManager>.Instance.SpawnMailBoxPosition.x
            : Singleton<GameManager>.Instance.SpawnMailBoxPosition.x;

        var trash = Instantiate(_trashPrefab,
            new Vector2(spawnX, Singleton<GameManager>.Instance.SpawnMailBoxPosition.y),
            Quaternion.identity, transform);
        // Trash on the right side is mirrored; sewers use the opposite rule and flip on the left.
        trash.GetComponent<SpriteRenderer>().flipX = spawnX > 0;

        _currentTrashTime = 0;
        _spawnTrashTime = Random.Range(_spawnTimeMin, _spawnTimeMax);
        _listObjSpawned.Add(trash);
    }

    private void SpawnSewer()
    {
        // Sewer x comes from its own pair rather than a mirrored value: -4.54 or 4.5 by default.
        var spawnX = Random.Range(0, 2) == 0
            ? _spawnSewerPositionX.x
            : _spawnSewerPositionX.y;

        var sewer = Instantiate(_sewers[Random.Range(0, _sewers.Length)],
            new Vector2(spawnX, Singleton<GameManager>.Instance.SpawnMailBoxPosition.y),
            Quaternion.identity, transform);
        sewer.GetComponent<SpriteRenderer>().flipX = spawnX < 0;
        _currentSewerTime = 0;
        _spawnSewerTime = Random.Range(_spawnSewerTimeMin, _spawnSewerTimeMax);
        _listObjSpawned.Add(sewer);
    }

    private void OnDestroyBox()
    {
        // Only mailboxes are counted; trash and sewers have no cap.
        _currentAmountBoxes--;
    }

    private void DestroyAllObj()
    {
        foreach (var obj in _listObjSpawned)
        {
            Destroy(obj);
        }
    }
}
