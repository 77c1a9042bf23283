/*
 * Spawns enemies on a repeating interval. Each Update counts down a timer, and when it finishes
 * the timer restarts and one enemy is created at the first point of a random path. That enemy is
 * given the path and a random enemy property.
 */
using UnityEngine;

public class SpawnerEnemy : MonoBehaviour
{
    [SerializeField] private EnemyProperty[] _enemyPropertyList; 
    [SerializeField] private Path[] _pathList; 
    [SerializeField] private int _countSpawnEnemy; 
    [SerializeField] private float _timeSpawnEnemy; 
    [SerializeField] private Enemy _enemyPrefab; 

    private Timer _timerSpawnEnemy;
    private void Start()
    {
        _timerSpawnEnemy = new Timer(0);

        // An inspector interval above 2 is replaced by the static value that StartLv writes in its
        // Start.
        if (_timeSpawnEnemy > 2)
        {
            _timeSpawnEnemy = StartLv.GeneratomEnemy;
        }
    }
    private void Update()
    {
        SpawnEnemy();
    }

    private void SpawnEnemy()
    {
        _timerSpawnEnemy.RemoveTime(Time.deltaTime);

        if (!_timerSpawnEnemy.IsFinished)
            return;

        _timerSpawnEnemy.Start(_timeSpawnEnemy);
        int rndomPath = Random.Range(0, _pathList.Length);
        int rndomEnemy = Random.Range(0, _enemyPropertyList.Length);
        Instantiate(_enemyPrefab, _pathList[rndomPath].Points[0].transform.position, Quaternion.identity)
            .SetProperty(_pathList[rndomPath],_enemyPropertyList[rndomEnemy]);
    }
}
