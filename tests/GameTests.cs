using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using GameState = GameStateController.GameState;

// The engine's state is static, as Unity's is: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly GameStateController _state;

    public GameTests()
    {
        Random.InitState(1);
        Engine.scenes = Scenes.all;
        Load(1);
        _state = Find<GameStateController>("GameStateController");
    }

    private static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    private static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
            Engine.Frame();
    }

    private static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    private static GameControls Controls => Find<GameControlsController>("GameControlsController").controls;

    private static string Status => Find<TextMeshProUGUI>("StatusText").text;

    private Rigidbody2D Pollux => _state.pollux.GetComponent<Rigidbody2D>();

    private Rigidbody2D Castor => _state.castor.GetComponent<Rigidbody2D>();

    private void PutPolluxBesideCastor(float distance) => Pollux.position = Castor.position + new Vector2(-distance, 0);

    [Fact]
    public void MenusLoadTheScenesAndQuitEnds()
    {
        Load(0);
        Find<MainMenu>("MainMenu").PlayGame();
        Wait(0.04f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Controls.GameStates.Menu.Perform();
        Engine.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Find<MainMenu>("MainMenu").QuitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void GameIsPlayedThroughToTheMainMenu()
    {
        Assert.Equal("Game started!", Status);
        Assert.False(_state.pollux.GetComponent<PlayerControls>().enabled);
        Wait(3);
        Assert.Equal("You have lost your twin brother. Find him!", Status);
        Assert.NotEqual(Vector2.zero, Castor.velocity);
        Engine.Frame();
        DirectionIndicator indicator = _state.pollux.GetComponentInChildren<DirectionIndicator>();
        Assert.True(indicator.enabled);
        Assert.True(Vector2.Dot(((Vector2)indicator.transform.up).normalized, (Castor.position - Pollux.position).normalized) > 0.999f);

        // Rho catches Castor and Upsilon catches Pollux
        PutPolluxBesideCastor(1);
        Engine.Frame();
        Assert.False(indicator.enabled);
        Assert.True(_state.castor.GetComponent<Hookable>().IsHookedBy(_state.rho));
        Assert.True(_state.pollux.GetComponent<Hookable>().IsHookedBy(_state.upsilon));

        Controls.PlayerControls.Hook.Perform();
        Assert.Equal(GameState.Found, _state.CurrentGameState);
        Assert.False(_state.pollux.GetComponent<Hookable>().IsHookedBy(_state.upsilon));
        Assert.Equal(_state.castorDestination, indicator.direction);

        Controls.PlayerControls.Hook.Perform();
        Assert.Equal("Your twin brother is now safe. Get back!", Status);
        Engine.Frame();
        Assert.Equal(GameState.Finish, _state.CurrentGameState);
        Assert.Equal("Gemini is complete again. You win!", Status);
        Vector2 start = Pollux.position;
        Wait(1);
        Vector2 destination = GameObject.Find("PolluxDestination").transform.position;
        Assert.True(Vector2.Distance(Pollux.position, destination) < Vector2.Distance(start, destination));
        Wait(9);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void CollisionBreaksRhosHoldOnCastor()
    {
        PutPolluxBesideCastor(1);
        Engine.Frame();
        AutomaticHook rhoHook = _state.rho.GetComponent<AutomaticHook>();
        AnchoredJoint2D joint = rhoHook.HookJoint;
        Assert.Same(Castor, joint.connectedBody);
        Wait(3);
        Assert.NotSame(joint, rhoHook.HookJoint);
        Assert.Equal(Mathf.Infinity, rhoHook.HookJoint.breakForce);
    }

    [Fact]
    public void MovePushesAndBoostPushesOncePerInterval()
    {
        Wait(3);
        Controls.PlayerControls.Move.Perform(new Vector2(1, 0));
        Wait(0.5f);
        float moving = Pollux.velocity.x;
        Assert.True(moving > 1);
        Controls.PlayerControls.Boost.Perform();
        Assert.True(Pollux.velocity.x > moving + 9);
        float boosted = Pollux.velocity.x;
        Controls.PlayerControls.Boost.Perform();
        Assert.Equal(boosted, Pollux.velocity.x);
    }

    [Fact]
    public void PlayerHookHooksInRangeDragsAndLetsGo()
    {
        Wait(3);
        Controls.PlayerControls.Hook.Perform();
        Assert.Null(_state.pollux.GetComponent<PlayerHook>().HookedTo);

        PutPolluxBesideCastor(3);
        Controls.PlayerControls.Hook.Perform();
        Assert.Equal(GameState.Found, _state.CurrentGameState);
        Assert.NotNull(_state.pollux.GetComponentInChildren<LineRenderer>());
        Pollux.velocity = new Vector2(-5, 0);
        Wait(1);
        Assert.True(Vector2.Distance(Pollux.position, Castor.position) <= 4.01f);
        Assert.Equal(Castor.position, (Vector2)_state.pollux.GetComponentInChildren<LineRenderer>().positions[1]);

        // Let go of a Castor that Rho does not hold
        Controls.PlayerControls.Hook.Perform();
        Assert.Equal(GameState.Searching, _state.CurrentGameState);
        Assert.Null(_state.pollux.GetComponentInChildren<LineRenderer>());

        PutPolluxBesideCastor(3);
        Controls.PlayerControls.Hook.Perform();
        PlayerHook hook = _state.pollux.GetComponent<PlayerHook>();
        AnchoredJoint2D joint = hook.HookJoint;
        joint.breakForce = 1;
        Pollux.velocity = new Vector2(-5, 0);
        Wait(1);
        Assert.Null(hook.HookedTo);
        Assert.NotSame(joint, hook.HookJoint);
    }

    [Fact]
    public void StarsSpawnOutsideTheBlockedAreaAndPullPlayers()
    {
        SpawnStars spawnStars = Find<SpawnStars>("Stars");
        StarGravityField[] stars = Engine.objects.Select(o => o.GetComponent<StarGravityField>()).Where(s => s != null).ToArray();
        Assert.Equal(spawnStars.starCount, stars.Length);
        Assert.All(stars, star => Assert.True(Vector2.Distance(star.transform.position, spawnStars.blockedArea.transform.position) >= spawnStars.blockedArea.transform.localScale.x));

        stars.Skip(1).ToList().ForEach(star => Object.Destroy(star.gameObject));
        Castor.position = (Vector2)stars[0].transform.position * 0.9f;
        Engine.Frame();
        Assert.True(Vector2.Dot(Castor.velocity, stars[0].transform.position) > 0);

        // Manual values: its effect radius no longer reaches Castor
        stars[0].AutomaticGravityCalculation = false;
        stars[0]._manualEffectRadius = 0.5f;
        Castor.velocity = Vector2.zero;
        Engine.Frame();
        Assert.Equal(Vector2.zero, Castor.velocity);
    }

    [Fact]
    public void GameAreaStopsOnlyBodiesOutsideIt()
    {
        Castor.velocity = new Vector2(1, 0);
        Engine.Frame();
        Assert.Equal(1, Castor.velocity.x);
        Castor.position = new Vector2(25, 0);
        Engine.Frame();
        Assert.Equal(Vector2.zero, Castor.velocity);
    }

    [Fact]
    public void HookToGeminiTethersBreaksAndHooksAgain()
    {
        HookToGemini tether = _state.castor.AddComponent<HookToGemini>();
        tether.hookTarget = _state.pollux;
        tether.linePrefab = tether.hookLinePrefab = _state.pollux.GetComponent<PlayerHook>().hookLinePrefab;
        Engine.Frame();
        Assert.NotNull(_state.castor.GetComponentInChildren<LineRenderer>());
        Pollux.velocity = new Vector2(-5, 0);
        Wait(1);
        Assert.True(Vector2.Distance(Pollux.position, Castor.position) <= 6.01f);

        _state.castor.GetComponent<SpringJoint2D>().breakForce = 1;
        Pollux.velocity = new Vector2(-5, 0);
        Engine.Frame();
        Assert.Null(_state.castor.GetComponentInChildren<LineRenderer>());

        Wait(2);
        PutPolluxBesideCastor(2);
        Controls.PlayerControls.Hook.Perform();
        Assert.Same(Pollux, _state.castor.GetComponent<SpringJoint2D>().connectedBody);
    }
}
