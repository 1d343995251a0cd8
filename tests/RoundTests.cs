using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;
using UnityEngine;
using UnityEngine.UI;

// A round as GameLoop runs it: GameLoop, the player, the two ninjas and the time-up panel live; every other
// object they reach sits on an inactive object, wired as the scene would, so that only the round runs.
public class RoundTests
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    const float Frame = 1f / 30f;
    readonly List<Component> scene = new List<Component>();
    readonly Sprite[] three = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
    readonly Sprite[] five = { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
    GameLoop loop;
    Player player;
    Ninja left, right;

    public RoundTests()
    {
        string dir = Path.Combine(Path.GetTempPath(), "round-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        Engine.SceneBuilder = name => Build();
        Engine.Boot("fightScene");
    }

    void Build()
    {
        left = New<Ninja>("NinjaLeft");
        right = New<Ninja>("NinjaRight");
        SceneWiring.Set(right, "ninjaPosition", Ninja.NinjaPosition.Right);
        loop = New<GameLoop>("GameManager");
        player = (Player)Get(typeof(Player));
        SceneWiring.Set(loop, "ninjas", new[] { left, right });
        SceneWiring.Set(loop, "ninjaWordLabels", new[] { Child(loop, "WordLeft").AddComponent<Text>(), Child(loop, "WordRight").AddComponent<Text>() });
        SceneWiring.Set(loop, "ninjaSpawns", new[] { Spawn(loop, -8f), Spawn(loop, 8f) });
        var gui = (GUIWrangler)Get(typeof(GUIWrangler));
        SceneWiring.Set(gui, "heartImagesThree", three);
        SceneWiring.Set(gui, "heartImagesFive", five);
        var pickups = (PickupsManager)Get(typeof(PickupsManager));
        GameObject coin = Child(pickups, "Coin");
        coin.SetActive(false);
        coin.AddComponent<Pickup>();
        for (int i = 1; i <= 5; i++) SceneWiring.Set(pickups, "CoinPrefab" + i, coin);
        GameObject xp = Child(pickups, "xpPickup");
        xp.AddComponent<Animator>();
        xp.AddComponent<Pickup>();
        SceneWiring.Set(pickups, "xpPickup", xp);
        SceneWiring.Set(Get(typeof(AudioItem)), "audiomanager", Get(typeof(AudioManager)));
        ((WordListsManager)Get(typeof(WordListsManager))).ChosenCategory = "0_wordlist_general1";
        foreach (Component c in scene.ToArray()) Wire(c);
        foreach (Component c in new Component[] { player, left, right, loop, Get(typeof(TimeUpPanel)) }) c.gameObject.SetActive(true);
    }

    // The scene's one component of a type, made on an inactive object with its references wired.
    Component Get(Type type)
    {
        Component c = scene.Find(type.IsInstanceOfType);
        if (c == null)
        {
            var go = new GameObject(type.Name);
            go.SetActive(false);
            c = go.AddComponent(type);
            scene.Add(c);
            Wire(c);
        }
        return c;
    }

    T New<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        scene.Add(c);
        return c;
    }

    // Managers are the scene's; labels, images, particles, animators and objects are children of the component's own.
    void Wire(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(Fields))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
            Type type = f.FieldType;
            object value = f.GetValue(c);
            if (value is UnityEngine.Object o ? o : value != null) continue;
            if (type.IsSubclassOf(typeof(MonoBehaviour)) && !type.IsAbstract && type.Assembly == typeof(GameLoop).Assembly) f.SetValue(c, Get(type));
            else if (type == typeof(GameObject)) f.SetValue(c, Child(c, f.Name));
            else if (typeof(Transform).IsAssignableFrom(type)) f.SetValue(c, Child(c, f.Name).transform);
            else if (type.IsSubclassOf(typeof(Component)) && type.Assembly != typeof(GameLoop).Assembly) f.SetValue(c, Child(c, f.Name).AddComponent(type));
        }
    }

    static GameObject Child(Component parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static Transform Spawn(Component parent, float x)
    {
        Transform point = Child(parent, "Spawn").transform;
        point.position = new Vector3(x, 0f, 0f);
        return point;
    }

    Sprite Hearts => ((Image)SceneWiring.Get(Get(typeof(GUIWrangler)), "heartsUI")).overrideSprite;

    // Frames until the condition holds (true) or the time runs out (false).
    static bool Run(float seconds, Func<bool> until = null, string typed = "")
    {
        for (int i = 0; i < seconds / Frame; i++)
        {
            if (until != null && until()) return true;
            Engine.Step(Frame, i == 0 ? typed : "");
        }
        return until == null || until();
    }

    void StartRound()
    {
        Engine.Step(Frame, "");
        loop.changeGameState(GameLoop.eGameState.GameLoop);
        Run(Frame);
    }

    [Fact]
    public void NinjasThatReachThePlayerTakeAHeartEachUntilHeIsDead()
    {
        StartRound();
        Assert.Same(three[0], Hearts);
        Assert.True(left.canBeAssignedAsOpponent());
        Assert.Contains(left.NinjaWord, ((Text)SceneWiring.Get(left, "wordLabel")).text);

        // Paused, the ninja stands still.
        Run(1f);
        loop.PauseGame();
        float x = left.transform.position.x;
        Run(1f);
        Assert.Equal(x, left.transform.position.x);
        loop.ContinueGame();

        Assert.True(Run(10f, () => loop.NinjaAttacks == 1));
        Assert.Same(three[1], Hearts);
        Assert.True(left.hasAttackedPlayer());
        Assert.False(left.canBeAssignedAsOpponent());
        Assert.False(player.isDead());
        Assert.True(Run(3f, () => left.canBeAssignedAsOpponent()));

        Assert.True(Run(15f, () => loop.getCurrGameState == GameLoop.eGameState.GameOverLose));
        Assert.Equal(3, loop.NinjaAttacks);
        Assert.Same(three[3], Hearts);
        Assert.True(player.isDead());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PowerUp3GivesFiveHearts()
    {
        ((UpgradesManager)Get(typeof(UpgradesManager))).ActiveUpgrade = UpgradesManager.Upgrade.PowerUp3;
        StartRound();
        Assert.Same(five[0], Hearts);
        Assert.True(Run(30f, () => loop.getCurrGameState == GameLoop.eGameState.GameOverLose));
        Assert.Equal(5, loop.NinjaAttacks);
        Assert.Same(five[5], Hearts);
    }

    [Fact]
    public void TypedWordDefeatsTheNinjaAndTheDashingPlayersHitDropsCoins()
    {
        StartRound();
        Run(2 * Frame, typed: left.NinjaWord);
        Assert.False(left.canBeAssignedAsOpponent());
        float ninjaX = left.transform.position.x;

        Assert.True(Run(1f, () => player.transform.position.x < ninjaX + 2f));
        var coins = (GameObject)SceneWiring.Get(Get(typeof(PickupsManager)), "coinHolder");
        Assert.True(Run(1f, () => coins.transform.childCount == 1));
        Assert.True(Run(1f, () => player.transform.position.x == 0f));
        Assert.True(Run(1f, () => left.isReadyToSpawn()));
        Assert.False(left.hasAttackedPlayer());
        Assert.Equal(1, loop.GetWordStreakInRound());

        // A ninja star makes the next ninja leave too, without the player's dash or a hit.
        Assert.True(Run(3f, () => right.canBeAssignedAsOpponent()));
        Assert.True(loop.NinjaCanBeTrapped());
        loop.TrapNinja();
        Run(1f);
        Assert.False(right.canBeAssignedAsOpponent());
        Assert.Equal(0f, player.transform.position.x);
        Assert.Equal(1, coins.transform.childCount);
        Assert.Equal(0, loop.NinjaAttacks);
        Assert.Same(three[0], Hearts);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimeUpPanelShowsInTheLastSecondsUntilTheRoundEnds()
    {
        SceneWiring.Set(loop, "roundLength", 4f);
        var panel = (GameObject)SceneWiring.Get(Get(typeof(TimeUpPanel)), "panel");
        StartRound();
        Assert.False(panel.activeSelf);
        Assert.True(Run(3f, () => panel.activeSelf));
        Assert.True(Run(2f, () => loop.getCurrGameState == GameLoop.eGameState.GameOverWin));
        Run(Frame);
        Assert.False(panel.activeSelf);
    }
}
