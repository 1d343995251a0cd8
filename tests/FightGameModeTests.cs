using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;
using UnityEngine;
using UnityEngine.UI;
using State = NinjaEnemy.eNinjaState;

// The ninja game as FightGameMode runs it, with its two NinjaEnemy, the WordManager and the PickupManager:
// the player's character is made from the main menu, then the game is started and played by typing.
[Collection("Engine")]
public class FightGameModeTests
{
    const float Frame = 1f / 30f;
    FightManager fightManager;
    FightGameMode mode;
    PickupManager pickups;
    NinjaEnemy[] ninjas;

    public FightGameModeTests()
    {
        string seed = Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED");
        Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", "5");
        Engine.SceneBuilder = name => Build();
        Engine.Boot("MiniGame");
        Environment.SetEnvironmentVariable("UNITY_RANDOM_SEED", seed);

        Engine.Step(Frame, "");
        fightManager.InitPlayerFromMainMenu();
        mode.InitializeFightGameMode();
        ninjas = (NinjaEnemy[])SceneWiring.Get(mode, "ninjas");
    }

    void Build()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();

        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var character = Child(prefabs, "Character").AddComponent<CharacterScript>();
        character.powParticle = Child(prefabs, "Pow");
        character.blockParticle = Child(prefabs, "Block");
        foreach (GameObject effect in new[] { character.powParticle, character.blockParticle })
        {
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<HitEffectsScript>();
        }
        GameObject coin = Child(prefabs, "Coin");
        coin.AddComponent<Pickupable>();

        fightManager = new GameObject("FightManager").AddComponent<FightManager>();
        fightManager.actors = new CharacterScript[(int)FightManager.Characters.C_NumOfActors];
        fightManager.oneTimeParticles = new List<ParticleSystem>();
        fightManager.levelUpParticles = Child(fightManager.gameObject, "LevelUp").AddComponent<ParticleSystem>();
        SceneWiring.Set(fightManager, "CharacterPrefab", character.gameObject);
        new GameObject("WordManager").AddComponent<WordManager>();
        pickups = new GameObject("PickupManager").AddComponent<PickupManager>();
        SceneWiring.Set(pickups, "pickupablePrefabs", new[] { coin });

