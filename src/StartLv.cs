/*
 * Holds level settings, a gold goal and an enemy spawn interval, in static fields so other scripts
 * can read them. StartSettingsLv, run from Start, copies the serialized values into the statics,
 * and LoadSettingsLv copies the statics back.
 */
using UnityEngine;

public class StartLv : SingletonBase<StartLv>
{
    public static StartLv instance;

    [SerializeField] private int _goldQuest = 20000;
    [SerializeField] private float _generatomEnemy = 5;

    public static int GoldQuest;
    public static float GeneratomEnemy;

    public void StartSettingsLv()
    {
        GoldQuest = _goldQuest;
        GeneratomEnemy = _generatomEnemy;
    }
    public void LoadSettingsLv()
    {
        _goldQuest = GoldQuest;
        _generatomEnemy = GeneratomEnemy;
    }

    private void Start()
    {
        StartSettingsLv();
    }

    private void notDestroy()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
