// Not Unity API: host-side input for the level editor (key and mouse use in the Unity editor's play mode):
// `hold KEY COMMAND` runs COMMAND with KEY held down at its start; `rclick PATH` / `mclick PATH` press with the
// right or middle mouse button. EngineHost.Execute hands it the commands it does not know.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class EditorInput
    {
        // False for a command it does not know.
        internal static bool Execute(string cmd, string rest)
        {
            switch (cmd)
            {
                case "hold":
                    int sp = rest.IndexOf(' ');
                    if (sp < 0) throw new ArgumentException("usage: hold KEY COMMAND");
                    string key = rest.Substring(0, sp);
                    // Down (and held) for a frame; COMMAND's pointer press comes before the key goes up.
                    Input.Press(Input.Parse(key)); // Unity's key names ("1" is Alpha1) or KeyCode names
                    EngineHost.Frame();
                    EngineHost.Execute(rest.Substring(sp + 1));
                    return true;
                case "rclick": Press(rest, PointerEventData.InputButton.Right); return true;
                case "mclick": Press(rest, PointerEventData.InputButton.Middle); return true;
            }
            return false;
        }

        // Pointer down and up with that button on the first object from PATH up that takes them.
        static void Press(string path, PointerEventData.InputButton button)
        {
            var go = EngineHost.Find(path.Trim('"'));
            if (go == null || !go.activeInHierarchy) throw new ArgumentException($"no active object at '{path}'");
            var data = new PointerEventData(EventSystem.current) { button = button, position = go.transform.position, pointerEnter = go, rawPointerPress = go };
            Transform t = go.transform;
            while (t != null && !t.GetComponents<Component>().Any(c => c is IPointerDownHandler && (!(c is Behaviour b) || b.isActiveAndEnabled))) t = t.parent;
            if (t == null) { EngineHost.Frames(3); return; }
            data.pointerPress = t.gameObject;
            foreach (var h in t.GetComponents<Component>().OfType<IPointerDownHandler>().ToArray())
                try { h.OnPointerDown(data); } catch (Exception e) { Engine.Report(e, h, "OnPointerDown"); }
            EngineHost.Frame();
            foreach (var h in t.GetComponents<Component>().OfType<IPointerUpHandler>().ToArray())
                try { h.OnPointerUp(data); } catch (Exception e) { Engine.Report(e, h, "OnPointerUp"); }
            EngineHost.Frames(3);
        }
    }
}