        mode = new GameObject("FightGameMode").AddComponent<FightGameMode>();
        foreach (FieldInfo f in typeof(FightGameMode).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            GameObject go = Child(mode.gameObject, f.Name);
            if (f.FieldType == typeof(GameObject)) f.SetValue(mode, go);
            else if (f.FieldType == typeof(Image[])) f.SetValue(mode, Enumerable.Range(0, 3).Select(i => Child(go, "Heart" + i).AddComponent<Image>()).ToArray());
            else
            {
                if (f.FieldType == typeof(AnimationPlayer)) go.AddComponent<Animation>();
                f.SetValue(mode, go.AddComponent(f.FieldType));
            }
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Runs frames, with nothing typed, until done() or the seconds are up; look() sees each frame first.
    bool RunUntil(Func<bool> done, float seconds, Action look = null)
    {
        for (float t = 0f; t < seconds && !done(); t += Frame)
        {
            look?.Invoke();
            Engine.Step(Frame, "");
        }
        return done();
    }

    float Distance(NinjaEnemy ninja) => (ninja.Actor.transform.localPosition - fightManager.player.transform.localPosition).magnitude;

    [Fact]
    public void UntypedNinjasDropInSneakUpAndAttackTillThePlayerLoses()
    {
        NinjaEnemy ninja = ninjas[1];   // the first to spawn
        var states = new List<State> { State.Wait };
        Assert.True(RunUntil(() => states.Count == 6, 20f, () =>
        {
            State state = ninja.currentNinjaState();
            if (state != states.Last())
            {
                states.Add(state);
                Vector3 pos = ninja.Actor.transform.localPosition;
                if (state == State.Spawning) Assert.True(pos.y > 4f);
                if (state == State.Moving) Assert.True(pos.y == FightManager.STANDING_HEIGHT && ninja.WordLabel.enabled && ninja.WordLabel.text == ninja.Word);
                if (state == State.Attacking) Assert.True(Distance(ninja) <= FightGameMode.ATTACK_DIST && mode.PlayerHealth == FightGameMode.MAX_HP);
                if (state == State.Leaving) Assert.True(mode.PlayerHealth == FightGameMode.MAX_HP - 1 && !ninja.WordLabel.enabled);
                if (state == State.Wait) Assert.Equal(FightManager.NINJA1_START, pos);
            }
        }));
        Assert.Equal(new[] { State.Wait, State.Spawning, State.Moving, State.Attacking, State.Leaving, State.Wait }, states);

        Assert.True(RunUntil(() => mode.CurrentGameState == FightGameMode.eGameState.Lose, 30f));
        Assert.Equal(0, mode.PlayerHealth);
        Assert.True(mode.loseGroup.activeSelf && !mode.leaveButton.gameObject.activeSelf);
        Assert.True(RunUntil(() => mode.leaveButton.gameObject.activeSelf, 2f));
        Assert.All(ninjas, n => Assert.Equal(State.Wait, n.currentNinjaState()));
    }

    [Fact]
    public void ANinjaThatAttacksWhileBeingTypedLetsGoOfTheKeyboard()
    {
        NinjaEnemy first = ninjas[1], next = ninjas[0];
        Assert.True(RunUntil(() => first.currentNinjaState() == State.Moving, 10f));
        Engine.Step(Frame, first.Word.Substring(0, 1));
        Assert.True(RunUntil(() => first.currentNinjaState() == State.Attacking, 10f));
        Assert.Equal("<color=#00ff00ff>" + first.Word.Substring(0, 1) + "</color><color=#ff0000ff>" + first.Word.Substring(1) + "</color>", first.WordLabel.text);

        Assert.True(RunUntil(() => next.currentNinjaState() == State.Moving, 10f));
        Engine.Step(Frame, next.Word);
        Assert.Equal(State.Defending, next.currentNinjaState());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TypedNinjasAreKnockedAwayForCoinsWithFreshLongerWordsTillTheWin()
    {
        var words = new List<string>();
        int coins = 0, hits = 0;
        for (int frame = 0; frame < 50 * 30 && mode.CurrentGameState != FightGameMode.eGameState.Win; frame++)
        {
            coins = pickups.CurrentNumberOfPickables();
            List<Component> lying = Engine.ActiveComponents(typeof(Pickupable));
            State[] before = ninjas.Select(n => n.currentNinjaState()).ToArray();

            // The word of a ninja on its way, typed while the player is free
            NinjaEnemy target = ninjas.FirstOrDefault(n => n.currentNinjaState() == State.Moving);
            bool free = !before.Contains(State.Defending) && !before.Contains(State.Flying);
            Engine.Step(Frame, free && target != null ? target.Word : "");
            if (free && target != null)
            {
                words.Add(target.Word);
                Assert.True(target.currentNinjaState() == State.Defending || mode.CurrentGameState == FightGameMode.eGameState.Win);
            }

            for (int i = 0; i < 2; i++)
            {
                // The player's dash attack lands on the defending ninja: it drops coins and flies off
                if (before[i] == State.Defending && ninjas[i].currentNinjaState() == State.Flying)
                {
                    hits++;
                    Assert.InRange(Engine.ActiveComponents(typeof(Pickupable)).Except(lying).Count(), 1, 6);
                    Assert.Equal(Engine.ActiveComponents(typeof(Pickupable)).Count, pickups.CurrentNumberOfPickables());
                }
                if (before[i] == State.Flying && ninjas[i].currentNinjaState() == State.Wait)
                {
                    Assert.Equal(i == 0 ? FightManager.NINJA0_START : FightManager.NINJA1_START, ninjas[i].Actor.transform.localPosition);
                }
            }
        }

        // Untouched, the player wins; the coins still about are cleared
        Assert.Equal(FightGameMode.eGameState.Win, mode.CurrentGameState);
        Assert.Equal(FightGameMode.MAX_HP, mode.PlayerHealth);
        Assert.True(coins > 0);
        Assert.Equal(0, pickups.CurrentNumberOfPickables());
        Assert.Equal(hits.ToString(), mode.ninjasDefeatedLabel.text);
        Assert.Equal(words.Count, words.Distinct().Count());
        Assert.True(words.First().Length < words.Last().Length);
        Assert.True(RunUntil(() => mode.leaveButton.gameObject.activeSelf, 2f));
    }
}
