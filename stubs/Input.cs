// Stand-in for Unity's Input System, TextMeshPro and scene manager (not Unity): the host performs and cancels actions
// for the keys a person types, and the status text is kept for it to read.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private bool _enabled;

        public event Action<CallbackContext> performed, canceled;

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
        }

        // The host's call: fires only while the action is enabled, at the current game time
        public void Perform(object value = null)
        {
            if (_enabled)
            {
                performed?.Invoke(new CallbackContext(value));
            }
        }

        public void Cancel()
        {
            if (_enabled)
            {
                canceled?.Invoke(new CallbackContext(null));
            }
        }

        public struct CallbackContext
        {
            private readonly object _value;

            public CallbackContext(object value)
            {
                _value = value;
                time = Time.time;
            }

            public double time { get; }

            public T ReadValue<T>() => (T)_value;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static event Action<Scene> sceneLoaded;

        // Takes effect at the end of the frame
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.activeScene };
        }

        internal static void OnLoaded()
        {
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
