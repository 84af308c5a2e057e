// Stand-in for the Unity engine's navigation, UI and scene modules, with the members that src/ calls.
using System;

namespace UnityEngine.AI
{
    /// <summary>The agent stands at its destination at once.</summary>
    public class NavMeshAgent : Component
    {
        public void SetDestination(Vector3 target) => transform.position = target;
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built anew at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
