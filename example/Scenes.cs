using TMPro;
using UnityEngine;

// The build's two scenes, as Unity's scene files would hold them: 0 the main menu, 1 the game.
public static class Scenes
{
    public static readonly System.Action[] all = { BuildMainMenu, BuildGame };

    private static void BuildMainMenu()
    {
        new GameObject("MainMenu").AddComponent<MainMenu>();
    }

    private static void BuildGame()
    {
        LayerMask.layers = new[] { "Default", "Player" };
        new GameObject("GameControlsController").AddComponent<GameControlsController>();
        GameObject statusText = new GameObject("StatusText");
        statusText.AddComponent<TextMeshProUGUI>();

        GameObject gameArea = Place("GameArea", 0, 0, 40);
        GameObject hookLine = Engine.Prefab(new GameObject("HookLine"));
        hookLine.AddComponent<LineRenderer>();
        GameObject star = Engine.Prefab(new GameObject("Star"));
        star.AddComponent<StarGravityField>();

        // The twins start apart, each beyond the other's automatic hook
        GameObject pollux = Twin("Pollux", -3, 1, gameArea, hookLine, "Rho", 2);
        pollux.AddComponent<PlayerControls>().boostMode = ForceMode2D.Impulse;
        pollux.AddComponent<PlayerHook>().hookLinePrefab = hookLine;
        GameObject indicator = Place("DirectionIndicator", -3, 0, 1);
        indicator.transform.parent = pollux.transform;
        indicator.AddComponent<DirectionIndicator>().enabled = false;
        GameObject castor = Twin("Castor", 3, 50, gameArea, hookLine, "Upsilon", 1);

        SpawnStars spawnStars = new GameObject("Stars").AddComponent<SpawnStars>();
        spawnStars.starPrefab = star;
        spawnStars.spawnArea = gameArea;
        spawnStars.blockedArea = Place("BlockedArea", 0, 0, 16);
        spawnStars.starCount = 12;

        GameStateController state = new GameObject("GameStateController").AddComponent<GameStateController>();
        state.pollux = pollux;
        state.castor = castor;
        state.rho = GameObject.Find("Rho");
        state.upsilon = GameObject.Find("Upsilon");
        state.castorDestination = GameObject.Find("CastorDestination");
        state.statusText = statusText;
    }

    private static GameObject Twin(string name, float x, float mass, GameObject gameArea, GameObject hookLine, string hookName, float hookRange)
    {
        GameObject twin = Place(name, x, 0, 1);
        twin.layer = LayerMask.NameToLayer("Player");
        twin.AddComponent<Rigidbody2D>().mass = mass;
        twin.AddComponent<CircleCollider2D>();
        twin.AddComponent<Hookable>();
        twin.AddComponent<LimitToGameArea>().gameArea = gameArea;
        MoveToDestination moveToDestination = twin.AddComponent<MoveToDestination>();
        moveToDestination.target = Place(name + "Destination", x / 6, 0, 1);
        moveToDestination.speed = 3;
        moveToDestination.enabled = false;

        GameObject hook = Place(hookName, x, 0, 1);
        hook.transform.parent = twin.transform;
        AutomaticHook automaticHook = hook.AddComponent<AutomaticHook>();
        automaticHook.hookRange = hookRange;
        automaticHook.breakForce = Mathf.Infinity;
        automaticHook.hookLinePrefab = hookLine;
        return twin;
    }

    private static GameObject Place(string name, float x, float y, float scale)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y);
        gameObject.transform.localScale = new Vector3(scale, scale, scale);
        return gameObject;
    }
}
