// One short test for each thing a player does, through the example's scenes as a user plays them.
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests that do not call Level begin in the main menu, as the first test checks.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StartOpensTheMainMenu()
    {
        Assert.NotNull(GameObject.Find("Play"));
        // Play exists and Player does not, which tells the menu apart from the level.
        Assert.Null(GameObject.Find("Player"));
    }

    [Fact]
    public void MenuButtonAnimatesUnderThePointerAndExitQuits()
    {
        var animator = Find<Animator>("Play");
        Run("hover Play");
        Assert.True(animator.GetBool("On"));
        // Leave clears the bool that hover set, and Exit ends play.
        Run("leave Play", "click Exit");
        Assert.False(animator.GetBool("On"));
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void NewLevelTakesTheGoalAndTheDifficulty()
    {
        // Time is stopped first so the check below proves that starting the level runs time again.
        Time.timeScale = 0;
        // Difficulty 1 is what turns the level's 5 s spawn interval into 2 s.
        Run("type Goal 7000", "slide Difficulty 1", "click Play");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(7000, Player._goldQuest);
        Assert.Equal(2f, (float)Get(Find<SpawnerEnemy>("Spawner"), "_timeSpawnEnemy"));
    }

    [Fact]
    public void GoldGrowsEveryIntervalAndEachGainRisesAndFades()
    {
        Level();
        // The first tick adds exactly the 50 that Level gives as gold per interval.
        Assert.Equal(50, Tick());
        Run("wait 0.1");
        Assert.Equal(Player.NowGold().ToString(), Find<Text>("Gold").text);
        var gain = Find<TextMeshProUGUI>("GoldAdd");
        float alpha = gain.alpha, y = gain.transform.position.y;
        Run("wait 0.5");
        // After half a second the gain still shows 50 while it fades and rises.
        Assert.Equal("50 р.", gain.text);
        Assert.True(gain.alpha < alpha && gain.transform.position.y > y);
    }

    [Fact]
    public void TakeMoneyEnemyWalksItsPathAndTakesItsGoldAtTheEnd()
    {
        Level(TypeEnemy.TakeMoney);
        var enemy = GameObject.Find("Enemy(Clone)");
        var path = (Path)Get(enemy.GetComponent<Enemy>(), "_path");
        Assert.Equal(path.Points[0].position, enemy.transform.position);
        Run("wait 1");
        Assert.True(enemy.transform.position.x > path.Points[0].position.x);
        // Index 1 is the step sound, the second AudioSource that Level adds to the enemy.
        Assert.True(enemy.GetComponents<AudioSource>()[1].isPlaying);
        WaitGone(enemy);
        Assert.Equal("300 р.", Find<TextMeshProUGUI>("GoldRemove").text);
        var sound = GameObject.Find("DamageSound(Clone)");
        Assert.NotNull(sound);
        // Wait 21 runs 420 frames plus one; comparing with == uses Unity's overload, which reports
        // a destroyed object as null, unlike Assert.Null on the reference.
        Run("wait 21");
        Assert.True(sound == null);
    }

    [Fact]
    public void GoldAboveTheGoalWinsStopsTimeAndRaisesTheGoal()
    {
        Level();
        Set(Player, "_countGold", 5000);
        // 5000 is above the goal, so one tick is enough to win.
        Tick();
        Assert.NotNull(GameObject.Find("Win"));
        Assert.Null(GameObject.Find("Lose"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(10000, StartLv.GoldQuest);
        // The last argument is the precision in decimal places.
        Assert.Equal(9.8f, StartLv.GeneratomEnemy, 3);
        Run("click Win/Menu");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(GameObject.Find("Play"));
    }

    [Fact]
    public void FreeCardFillsTheFirstSlotThenLocksWhileItsTimerEmpties()
    {
        Level(card: TypeCard.stopEnemy);
        var button = Find<Button>("FreeCard");
        var timer = Find<Image>("FreeCard/Timer");
        // The second click lands while the button is locked, so only Slot1 fills.
        Run("click FreeCard", "click FreeCard");
        Assert.Equal("Stop", Find<TextMeshProUGUI>("Slot1/Card(Clone)/Title").text);
        Assert.Null(GameObject.Find("Slot2/Card(Clone)"));
        Assert.False(button.interactable);
        // With the two click frames, about 2.55 s of the 5 s timer have passed, so fill lies near
        // half; the next wait takes it a little past 5 s.
        Run("wait 2.4");
        Assert.InRange(timer.fillAmount, 0.4f, 0.6f);
        Run("wait 2.5");
        Assert.True(button.interactable);
        Assert.Equal(0, timer.fillAmount);
    }

    [Fact]
    public void BuyingTakesThePriceAddsACardAndThePriceRisesThenFallsBack()
    {
        Level();
        var button = Find<Button>("BuyCard");
        var price = Find<Text>("BuyCard/Price");
        Assert.True(button.interactable);
        // Buying at 100 with the starting 100 gold leaves 0, and the shown price rises to 149
        // until the 10 s timer ends.
        Run("click BuyCard");
        Assert.Equal(0, Player.NowGold());
        Assert.NotNull(GameObject.Find("Slot1/Card(Clone)"));
        Assert.Equal("149", price.text);
        Assert.False(button.interactable);
        Run("wait 10");
        Assert.Equal("100", price.text);
        Assert.True(button.interactable);
    }

    [Fact]
    public void DestroyCardDroppedOnAnEnemyRemovesItWithItsSoundAndFreesTheSlot()
    {
        Level(card: TypeCard.destroyEnemy);
        var enemy = GameObject.Find("Enemy(Clone)");
        // Point (0, 500) is the start of Path1.
        Run("click FreeCard", "drag Slot1/Card(Clone) 0 500");
        Assert.True(enemy == null);
        Assert.Null(GameObject.Find("Slot1/Card(Clone)"));
        // After the destroy the damage sound object plays the clip named "card".
        Assert.Equal("card", Find<AudioSource>("DamageSound(Clone)").clip.name);
        // The slot freed by the drop is filled again once the 5 s timer allows another free card.
        Run("wait 5", "click FreeCard");
        Assert.NotNull(GameObject.Find("Slot1/Card(Clone)"));
    }

    [Fact]
    public void EnemyBestiaryStepsThroughTheEnemiesAndWrapsAtBothEnds()
    {
        // Thief's time of 0 is shown as a single space.
        Assert.Equal(("Thief", " "), (Find<Text>("EnemyName").text, Find<Text>("EnemyTime").text));
        Run("click EnemyNext");
        Assert.Equal(("Virus", "20", "5", "virus", "infects-virus"), (Find<Text>("EnemyName").text, Find<Text>("EnemyGold").text,
            Find<Text>("EnemyTime").text, Find<Image>("EnemyPicture").sprite.name, Find<Image>("EnemyType").sprite.name));
        Run("click EnemyNext");
        Assert.Equal(("Thief", "take-money"), (Find<Text>("EnemyName").text, Find<Image>("EnemyType").sprite.name));
        Run("click EnemyBack");
        Assert.Equal("Virus", Find<Text>("EnemyName").text);
    }

    [Fact]
    public void CardBestiaryStepsThroughTheCardsAndWrapsAtBothEnds()
    {
        Assert.Equal("Stop", Find<TextMeshProUGUI>("CardTitle").text);
        // Stepping back from the first card wraps to the last, Destroy.
        Run("click CardBack");
        Assert.Equal(("Destroy", "destroyEnemy", "Removes an enemy", "destroy", "destroy-icon"), (Find<TextMeshProUGUI>("CardTitle").text,
            Find<TextMeshProUGUI>("CardSubTitle").text, Find<TextMeshProUGUI>("CardDescription").text,
            Find<Image>("CardPicture").sprite.name, Find<Image>("CardIcon").sprite.name));
        Run("click CardNext");
        Assert.Equal(("Stop", "stop-icon"), (Find<TextMeshProUGUI>("CardTitle").text, Find<Image>("CardIcon").sprite.name));
    }

    [Fact]
    public void MusicVolumeGoesToTheMixerInDecibelsAndIsShownAgainAtTheNextStart()
    {
        // A slider at 0.1 gives 20·log10(0.1) = -20 dB; at 0 the same formula gives negative
        // infinity, checked at the end.
        Run("slide Music 0.1", "wait 1");
        Assert.Single((System.Collections.IEnumerable)Get(Find<Slider>("Music").onValueChanged, "calls"));
        var mixer = ((AudioMixerGroup)Get(Object.FindObjectsOfType<SettingsAudio>()[0], "_audioMixerMusic")).audioMixer;
        Assert.True(mixer.GetFloat("MusicVolume", out float decibels));
        Assert.Equal(-20, decibels, 3);
        // Exit then Start rebuilds the menu, which must show the saved 0.1 again.
        Run("click Exit");
        Game.Start();
        Assert.Equal(0.1f, Find<Slider>("Music").value, 3);
        Run("slide Music 0", "click Exit");
        // The mixer is set to 0 first so negative infinity after the restart proves the restart
        // applied the saved 0.
        mixer.SetFloat("MusicVolume", 0);
        Game.Start();
        Assert.True(mixer.GetFloat("MusicVolume", out decibels) && float.IsNegativeInfinity(decibels));
    }

    [Fact]
    public void DebugProbesLogTheCollidersUnderTheCursorAndOutlineAnEnemy()
    {
        Level();
        var enemy = GameObject.Find("Enemy(Clone)");
        // A 3D collider is added too, so probes that cast 3D rays can hit the enemy.
        enemy.AddComponent<BoxCollider>().size = new Vector3(60, 60, 60);
        new GameObject("Ray").AddComponent<CheckRay>().transform.position = enemy.transform.position;
        new GameObject("Probe").AddComponent<Test>();
        // (600, 80) lies inside the hand's box, which covers x 0 to 800 and y 0 to 120.
        Input.mousePosition = new Vector3(600, 80);
        var console = Console.Out;
        var log = new StringWriter();
        // Output is captured for the frame and restored in finally even if the frame throws.
        Console.SetOut(log);
        try { Engine.Frame(Game.Step); }
        finally { Console.SetOut(console); }
        Assert.Contains("Имя объекта: Hand, Слой: UI", log.ToString());
        Assert.True(Find<SpriteRenderer>("Enemy(Clone)/Outline").enabled);
    }
}
