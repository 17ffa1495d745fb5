/*
 * Runs one round as a state machine. Start sets Init and then moves to Started, which turns off
 * player control and runs a coroutine that knocks Castor away and then moves to Searching. Later
 * states come from outside through SetGameState and AutomaticHookHappend. Found, Released and
 * Finish each update the status text, player control, Upsilon's automatic hook, the direction
 * indicator's target or the MoveToDestination components. Finish waits ten seconds and loads the
 * scene one build index lower, as the Menu input does at any time.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class GameStateController : MonoBehaviour
{
    // In game objects
    public GameObject pollux;
    public GameObject castor;
    public GameObject upsilon; // Castor hook
    public GameObject rho; // Pollux hook
    public GameObject castorDestination;
    public GameObject statusText;

    // Internal game state
    public enum GameState
    {
        Init,
        Started,
        Lost,
        Searching,
        Found,
        Released,
        Finish
    };

    /// <summary>
    /// The setter is private, so other classes can change state only through SetGameState.
    /// </summary>
    public GameState CurrentGameState { get => _gameState; private set => _gameState = value; }

    private GameState _gameState;
    private GameControls _controls;

    // Start is called before the first frame update
    private void Start()
    {
        GameObject controlsController = GameObject.Find("GameControlsController");
        _controls = controlsController.GetComponent<GameControlsController>().controls;

        // The Menu action loads the same scene that BackToMainMenu loads, one build index below
        // the active scene.
        _controls.GameStates.Menu.performed += ctx => SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);

        // Init is set directly so that none of its side effects run. The Started call that follows
        // then differs from the current state and so passes the equality guard.
        CurrentGameState = GameState.Init;
        SetGameState(GameState.Started);
    }

    // Update is called once per frame
    private void Update()
    {
        // Every case is empty, so no work happens per frame; all behaviour runs on transitions in
        // SetGameState.
        switch (CurrentGameState)
        {
            case GameState.Init:
                break;
            case GameState.Started:
                break;
            case GameState.Lost:
                break;
            case GameState.Searching:
                break;
            case GameState.Found:
                break;
            case GameState.Released:
                break;
            case GameState.Finish:
                break;
        }
    }

    public void SetGameState(GameState newState)
    {
        // Asking for the current state again does nothing, so the status text and indicator are
        // not reset by a repeated request.
        if (CurrentGameState == newState) return;

        CurrentGameState = newState;
        // Init and Lost have no case here: switching to them only stores the value.
        switch (CurrentGameState)
        {
            case GameState.Started:
                PrintStatus("Game started!");
                AllowPlayerControl(false);
                StartCoroutine(CollideWithCastor());
                break;
            case GameState.Searching:
                PrintStatus("You have lost your twin brother. Find him!");
                AllowPlayerControl(true);
                ActivateDirectionIndicator(castor);
                break;
            case GameState.Found:
                PrintStatus("You have found your twin brother. Bring him back!");
                // Upsilon's automatic hook is off while Castor is carried and is turned back on at
                // Released, so it can catch Castor again at that point.
                upsilon.GetComponent<AutomaticHook>().enabled = false;
                AllowPlayerControl(true);
                ActivateDirectionIndicator(castorDestination);
                break;
            case GameState.Released:
                PrintStatus("Your twin brother is now safe. Get back!");
                upsilon.GetComponent<AutomaticHook>().enabled = true;
                castor.GetComponent<MoveToDestination>().enabled = true;
                AllowPlayerControl(true);
                break;
            case GameState.Finish:
                PrintStatus("Gemini is complete again. You win!");
                AllowPlayerControl(false);
                pollux.GetComponent<MoveToDestination>().enabled = true;
                StartCoroutine(BackToMainMenu());
                break;
        }
    }

    /// <summary>
    /// Receives the hook object that just hooked something. Rho hooking turns off Pollux's
    /// indicator in any state. Upsilon hooking ends the game only once Castor has been released.
    /// </summary>
    public void AutomaticHookHappend(GameObject gameObject)
    {
        // Deactivate direction indicator for Pollux when he found his twin
        // Regardless of whether he found Castor in time or not
        if (gameObject == rho)
            pollux.GetComponentInChildren<DirectionIndicator>().enabled = false;

        if (CurrentGameState == GameState.Released && gameObject == upsilon)
            SetGameState(GameState.Finish);
    }

    private IEnumerator CollideWithCastor()
    {
        // After three seconds, Rho's break force is set to 1 on both the stored value and the live
        // joint, so the impulse below can tear the joint. Setting both also covers any later hook.
        yield return new WaitForSeconds(3);
        AutomaticHook rhoHook = rho.GetComponent<AutomaticHook>();
        rhoHook.breakForce = rhoHook.HookJoint.breakForce = 1.0f;

        // The impulse has up to 50 units of magnitude in a random direction; its z part is dropped
        // in the Vector2 conversion.
        Vector3 collideDirection = Random.insideUnitSphere * 50.0f;
        castor.GetComponent<Rigidbody2D>().AddForce(collideDirection, ForceMode2D.Impulse);
        PrintStatus("Something collided with your twin!");
        // Waiting one physics step lets the impulse break the weakened joint before the break
        // force goes back to infinity.
        yield return new WaitForFixedUpdate();
        rhoHook.breakForce = rhoHook.HookJoint.breakForce = Mathf.Infinity;

        SetGameState(GameState.Searching);
    }

    private void AllowPlayerControl(bool allow)
    {
        pollux.GetComponent<PlayerControls>().enabled = allow;
    }

    private void ActivateDirectionIndicator(GameObject gameObject)
    {
        // This finds the first DirectionIndicator on Pollux or his children, the same one
        // AutomaticHookHappend turns off.
        DirectionIndicator indicator = pollux.GetComponentInChildren<DirectionIndicator>();
        indicator.direction = gameObject;
        indicator.enabled = true;
    }

    private void PrintStatus(string status)
    {
        statusText.GetComponent<TextMeshProUGUI>().text = status;
    }

    private IEnumerator BackToMainMenu()
    {
        yield return new WaitForSeconds(10);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
}
