// Example host: does the engine's part for the game's scripts on the engine stand-in (stubs/).
// It builds the menu (build index 0) and the level (1) in code, with fields set as the inspector
// would set them, and runs the frame loop from typed commands. Pictures and sounds are blank
// placeholders.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>Seconds of game time in one frame.</summary>
    public const float Step = 0.05f;

    /// <summary>
    /// These sprites carry only a name, which is all Look prints of a sprite and what the tests
    /// compare; the same three go to the menu's card bestiary and to the level's card template.
    /// </summary>
    static readonly Sprite Stop = Art("stop-icon"), Dead = Art("destroy-icon"), Forward = Art("reverse-icon");
    /// <summary>
    /// Being static, this one group outlives every scene rebuild and every later call to Start, so
    /// a volume set before a restart can still be read from it afterwards.
    /// </summary>
    static readonly AudioMixerGroup Music = new();
    /// <summary>
    /// Thief takes 300 gold with a time of 0; Virus takes 20 with a time of 5; the bestiary shows
    /// them in this order, starting at Thief.
    /// </summary>
    static readonly EnemyProperty[] Enemies = { Enemy("Thief", TypeEnemy.TakeMoney, 300, 0), Enemy("Virus", TypeEnemy.InfectsVirus, 20, 5) };
    /// <summary>
    /// Order matters: the bestiaries start at Stop and wrap, so stepping back from Stop shows
    /// Destroy; the last number becomes TimeDebuf.
    /// </summary>
    static readonly CardProperty[] Cards =
    {
        Card("Stop", "Stops an enemy", TypeCard.stopEnemy, 3),
        Card("Reverse", "Sends an enemy back", TypeCard.backupEnemy, 3),
        Card("Destroy", "Removes an enemy", TypeCard.destroyEnemy, 0),
    };

    /// <summary>
    /// The list position is the build index, so Menu is 0 and Level is 1; one frame runs after
    /// loading so the menu has been through a frame before the first command.
    /// </summary>
    public static void Start()
    {
        Engine.Scenes = new() { Menu, Level };
        SceneManager.LoadScene(0);
        Engine.Frame(Step);
    }

    /// <summary>Runs one typed command, then one frame.</summary>
    public static void Run(string line)
    {
        // At most three parts, empty ones dropped: command, object name, then the rest kept whole,
        // so "type Goal 7000" sets "7000" and "drag X 0 500" leaves "0 500" for Drag to split
        // again; object names therefore cannot hold spaces.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Any failure, such as an unknown object, a missing component, a missing argument or a bad
        // number, is printed below and the frame at the end still runs.
        try
        {
            switch (words.FirstOrDefault())
            {
                // A blank line splits to nothing, so FirstOrDefault gives null and only the
                // closing frame runs.
                case null: break;
                // Click reaches only the first click handler found, while hover and leave reach
                // every handler on the object.
                case "click": Find(words[1]).GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData()); break;
                case "hover": foreach (var h in Find(words[1]).GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData()); break;
                case "leave": foreach (var h in Find(words[1]).GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData()); break;
                // With no text after the name the field is emptied rather than left as it was.
                case "type": Find(words[1]).GetComponent<Text>().text = words.Length > 2 ? words[2] : ""; break;
                case "slide": Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
                case "drag": Drag(Find(words[1]), words[2].Split(' ').Select(Number).ToArray()); break;
                // Rounds seconds to whole frames, so wait 1 runs 20 frames and, with the closing
                // frame, moves time 1.05 s; zero or negative runs none here.
                case "wait": for (int i = (int)MathF.Round(Number(words[1]) / Step); i > 0; i--) Engine.Frame(Step); break;
                case "look": Look(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do: " + line + " (" + e.Message + ")");
        }
        // Every command, unknown or failed ones too, advances exactly one frame here, which tests
        // that count time must include.
        Engine.Frame(Step);
    }

    /// <summary>
    /// Invariant culture so "0.1" always parses with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find returns null when no active object matches, even for a slash path such as
    /// "Slot1/Card(Clone)"; throwing turns that into the "cannot do" message.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Plays a whole drag in one call: pointer on the card, begin, one drag step to the target,
    /// end; for a card at (220, 60) dragged to "0 500" the delta is (-220, 440).
    /// </summary>
    static void Drag(GameObject card, float[] to)
    {
        var data = new PointerEventData();
        Input.mousePosition = card.transform.position;
        foreach (var h in card.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        // Needs at least two numbers; fewer throw an index error that Run reports.
        data.delta = new Vector3(to[0], to[1]) - Input.mousePosition;
        // The pointer is moved before OnDrag and left there, so both drag and end handlers see the
        // target position.
        Input.mousePosition = new Vector3(to[0], to[1]);
        foreach (var h in card.GetComponents<IDragHandler>()) h.OnDrag(data);
        foreach (var h in card.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
    }

    /// <summary>Prints each active object that shows something.</summary>
    static void Look()
    {
        // Objects whose components show nothing are skipped; the rest are printed as one line
        // each, in the order the components were added.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string shown = string.Concat(t.gameObject.GetComponents<Component>().Select(c => c switch
            {
                Text x => $" text \"{x.text}\"",
                TextMeshProUGUI x => $" text \"{x.text}\" alpha {x.alpha:0.##}",
                Image x => $" sprite {x.sprite?.name} fill {x.fillAmount:0.##}",
                SpriteRenderer x => $" sprite {x.sprite?.name} {(x.enabled ? "on" : "off")}",
                Slider x => $" value {x.value:0.##}",
                Button x => $" interactable {x.interactable}",
                Animator x => string.Concat(x.bools.Select(b => $" {b.Key} {b.Value}")),
                _ => "",
            }));
            // A line reads like "Canvas/Gold at (50, 570, 0): text "100"".
            if (shown != "") Console.WriteLine(PathOf(t) + " at " + t.position + ":" + shown);
        }
    }

    /// <summary>
    /// Builds the same slash path from the root that Find accepts, so a printed path can be typed
    /// back into a command.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>A private or public field of the object or its bases, as the inspector sees it.</summary>
    public static FieldInfo Field(object target, string name)
    {
        // Walks from the runtime type up through its bases, because GetField does not return
        // private fields declared on a base type; a name no type has ends in a
        // NullReferenceException once the walk passes object.
        for (var t = target.GetType(); ; t = t.BaseType)
            if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f) return f;
    }

    /// <summary>
    /// Fields come as name, value pairs; each value must fit the field's type, so "_price" takes
    /// 100f while "_priceUp" takes 50, and an odd count runs past the end of the array.
    /// </summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) Field(c, (string)fields[i]).SetValue(c, fields[i + 1]);
        return c;
    }

    static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        // Every object, UI or not, gets a RectTransform, which Level relies on when it casts the
        // slot transforms.
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent);
        // Position is set after parenting and is world space, so children get these absolute
        // coordinates whatever their parent's position.
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "") => Add<Text>(Obj(name, x, y, parent), "text", text);
    static TextMeshProUGUI Tmp(string name, Transform parent, float x, float y) => Obj(name, x, y, parent).AddComponent<TextMeshProUGUI>();
    static Image Picture(string name, Transform parent, float x, float y) => Obj(name, x, y, parent).AddComponent<Image>();
    static Slider Bar(string name, Transform parent, float x, float y) => Obj(name, x, y, parent).AddComponent<Slider>();
    static SpriteRenderer Renderer(string name, Transform parent) => Obj(name, 0, 0, parent).AddComponent<SpriteRenderer>();
    static Sprite Art(string name) => new() { name = name };
    static AudioClip Sound(string name) => new() { name = name };

    static Button Press(string name, Transform parent, float x, float y, Action click)
    {
        var button = Obj(name, x, y, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// The Animator is added first because the tests read its "On" bool on hover; the click hands
    /// the ButtonMainMenu itself to the callback so it can call Exit or StartScene.
    /// </summary>
    static ButtonMainMenu MenuButton(string name, Transform parent, float x, float y, Action<ButtonMainMenu> click)
    {
        var g = Obj(name, x, y, parent);
        g.AddComponent<Animator>();
        var menuButton = Add<ButtonMainMenu>(g, "button", g.AddComponent<Button>());
        menuButton.button.onClick.AddListener(() => click(menuButton));
        return menuButton;
    }

    static EnemyProperty Enemy(string name, TypeEnemy type, int gold, int time)
    {
        var enemy = ScriptableObject.CreateInstance<EnemyProperty>();
        // The same text becomes the asset name and the shown name; the sprite name is its lower
        // case, so "Virus" gives "virus".
        enemy.name = enemy.Name = name;
        enemy.TypeEnemy = type;
        enemy.TakeGold = gold;
        enemy.TimeTakeGold = time;
        enemy.MoveSpeed = 50;
        enemy.SpriteView = Art(name.ToLowerInvariant());
        enemy.AudioAdd = Sound("appear");
        enemy.AudioStep = Sound("step");
        enemy.AudioDamag = Sound("damage");
        return enemy;
    }

    static CardProperty Card(string title, string description, TypeCard type, float time)
    {
        var card = ScriptableObject.CreateInstance<CardProperty>();
        card.name = card.Title = title;
        // The subtitle is the enum name, so the Destroy card shows "destroyEnemy".
        card.SubTitle = type.ToString();
        card.Description = description;
        card.TypeCard = type;
        card.TimeDebuf = time;
        card.SpriteImageView = Art(title.ToLowerInvariant());
        return card;
    }

    /// <summary>Both scenes hold these; the first of each is kept across scene loads.</summary>
    static void Singletons()
    {
        // Both scene builders call this, so each load makes fresh copies; the tests expect only
        // one of each to remain after the level loads.
        Add<Pauser>(Obj("Pauser"), "_isDoNotDestroyOnLoad", true);
        Add<StartLv>(Obj("StartLv"), "_isDoNotDestroyOnLoad", true);
    }

    static void Menu()
    {
        Singletons();
        var canvas = Obj("Canvas").AddComponent<Canvas>().transform;
        // ContinueLv reads the goal from the Goal label and the difficulty from the slider; Play
        // then starts build index 1, the level.
        var continueLv = Add<ContinueLv>(Obj("NewLevel", 0, 0, canvas), "_inputTask", Label("Goal", canvas, 400, 450), "_difficulty", Bar("Difficulty", canvas, 400, 400));
        MenuButton("Play", canvas, 400, 350, b => continueLv.StartNewLv(1));
        MenuButton("Exit", canvas, 400, 50, b => b.Exit());

        var enemies = Add<MenuBestiary>(Obj("EnemyBestiary", 0, 0, canvas), "_listEnemy", Enemies,
            "_text_Name", Label("EnemyName", canvas, 150, 300), "_text_TakeGold", Label("EnemyGold", canvas, 150, 270),
            "_text_TimeTakeGold", Label("EnemyTime", canvas, 150, 240), "_imageEnemy", Picture("EnemyPicture", canvas, 150, 200),
            "_imageTypeEnemy", Picture("EnemyType", canvas, 150, 160), "_sprite_imageTypeEnemy", new[] { Art("take-money"), Art("infects-virus") });
        Press("EnemyBack", canvas, 100, 120, enemies.BackEnemy);
        Press("EnemyNext", canvas, 200, 120, enemies.NextEnemy);

        var cards = Add<BestiaryCard>(Obj("CardBestiary", 0, 0, canvas), "_listCard", Cards,
            "_imagePriview", Picture("CardPicture", canvas, 650, 300), "_imageIcon", Picture("CardIcon", canvas, 650, 260),
            "_textTitle", Tmp("CardTitle", canvas, 650, 230), "_textSubTitle", Tmp("CardSubTitle", canvas, 650, 200),
            "_textDesc", Tmp("CardDescription", canvas, 650, 170), "_spriteStop", Stop, "_spriteDead", Dead, "_spriteForward", Forward);
        Press("CardBack", canvas, 600, 120, cards.BackCard);
        Press("CardNext", canvas, 700, 120, cards.NextCard);

        var music = Bar("Music", canvas, 400, 100);
        // The listener is added once here, and the test checks that the slider holds just this one
        // call; "MusicVolume" is the mixer value name the test reads back.
        music.onValueChanged.AddListener(Add<SettingsAudio>(Obj("Settings", 0, 0, canvas), "VolumeParametr", "MusicVolume",
            "_audioMixerMusic", Music, "_audioMusicSlider", music).ChangeVolume);
    }

    static void Level()
    {
        Singletons();
        // The camera sits at z = -10 so it looks toward the scene, which lies at z = 0.
        Obj("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var canvas = Obj("Canvas").AddComponent<Canvas>().transform;

        var gold = Label("Gold", canvas, 50, 570);
        Add<MoneyCounter>(gold.gameObject, "_textGold", gold);
        var damage = Obj("DamageSound");
        damage.AddComponent<AudioSource>();
        damage.AddComponent<AudioDameg>();
        Engine.Prefab(damage);
        // Gold starts at 100 and grows by 50 each 1 s interval, so the first tick adds 50 and
        // buying at price 100 leaves 0.
        var player = Add<Player>(Obj("Player"), "_countGenerateGoldPerSecond", 50, "_countGold", 100, "_timeGoldChange", 1f, "_audio", damage,
            "_showTextChangeGoldAdd", Add<ShowTextChangeGold>(Tmp("GoldAdd", canvas, 150, 570).gameObject),
            "_showTextChangeGoldRemove", Add<ShowTextChangeGold>(Tmp("GoldRemove", canvas, 150, 540).gameObject));

        var hand = Obj("Hand", 400, 60, canvas);
        // Layer 5 is Unity's built-in UI layer.
        hand.layer = 5;
        // Centered at (400, 60), the 800 by 120 box covers x 0 to 800 and y 0 to 120, so a card
        // dropped at (600, 80) lands on the hand.
        Add<BoxCollider2D>(hand, "size", new Vector2(800, 120));
        // Four slots at x 220, 340, 460 and 580, all at y 60.
        Add<SetOfCards>(hand, "_positionCard", Enumerable.Range(1, 4).Select(i => (RectTransform)Obj("Slot" + i, 100 + 120 * i, 60, hand.transform).transform).ToArray());

        // The card template stays outside the canvas with all its parts at the origin; it is
        // handed to both TimerCard and BuyCard.
        var card = Obj("Card");
        card.AddComponent<CanvasGroup>();
        card.AddComponent<AudioSource>().clip = Sound("card");
        Add<Card>(card, "_imagePriview", Picture("Picture", card.transform, 0, 0), "_imageIcon", Picture("Icon", card.transform, 0, 0),
            "_textTitle", Tmp("Title", card.transform, 0, 0), "_textSubTitle", Tmp("SubTitle", card.transform, 0, 0),
            "_textDesc", Tmp("Description", card.transform, 0, 0), "_spriteStop", Stop, "_spriteDead", Dead, "_spriteForward", Forward);
        Add<SelectingCard>(card, "animator", card.AddComponent<Animator>());
        Engine.Prefab(card);

        var free = Obj("FreeCard", 700, 250, canvas);
        free.AddComponent<AudioSource>();
        // A 5 s timer; the same Button goes into the field and gets the click listener below.
        var timer = Add<TimerCard>(free, "_cardPrefab", card, "_cardProperty", Cards, "_timerFreeCard", 5f,
            "_imgTimerOff", Picture("Timer", free.transform, 700, 250), "_buttonFreeCard", free.AddComponent<Button>());
        free.GetComponent<Button>().onClick.AddListener(timer.AddCardFree);

        var buy = Obj("BuyCard", 700, 200, canvas);
        buy.AddComponent<AudioSource>();
        // Price 100 with a rise of 50 and a 10 s timer, and the price is shown in its own label
        // under BuyCard.
        var shop = Add<BuyCard>(buy, "_buttonBuyCard", buy.AddComponent<Button>(), "_cardPrefab", card, "_cardProperty", Cards,
            "_price", 100f, "_priceUp", 50, "_timerFreeCard", 10f, "_textGold", Label("Price", buy.transform, 700, 200));
        buy.GetComponent<Button>().onClick.AddListener(shop.Bought);

        var enemy = Obj("Enemy");
        Add<BoxCollider2D>(enemy, "size", new Vector2(60, 60));
        var outline = Renderer("Outline", enemy.transform);
        outline.enabled = false;
        // Two AudioSources are added in this order, start then step, so tests read the step sound
        // at index 1; the outline starts disabled.
        Add<Enemy>(enemy, "_spriteView", Renderer("View", enemy.transform), "_spriteStroke", outline, "_spriteViewModel", Renderer("Model", enemy.transform),
            "_audioStart", enemy.AddComponent<AudioSource>(), "_audioStep", enemy.AddComponent<AudioSource>());
        Engine.Prefab(enemy);
        // Path1 runs (0, 500), (400, 500), (400, 250) and Path2 runs (800, 450), (600, 250), (400,
        // 250), so both end at (400, 250); enemies spawn every 5 s.
        Add<SpawnerEnemy>(Obj("Spawner"), "_enemyPropertyList", Enemies, "_pathList", new[] { Route("Path1", 0, 500, 400, 500, 400, 250), Route("Path2", 800, 450, 600, 250, 400, 250) },
            "_timeSpawnEnemy", 5f, "_enemyPrefab", enemy.GetComponent<Enemy>());

        // Both panels sit at (400, 300), and each holds its own "Menu" button, so tests pick one
        // with "Win/Menu".
        var win = Obj("Win", 400, 300, canvas);
        var lose = Obj("Lose", 400, 300, canvas);
        Add<Text>(win, "text", "Win");
        Add<Text>(lose, "text", "Lose");
        MenuButton("Menu", win.transform, 400, 250, b => b.StartScene(0));
        MenuButton("Menu", lose.transform, 400, 250, b => b.StartScene(0));
        Add<UIPanelFinish>(Obj("Finish"), "_panelWin", win.transform, "_panelLose", lose.transform, "_player", player);
    }

    static Path Route(string name, params float[] xy)
    {
        var g = Obj(name);
        // Coordinates come in x, y pairs and a trailing odd value is dropped by the integer
        // division; points are named Point1, Point2 and so on under the path object.
        return Add<Path>(g, "_points", Enumerable.Range(0, xy.Length / 2).Select(i => Obj("Point" + (i + 1), xy[2 * i], xy[2 * i + 1], g.transform).transform).ToArray());
    }
}
