// What the tests share: a fresh start of the example's game before each test, typed commands,
// and the inspector's view of the scenes' fields. The tests share the engine's static state, so
// they run one at a time, and PlayerPrefs go to a file of the test run's own.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    [ModuleInitializer]
    internal static void OwnPrefs() => Environment.SetEnvironmentVariable("PLAYERPREFS", System.IO.Path.GetTempFileName());

    protected Play()
    {
        Application.Quit();
        Time.timeScale = 1;
        Game.Start();
    }

    protected static Player Player => Player.Instance;

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static object Get(object target, string field) => Game.Field(target, field).GetValue(target);
    protected static void Set(object target, string field, object value) => Game.Field(target, field).SetValue(target, value);

    /// <summary>Clicks Play with the default goal and difficulty; before the level's first frame its
    /// spawner and card buttons keep only the given kinds and the first path.</summary>
    protected static void Level(TypeEnemy enemy = TypeEnemy.TakeMoney, TypeCard card = TypeCard.destroyEnemy)
    {
        GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
        Only<EnemyProperty>("Spawner", "_enemyPropertyList", e => e.TypeEnemy == enemy);
        Only<Path>("Spawner", "_pathList", p => p.name == "Path1");
        Only<CardProperty>("FreeCard", "_cardProperty", c => c.TypeCard == card);
        Only<CardProperty>("BuyCard", "_cardProperty", c => c.TypeCard == card);
        Engine.Frame(Game.Step);
    }

    static void Only<T>(string name, string field, Func<T, bool> keep)
    {
        var component = GameObject.Find(name).GetComponent<MonoBehaviour>();
        Set(component, field, ((T[])Get(component, field)).Where(keep).ToArray());
    }

    protected static void WaitGone(GameObject target)
    {
        for (int i = 0; i < 600 && target != null; i++) Engine.Frame(Game.Step);
    }

    /// <summary>Runs frames up to the next change of gold and returns the change.</summary>
    protected static int Tick()
    {
        int gold = Player.NowGold();
        for (int i = 0; i < 100 && Player.NowGold() == gold; i++) Engine.Frame(Game.Step);
        return Player.NowGold() - gold;
    }
}
