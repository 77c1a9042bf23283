/*
 * Moves an enemy along a Path's points and hurts the player when it reaches the last one.
 * SetProperty loads its stats, sprites and sounds from an EnemyProperty. Update counts down two
 * Timers, moves the enemy only while the stop timer is finished, and lets SwithTarget change the
 * target index once the enemy is within 40 units. Cards call StopTime to freeze it and ForwardMove
 * to send it back toward earlier points; when the backward timer ends, the direction flag is
 * cleared and the index steps forward again.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    Path _path;

    [SerializeField]
    private SpriteRenderer _spriteView;
    [SerializeField]
    private SpriteRenderer _spriteStroke;
    [SerializeField]
    private SpriteRenderer _spriteViewModel;
    [SerializeField]
    private AudioSource _audioStart;
    [SerializeField]
    private AudioSource _audioStep;
    [SerializeField]
    private AudioClip _audioDamag;

    /// <summary>
    /// _speedMove and _currentSpeedMove are both set from MoveSpeed, and only _currentSpeedMove
    /// drives movement.
    /// </summary>
    private float _speedMove;

    private float _currentSpeedMove;

    private TypeEnemy _typeEnemy;

    private float _timerRemoveGold;
    private int _removeGold;

    private Transform[] _pointsPath;

    private int _pointIndex;

    private Timer _timerDebufStop;
    private Timer _timerDebufForward;

    /// <summary>
    /// True while the enemy walks back toward earlier points; in that state SwithTarget lowers the
    /// index instead of raising it.
    /// </summary>
    private bool _isPathforward;
    void Start()
    {
        // Start re-reads _path and resets the index, so by then _path must come from SetProperty
        // or from the inspector.
        _pointsPath = _path.Points;
        _pointIndex = 0;

        // Both timers start at 0, so they are finished and the enemy moves from its first frame.
        _timerDebufStop = new Timer(0f);
        _timerDebufForward = new Timer(0f);

        _currentSpeedMove = _speedMove;
    }


    void Update()
    {
        _timerDebufStop.RemoveTime(Time.deltaTime);
        _timerDebufForward.RemoveTime(Time.deltaTime);

        // The step sound, paused by StopTime, starts again here once the stop timer has run out.
        if (_timerDebufStop.IsFinished)
        {
            MovementToPath();

            if (!_audioStep.isPlaying)
            {
                _audioStep.Play();
            }
        }


        // Ending the backward phase steps the index forward once, so the enemy turns back toward
        // the later points.
        if (_timerDebufForward.IsFinished && _isPathforward)
        {
            _isPathforward = false;
            _pointIndex++;
        }

        // This runs even while the enemy is stopped; since it does not move then, the index only
        // changes if it is already within 40 units of its target.
        SwithTarget();
    }

   
    private void MovementToPath()
    {
        transform.position = Vector3.MoveTowards(transform.position,
                _pointsPath[_pointIndex].position,
                _currentSpeedMove * Time.deltaTime);
    }
    

    private void SwithTarget()
    {
        // 40 units is the arrival radius: an enemy 39 units from its point counts as arrived and
        // retargets in the same frame.
        if (Vector3.Magnitude(transform.position - _pointsPath[_pointIndex].position) > 40f)
        {
            return;
        }

        // At the last point, InfectsVirus starts a gold drain over time and TakeMoney takes gold
        // at once. In both cases a damage sound plays and the enemy is destroyed.
        if (_pointIndex == _pointsPath.Length - 1)
        {
            if (_typeEnemy == TypeEnemy.InfectsVirus)
            {
                Player.Instance.VirusInfection(_removeGold, _timerRemoveGold);
            }
            if (_typeEnemy == TypeEnemy.TakeMoney)
            {
                Player.Instance.VirusAtack(_removeGold);
            }
            Player.Instance.Damage(_audioDamag);
            Destroy(gameObject);
            return;
        }

        if (_isPathforward)
        {
            // Backward movement stops at index 0, and the enemy waits at the first point until the
            // backward timer ends.
            if (_pointIndex != 0)
            {
                _pointIndex--;
            }
        }
        else
        {
            _pointIndex++;
        }

    }

    public void SetProperty(Path path, EnemyProperty enemyProperty)
    {
        
        _path = path;
        _spriteView.color = enemyProperty.ColorEnemy;
        _spriteViewModel.sprite = enemyProperty.SpriteView;
        _speedMove = enemyProperty.MoveSpeed;
        _currentSpeedMove = _speedMove;
        _pointsPath = path.Points;
        _pointIndex = 0;
        _removeGold = enemyProperty.TakeGold;
        _timerRemoveGold = enemyProperty.TimeTakeGold;
        _typeEnemy = enemyProperty.TypeEnemy;
        _audioStart.clip = enemyProperty.AudioAdd;
        _audioStep.clip = enemyProperty.AudioStep;
        _audioDamag = enemyProperty.AudioDamag;

        _audioStart.Play();
        _audioStep.Play();
    }

    public void Locked()
    {
        _spriteStroke.enabled = true;
    }
    public void UnLocked()
    {
        _spriteStroke.enabled = false;
    }

    public void StopTime(float time)
    {
        _audioStep.Pause();
        _timerDebufStop.Start(time);
    }

    public void ForwardMove(float time)
    {
        _timerDebufForward.Start(time);

        // Lowering the index at once turns the enemy toward the point it just passed.
        if (_pointIndex != 0)
        {
            _pointIndex--;
        }

        // The flag is toggled, not set, so a second ForwardMove while one is active turns the
        // enemy forward again.
        SwithPath();
    }

    public void SwithPath()
    {
        _isPathforward = !_isPathforward;
    }
}
