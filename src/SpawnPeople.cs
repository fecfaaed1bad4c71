/*
 * Spawns random person prefabs as children of this object at one of two x positions, above
 * GameManager's vertical move limit. In the Start state it spawns every StartTime seconds. While
 * Playing, it waits a new random interval between the min and max after each spawn. In other
 * states the timer stops.
 */
using UnityEngine;

public class SpawnPeople : MonoBehaviour
{
    public GameObject[] ListPersonPrefab;
    public Vector2 SpawnPositionX;
    private float _timeWaitForSpawn;
    private float _currentTime;
    [SerializeField]
    private float _timeWaitForSpawnMax = 5f;
    [SerializeField]
    private float _timeWaitForSpawnMin = 2f;

    private void Start()
    {
        _timeWaitForSpawn = Random.Range(_timeWaitForSpawnMin, _timeWaitForSpawnMax);
    }

    private void Update()
    {
        // Other states return before the timer moves on, so paused time is not counted.
        if (GameManager.GameState != GameState.Start && GameManager.GameState != GameState.Playing)
            return;
        _currentTime += Time.deltaTime;
        switch (GameManager.GameState)
        {
            case GameState.Start:
                if (_currentTime < Extensions.Singleton<GameManager>.Instance.StartTime)
                    break;
                Spawn();
                _currentTime = 0.0f;
                break;
            case GameState.Playing:
                if (_currentTime < _timeWaitForSpawn)
                    break;
                Spawn();
                _currentTime = 0.0f;
                break;
        }
    }

    private void Spawn()
    {
        // Random.Range with ints leaves out the upper bound, so every index in the array can be
        // picked.
        GameObject personPrefab = ListPersonPrefab[Random.Range(0, ListPersonPrefab.Length)];
        // Random.Range(0, 2) gives 0 or 1, so each side has even odds; y is 3 units above the
        // upper vertical limit.
        Vector2 spawnPosition = new Vector2(Random.Range(0, 2) == 1 ? SpawnPositionX.x : SpawnPositionX.y, Extensions.Singleton<GameManager>.Instance.LimitMoveVertical.y + 3f);
        Instantiate(personPrefab, spawnPosition, Quaternion.identity, transform);
        // The next Playing interval is drawn fresh after every spawn, including spawns made during
        // Start.
        _timeWaitForSpawn = Random.Range(_timeWaitForSpawnMin, _timeWaitForSpawnMax);
    }
}
