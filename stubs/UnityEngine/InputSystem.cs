// Stand-in for Unity's Input System, with a keyboard: not Unity, only what the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class InputAction
    {
        public struct CallbackContext { }

        public event Action<CallbackContext> started;
        readonly List<(string part, string path)> bindings = new();

        public InputAction(string name = null, InputActionType type = InputActionType.Value, string binding = null)
        {
            if (binding != null) bindings.Add((null, binding));
        }

        public InputAction AddCompositeBinding(string composite) => this;

        public InputAction With(string part, string binding)
        {
            bindings.Add((part, binding));
            return this;
        }

        public void Enable() => Keyboard.enabled.Add(this);
        public void Disable() => Keyboard.enabled.Remove(this);

        // A 1D axis reads Positive less Negative, a plain binding 1 while held, a disabled action 0.
        public T ReadValue<T>() where T : struct => (T)(object)(!Keyboard.enabled.Contains(this) ? 0f
            : bindings.Where(b => Keyboard.held.Contains(b.path)).Sum(b => b.part == "Negative" ? -1f : 1f));

        internal void Raise(string path)
        {
            if (Keyboard.enabled.Contains(this) && bindings.Any(b => b.path == path)) started?.Invoke(new CallbackContext());
        }
    }

    // A key is held at once; its press reaches the enabled actions in the next frame, after FixedUpdate.
    public static class Keyboard
    {
        internal static readonly HashSet<InputAction> enabled = new();
        internal static readonly HashSet<string> held = new();
        static readonly List<string> pressed = new();

        public static void Press(string key)
        {
            held.Add("<Keyboard>/" + key);
            pressed.Add("<Keyboard>/" + key);
        }

        public static void Release(string key) => held.Remove("<Keyboard>/" + key);

        internal static void Raise()
        {
            pressed.ForEach(path => enabled.ToList().ForEach(action => action.Raise(path)));
            pressed.Clear();
        }

        internal static void Clear()
        {
            enabled.Clear(); held.Clear(); pressed.Clear();
        }
    }
}
