// A plain stand-in for Unity's UI, scene management and event system types, not Unity itself: only
// the members src/ and example/ call. The host calls the handlers that a scene would wire to them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    /// <summary>
    /// The host registers each build index with its name and its builder.
    /// </summary>
    public static class SceneManager
    {
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int next = -1;
        static int active;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => next = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene(scenes[active].name);

        internal static bool Load()
        {
            if (next < 0)
                return false;
            Engine.components.ForEach(c => c.gameObject.destroyed = true);
            Engine.components.Clear();
            Engine.routines.Clear();
            active = next;
            next = -1;
            scenes[active].build();
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
