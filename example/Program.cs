// The start: the host's part of Unity. It loads the scenes, runs frames, and turns typed lines into the
// menu's buttons and the game's input actions; it prints what a player would see.
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

string status = null;
SceneManager.sceneLoaded += scene =>
{
    status = null;
    Console.WriteLine($"{Time.time:0.00}s: scene {scene.buildIndex} loaded ({(scene.buildIndex == 0 ? "main menu: play, quit" : "the game")})");
};
Engine.scenes = Scenes.all;
SceneManager.LoadScene(0);
Run(1);

string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    MainMenu menu = GameObject.Find("MainMenu")?.GetComponent<MainMenu>();
    GameControls controls = GameObject.Find("GameControlsController")?.GetComponent<GameControlsController>().controls;
    int frames = 1;
    switch (words.Length > 0 ? words[0] : "")
    {
        case "play" when menu != null:
            menu.PlayGame();
            break;
        case "quit" when menu != null:
            menu.QuitGame();
            break;
        case "move" when controls != null && words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y):
            if (x == 0 && y == 0)
                controls.PlayerControls.Move.Cancel();
            else
                controls.PlayerControls.Move.Perform(new Vector2(x, y));
            break;
        case "boost" when controls != null:
            controls.PlayerControls.Boost.Perform();
            break;
        case "hook" when controls != null:
            controls.PlayerControls.Hook.Perform();
            break;
        case "menu" when controls != null:
            controls.GameStates.Menu.Perform();
            break;
        case "wait" when words.Length == 2 && Number(words[1], out float seconds):
            frames = (int)MathF.Round(seconds / Time.deltaTime);
            break;
        default:
            Console.WriteLine("Type one command a line: play, quit (main menu); move X Y, boost, hook, menu (game); wait S (seconds)");
            continue;
    }
    Run(frames);
    if (words[0] == "wait")
        Report();
}

void Run(int frames)
{
    for (int i = 0; i < frames && !Application.hasQuit; i++)
    {
        Engine.Frame();
        string text = GameObject.Find("StatusText")?.GetComponent<TextMeshProUGUI>().text;
        if (text != null && text != status)
            Console.WriteLine($"{Time.time:0.00}s: \"{status = text}\"");
    }
}

void Report()
{
    GameStateController state = GameObject.Find("GameStateController")?.GetComponent<GameStateController>();
    if (state == null)
        return;
    DirectionIndicator indicator = state.pollux.GetComponentInChildren<DirectionIndicator>();
    Console.WriteLine($"{Time.time:0.00}s: {state.CurrentGameState}; Pollux at {(Vector2)state.pollux.transform.position}, Castor at {(Vector2)state.castor.transform.position}"
        + (indicator.enabled ? $"; the indicator points {((Vector2)indicator.transform.up).normalized} at {indicator.direction.name}" : ""));
}

static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
