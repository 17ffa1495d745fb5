using UnityEngine.InputSystem;

// The game's input actions. In Unity this class is generated from the project's input actions asset.
public class GameControls
{
    public GameStatesActions GameStates = new GameStatesActions();
    public PlayerControlsActions PlayerControls = new PlayerControlsActions();

    private InputAction[] Actions => new[] { GameStates.Menu, PlayerControls.Move, PlayerControls.Hook, PlayerControls.Boost };

    public void Enable()
    {
        foreach (InputAction action in Actions)
            action.Enable();
    }

    public void Disable()
    {
        foreach (InputAction action in Actions)
            action.Disable();
    }

    public class GameStatesActions
    {
        public InputAction Menu = new InputAction(); // Button
    }

    public class PlayerControlsActions
    {
        public InputAction Move = new InputAction(); // Vector2
        public InputAction Hook = new InputAction(); // Button
        public InputAction Boost = new InputAction(); // Button
    }
}
