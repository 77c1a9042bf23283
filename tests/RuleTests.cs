// The rules, branches and error paths that the jobs rest on.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests that do not call Level begin in the main menu.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void AGoalThatIsNotANumberStartsTheLevelWith5000()
    {
        // "lots" is not a number, so the level falls back to a goal of 5000.
        Run("type Goal lots", "click Play");
        Assert.Equal(5000, Player._goldQuest);
    }

    /// <summary>
    /// Each amount is below what the enemy takes: 100 against Thief's 300, 10 against Virus's 20.
    /// </summary>
    [Theory]
    [InlineData(TypeEnemy.TakeMoney, 100)]
    [InlineData(TypeEnemy.InfectsVirus, 10)]
    public void GoldShortOfWhatAnEnemyTakesTakesNothingAndLoses(TypeEnemy enemy, int gold)
    {
        Level(enemy);
        // With generation at 0, gold changes only through enemies.
        Set(Player, "_countGenerateGoldPerSecond", 0);
        Set(Player, "_countGold", gold);
        Run("wait 15");
        Assert.Equal(gold, Player.NowGold());
        Assert.NotNull(GameObject.Find("Lose"));
        Assert.Null(GameObject.Find("Win"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void VirusDrainsOnEveryTickForItsTimeOnly()
    {
        Level(TypeEnemy.InfectsVirus);
        WaitGone(GameObject.Find("Enemy(Clone)"));
        // While infected, each tick brings 50 - 20 = 30.
        Assert.Equal(30, Tick());
        Assert.Equal(30, Tick());
        Run("wait 4");
        // After the Virus's time of 5 s the tick is back to the full 50.
        Assert.Equal(50, Tick());
    }

    [Fact]
    public void AFullHandTakesNoFreeCardNoPurchaseAndNoGold()
    {
        Level();
        // Each pass takes a free card, then waits out its 5 s lock, filling Slot1 to Slot4.
        for (int i = 0; i < 4; i++) Run("click FreeCard", "wait 5");
        Set(Player, "_countGenerateGoldPerSecond", 0);
        int gold = Player.NowGold();
        // With the hand full, neither click changes anything: the free button stays usable, gold
        // stays put, and the price stays 100.
        Run("click FreeCard", "click BuyCard");
        Assert.Equal(4, Object.FindObjectsOfType<Card>().Length);
        Assert.True(Find<Button>("FreeCard").interactable);
        Assert.Equal(gold, Player.NowGold());
        Assert.Equal("100", Find<Text>("BuyCard/Price").text);
    }

    [Fact]
    public void StopCardHaltsTheEnemyAndPausesItsStepSoundForItsTime()
    {
        Level(card: TypeCard.stopEnemy);
        Run("click FreeCard", "drag Slot1/Card(Clone) 0 500");
        var enemy = GameObject.Find("Enemy(Clone)");
        var step = enemy.GetComponents<AudioSource>()[1];
        var at = enemy.transform.position;
        // 2.5 s is inside the Stop card's 3 s; the next second takes it past.
        Run("wait 2.5");
        Assert.Equal(at, enemy.transform.position);
        Assert.False(step.isPlaying);
        Run("wait 1");
        Assert.NotEqual(at, enemy.transform.position);
        Assert.True(step.isPlaying);
        // A collider that is not an enemy, at the point where the next card is dropped.
        new GameObject("Wall").AddComponent<BoxCollider2D>().transform.position = new Vector3(700, 400);
        Run("wait 2", "click FreeCard", "drag Slot1/Card(Clone) 700 400");
        Assert.Null(GameObject.Find("Slot1/Card(Clone)"));
    }

    [Fact]
    public void ReverseCardWalksTheEnemyBackThenOnForwardWhenItsTimeIsUp()
    {
        Level(card: TypeCard.backupEnemy);
        // Waiting 4 s lets the enemy walk on, leaving ground to be sent back over.
        Run("click FreeCard", "wait 4");
        var enemy = GameObject.Find("Enemy(Clone)").transform;
        float x = enemy.position.x;
        // The drop is at the enemy's own x, on the y = 500 row of Path1.
        Run($"drag Slot1/Card(Clone) {(int)x} 500", "wait 2");
        float back = enemy.position.x;
        Assert.True(back < x);
        Run("wait 3");
        Assert.True(enemy.position.x > back);
    }

    [Fact]
    public void DraggingOutlinesTheEnemyUnderThePointerAndACardDroppedOnTheHandOrOnNothingGoesBack()
    {
        Level();
        Run("click FreeCard", "hover Slot1/Card(Clone)");
        var card = GameObject.Find("Slot1/Card(Clone)");
        var animator = card.GetComponent<Animator>();
        var outline = Find<SpriteRenderer>("Enemy(Clone)/Outline");
        var at = card.transform.position;
        Assert.True(animator.GetBool("Selected"));
        // Drag handlers are called directly so the outline can be checked at each pointer
        // position.
        card.GetComponent<SelectingCard>().OnBeginDrag(new PointerEventData());
        Assert.True(animator.GetBool("Drag"));
        Input.mousePosition = new Vector3(0, 500);
        card.GetComponent<Card>().OnDrag(new PointerEventData());
        Assert.True(outline.enabled);
        Input.mousePosition = new Vector3(700, 400);
        card.GetComponent<Card>().OnDrag(new PointerEventData());
        Assert.False(outline.enabled);
        // (600, 80) is on the hand, so the card returns to where it was.
        Run("drag Slot1/Card(Clone) 600 80");
        Assert.Equal(at, card.transform.position);
        Assert.False(animator.GetBool("Drag"));
        // Dropped on nothing, the card returns too; leave then clears Selected.
        Run("drag Slot1/Card(Clone) 700 400", "leave Slot1/Card(Clone)");
        Assert.Equal(at, card.transform.position);
        Assert.True(card != null);
        Assert.False(animator.GetBool("Selected"));
    }

    [Fact]
    public void PauserAndStartLvAreKeptAcrossSceneLoadsAndTheLevelsCopiesRemoved()
    {
        // Both are taken in the menu and must be the same, and the only copies, after the level
        // loads.
        var pauser = Pauser.Instance;
        var startLv = StartLv.Instance;
        Run("click Play");
        Assert.Same(pauser, Pauser.Instance);
        Assert.True(pauser != null && startLv != null);
        Assert.Single(Object.FindObjectsOfType<Pauser>());
        Assert.Single(Object.FindObjectsOfType<StartLv>());
    }
}
