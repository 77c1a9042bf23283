/*
 * Keeps the player's gold as a scene singleton. Every _timeGoldChange seconds, Update adds passive
 * income and, while an infection timer runs, takes the stacked drain; it raises Lose when gold
 * cannot cover the drain. When gold passes the goal from StartLv, it raises the goal by 5000,
 * lowers StartLv.GeneratomEnemy by 0.2 and raises Win. Enemies call VirusInfection or VirusAtack
 * when they arrive, and both Damage overloads spawn the _audio prefab to play a clip.
 */
using UnityEngine;
using UnityEngine.Events;

public class Player : SingletonBase<Player>
{
    [SerializeField]
    int _countGenerateGoldPerSecond;
    [SerializeField]
    int _countGold;
    [SerializeField]
    int _countCard;
    [SerializeField]
    int _lvlAntiVirus;
    [SerializeField]
    bool _statusVirus;
    [SerializeField]
    int _countTakesGoldPerSecond;
    [SerializeField]
    private ShowTextChangeGold _showTextChangeGoldAdd;
    [SerializeField]
    private ShowTextChangeGold _showTextChangeGoldRemove;
    [SerializeField]
    private float _timeGoldChange;
    [SerializeField]
    private GameObject _audio;

    private Timer _timerGoldChange;
    private Timer _timerVirusInfection;

    public int _goldQuest = 20000;

    public UnityEvent Win;
    public UnityEvent Lose;


    void Start()
    {
        // The timer starts at the full interval, so the first payout comes after _timeGoldChange
        // seconds, not on the first frame.
        _timerGoldChange = new Timer(_timeGoldChange);

        _timerVirusInfection = new Timer(0f);
        // Replaces the inspector value of _goldQuest with the static goal that ContinueLv stored.
        _goldQuest = StartLv.GoldQuest;
    }

    void Update()
    {
        _timerGoldChange.RemoveTime(Time.deltaTime);
        _timerVirusInfection.RemoveTime(Time.deltaTime);

        if (_timerGoldChange.IsFinished)
        {
            AddGold(_countGenerateGoldPerSecond);
            // Once the infection has run out, the drain is reset to 0 at the next tick.
            if (_timerVirusInfection.IsFinished)
            {
                _countTakesGoldPerSecond = 0;
            }
            else
            {
                // RemoveGold leaves gold unchanged when it would go negative, so each later tick
                // raises Lose again while the drain is larger than the gold.
                if (!RemoveGold(_countTakesGoldPerSecond))
                {
                    Lose?.Invoke();
                    
                    Debug.Log("Вы проиграли");
                }
            }
            _timerGoldChange.Start(_timeGoldChange);
        }

        // The check runs every frame and is strictly greater-than. Raising both goals at once
        // stops Win from firing again next frame: with a goal of 20000, gold of 20001 triggers it
        // and the goal becomes 25000.
        if(_countGold > _goldQuest)
        {
            StartLv.GoldQuest += 5000;
            _goldQuest = StartLv.GoldQuest;
            
            StartLv.GeneratomEnemy -= 0.2f;

            Win?.Invoke();
        }
    }

    /// <summary>
    /// Infections stack while one runs: each adds its drain and restarts the one shared timer.
    /// </summary>
    public void VirusInfection(int gold, float time)
    {
        // Drain left over from an expired infection is dropped first. With 50 per tick active, an
        // infection of 30 makes 80; after expiry the same call makes 30.
        if (_timerVirusInfection.IsFinished)
        {
            _countTakesGoldPerSecond = 0;
        }
        _timerVirusInfection.Start(time);
        _countTakesGoldPerSecond += gold;
    }
    public void VirusAtack( int gold )
    {
        if (!RemoveGold(gold))
        {
            Lose?.Invoke();
            
            Debug.Log("Вы проиграли");
        }
    }

    public bool RemoveGold(int gold)
    {
        // Spending all the gold is allowed: 100 minus 100 leaves 0 and returns true.
        if (_countGold - gold < 0)
        {
            return false;
        }

        _countGold -= gold;
        _showTextChangeGoldRemove.StartShow(gold);
        return true;
    }
    public void AddGold(int gold)
    {
        _countGold += gold;
        _showTextChangeGoldAdd.StartShow(gold);
    }

    public int NowGold()
    {
        return _countGold;
    }

    public void Damage(AudioClip _audioDameg)
    {
        // The spawned object's AudioDameg component removes it after that component's own
        // serialized delay.
        GameObject _objDamag = Instantiate(_audio);
        AudioSource _audioSourse = _objDamag.GetComponent<AudioSource>();
        _audioSourse.clip = _audioDameg;
        _audioSourse.Play();

    }
    public void Damage(AudioClip _audioDameg, float _timer)
    {
        GameObject _objDamag = Instantiate(_audio);
        // AudioDameg reads _timerDead in its Start, which runs after Instantiate returns, so the
        // value set here is the one used.
        _objDamag.GetComponent<AudioDameg>()._timerDead = _timer;
        AudioSource _audioSourse = _objDamag.GetComponent<AudioSource>();
        _audioSourse.clip = _audioDameg;
        _audioSourse.Play();

    }
}
