/*
 * Spawns cars just above the top of the play area at random horizontal positions inside
 * GameManager's limits. During the Start countdown, one car appears once the timer reaches
 * StartTime. While Playing, a car appears every _timeWaitForSpawn seconds, sometimes as a pair
 * placed side by side. Spawned cars are parented to this object and kept in a list.
 */
using Boo.Lang;
using Extensions;
using UnityEngine;

public class SpawnEnemy : MonoBehaviour
{
    [SerializeField] private GameObject[] _carPrefabs;

    private float _currentTime;
    private List<GameObject> _listCarSpawned;

    [SerializeField] private float _timeWaitForSpawn = 2f;
    [SerializeField] private int _levelChangeSpawnTo2Enemies = 7;

    private void Start()
    {
        _listCarSpawned = new List<GameObject>();
    }

    private void Update()
    {
        // Only Start and Playing advance the timer, so pause and game over freeze spawning without
        // losing the elapsed time.
        if (GameManager.GameState != GameState.Start && GameManager.GameState != GameState.Playing)
            return;

        _currentTime += Time.deltaTime;

        switch (GameManager.GameState)
        {
            case GameState.Start:
                if (_currentTime >= Singleton<GameManager>.Instance.StartTime)
                {
                    Spawn();
                    _currentTime = 0;
                }
                break;
            case GameState.Playing:
                if (_currentTime >= _timeWaitForSpawn)
                {
                    // The integer overload excludes 10, so values run from 1 to 9 and a pair
                    // spawns one time in nine.
                    if (Random.Range(1, 10) == 1)
                        Spawn2Enemies();
                    else
                        Spawn();
                    _currentTime = 0;
                }
                break;
        }
    }

    private void Spawn()
    {
        var carPrefab = _carPrefabs[Random.Range(0, _carPrefabs.Length)];
        var colliderSize = carPrefab.GetComponent<BoxCollider2D>().size;
        // X is inset by half the collider width: with limits -5.3..5.3 and width 2 the range is
        // -4.3..4.3. Y is 3 units above the top bound.
        var spawnPosition = new Vector2(Random.Range(Singleton<GameManager>.Instance.LimitMoveHorizontal.x + colliderSize.x / 2, Singleton<GameManager>.Instance.LimitMoveHorizontal.y - colliderSize.x / 2),
            Singleton<GameManager>.Instance.LimitMoveVertical.y + 3f);

        _listCarSpawned.Add(Instantiate(carPrefab, spawnPosition, Quaternion.identity, transform));
    }

    private void Spawn2Enemies()
    {
        var carPrefab = _carPrefabs[Random.Range(0, _carPrefabs.Length)];
        var colliderSize = carPrefab.GetComponent<BoxCollider2D>().size;

        var spawnX = Random.Range(Singleton<GameManager>.Instance.LimitMoveHorizontal.x + colliderSize.x / 2, Singleton<GameManager>.Instance.LimitMoveHorizontal.y - colliderSize.x / 2);
        var spawnY = Singleton<GameManager>.Instance.LimitMoveVertical.y + 3f;

        _listCarSpawned.Add(Instantiate(carPrefab, new Vector2(spawnX, spawnY), Quaternion.identity, transform));

        var firstHalfWidth = colliderSize.x / 2;
        carPrefab = _carPrefabs[Random.Range(0, _carPrefabs.Length)];
        colliderSize = carPrefab.GetComponent<BoxCollider2D>().size;

        // The second car goes to the other side of the first. If the first is at x 3 and both are
        // 2 wide, its range is -4.3..1, so the two cars never overlap.
        if (spawnX > 0)
            spawnX = Random.Range(Singleton<GameManager>.Instance.LimitMoveHorizontal.x + colliderSize.x / 2, spawnX - firstHalfWidth - colliderSize.x / 2);
        else
            spawnX = Random.Range(spawnX + firstHalfWidth + colliderSize.x / 2, Singleton<GameManager>.Instance.LimitMoveHorizontal.y - colliderSize.x / 2);

        _listCarSpawned.Add(Instantiate(carPrefab, new Vector2(spawnX, spawnY), Quaternion.identity, transform));
    }

    private void DestroyAllCar()
    {
        foreach (var car in _listCarSpawned)
        {
            Destroy(car);
        }
    }

    private float GetTimeWaitForSpawn()
    {
        // Example: a wait of 2 with StartDifficult 5 gives 2*10/5 = 4 seconds.
        return _timeWaitForSpawn * 10 / Singleton<GameManager>.Instance.StartDifficult;
    }
}
