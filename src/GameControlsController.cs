using UnityEngine;

public class GameControlsController : MonoBehaviour
{
    // Created with the component, before any other script's Awake reads it
    public GameControls controls = new GameControls();

    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }
}
