// Not Unity API: the host side of the engine stand-in (scenes, boot, frames, the line-command input loop) for the start and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        const int FramesAfterCommand = 3;

        public static void RegisterScene(string sceneName, string resourcePath)
        {
            SceneManager.s_Registered.RemoveAll(s => s.name == sceneName);
            SceneManager.s_Registered.Add((sceneName, resourcePath));
        }

        // Loads the scene and runs its first frames, as after any command; throws if the scene is not registered or has no file.
        public static void Boot(string sceneName)
        {
            SceneManager.LoadNow(sceneName);
            Frame();
            Engine.Broadcast("OnApplicationFocus", true);
            Frames(FramesAfterCommand - 1);
        }

        public static bool IsRunning => !Engine.s_Quit;
        public static void Frame() { Engine.RunFrame(); CheckQuit(); }
        public static void Frames(int n) { for (int i = 0; i < n && !Engine.s_Quit; i++) Frame(); }
        public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Ceiling(seconds / Time.FrameSeconds - 1e-3)));

        static void CheckQuit()
        {
            if (!Engine.s_QuitRequested || Engine.s_Quit) return;
            Engine.Broadcast("OnApplicationQuit");
            foreach (var go in Engine.s_Roots.ToArray()) if (!go.m_Destroyed) go.DestroyNow();
            Engine.s_Quit = true;
        }

        // A command a line; frames run between them; the end of input quits.
        public static void Run(TextReader input)
        {
            string line;
            while (!Engine.s_Quit && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
                if (!Execute(line)) break;
            }
            if (!Engine.s_Quit) Execute("quit");
        }

        public static void Reset()
        {
            Engine.Clear();
            Random.InitState(0x5EED);
            Input.Clear();
            SceneManager.Clear();
            AssetLoader.Clear();
            PlayerPrefs.Reload();
            ScriptableObject.s_Live.Clear();
        }

        // One input command; false once the application has quit.
        public static bool Execute(string commandLine)
        {
            if (Engine.s_Quit) return false;
            string line = commandLine.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return true;
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (cmd)
                {
                    case "click": Click(rest); break;
                    case "type": TypeText(rest); break;
                    case "key":
                        Input.Press(Input.Parse(rest));
                        Frames(FramesAfterCommand);
                        break;
                    case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "focus": Engine.Broadcast("OnApplicationFocus", bool.Parse(rest)); Frames(FramesAfterCommand); break;
                    case "show": Show(rest); break;
                    case "call": CallMethod(rest); break;
                    case "quit": Application.Quit(); CheckQuit(); break;
                    default: if (!EditorInput.Execute(cmd, rest)) Console.WriteLine($"error: unknown command '{cmd}' (click, type, key, wait, focus, show, call, quit)"); break;
                }
            }
            catch (CommandError e) { Console.WriteLine("error: " + e.Message); }
            catch (FormatException e) { Console.WriteLine($"error: {line}: {e.Message}"); }
            catch (ArgumentException e) { Console.WriteLine($"error: {line}: {e.Message}"); }
            return !Engine.s_Quit;
        }

        sealed class CommandError : Exception { public CommandError(string m) : base(m) { } }

        // ---- paths: '/'-separated names from a scene root; a number picks a child by index ----
        public static GameObject Find(string path)
        {
            var parts = path.Trim().Trim('/').Split('/');
            GameObject go = Pick(Engine.s_Roots.Where(g => !g.m_Destroyed).ToList(), parts[0]);
            for (int i = 1; go != null && i < parts.Length; i++)
                go = Pick(go.transform.m_Children.Select(t => t.gameObject).ToList(), parts[i]);
            return go;
        }

        static GameObject Pick(List<GameObject> list, string part)
        {
            if (int.TryParse(part, out int i)) return i >= 0 && i < list.Count ? list[i] : null;
            return list.FirstOrDefault(g => g.name == part && g.activeSelf) ?? list.FirstOrDefault(g => g.name == part);
        }

        static GameObject Active(string path)
        {
            if (path.Length == 0) throw new CommandError("a path is needed");
            var go = Find(path) ?? throw new CommandError($"no object at '{path}'");
            if (!go.activeInHierarchy) throw new CommandError($"'{path}' is not active");
            return go;
        }

        // "quoted path" rest, or first-word rest
        static (string first, string rest) Split(string s)
        {
            if (s.StartsWith("\""))
            {
                int end = s.IndexOf('"', 1);
                if (end > 0) return (s.Substring(1, end - 1), s.Substring(end + 1).TrimStart());
            }
            int sp = s.IndexOf(' ');
            return sp < 0 ? (s, "") : (s.Substring(0, sp), s.Substring(sp + 1));
        }

        // ---- click: pointer down, up and click, as the event system sends them ----
        static void Click(string path)
        {
            var target = Active(path.Trim('"'));
            if (!CanvasGroup.Allows(target.transform, g => g.blocksRaycasts))
                throw new CommandError($"'{path}' takes no clicks: a CanvasGroup at or above it has blocksRaycasts off");
            for (var t = target.transform; t != null; t = t.parent)
                if (t.gameObject.m_Components.Any(c => (c is Canvas || c is UI.GraphicRaycaster) && !((Behaviour)c).enabled))
                    throw new CommandError($"'{path}' takes no clicks: a Canvas or GraphicRaycaster at or above it is disabled");
            // The click goes straight to the object at the path, not through a raycast from a
            // screen position as Unity's EventSystem does, so an object covered by another one
            // still gets it.
            var p = target.transform.position;
            var data = new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = new Vector2(p.x, p.y),
                pressPosition = new Vector2(p.x, p.y),
                pointerEnter = target,
                rawPointerPress = target,
                eligibleForClick = true,
                clickCount = 1,
                clickTime = Time.unscaledTime,
            };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            var press = Send<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? Handler<IPointerClickHandler>(target);
            data.pointerPress = press;
            Frame();
            if (press != null) Send<IPointerUpHandler>(press, h => h.OnPointerUp(data), false);
            if (press != null && press == Handler<IPointerClickHandler>(target)) Send<IPointerClickHandler>(press, h => h.OnPointerClick(data), false);
            Frames(FramesAfterCommand);
        }

        static bool Takes<T>(Component c) => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled);

        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (t.gameObject.m_Components.Any(Takes<T>)) return t.gameObject;
            return null;
        }

        // Calls every handler of that kind on the first object, from go up its parents, that has one.
        static GameObject Send<T>(GameObject go, Action<T> call, bool upward = true)
        {
            var handler = upward ? Handler<T>(go) : go;
            if (handler == null) return null;
            foreach (var c in handler.m_Components.Where(Takes<T>).ToArray())
            {
                try { call((T)(object)c); }
                catch (Exception e) { Engine.Report(e, c, typeof(T).Name); }
            }
            return handler;
        }

        // ---- type: an InputField's text, then its onEndEdit ----
        static void TypeText(string rest)
        {
            var (path, text) = Split(rest);
            var field = Active(path).GetComponent<UI.InputField>() ?? throw new CommandError($"no InputField at '{path}'");
            try
            {
                field.text = text;
                field.onEndEdit.Invoke(text);
            }
            catch (Exception e) { Engine.Report(e, field, "type"); }
            Frames(FramesAfterCommand);
        }

        // ---- call: a public method of a component (parameters all optional), as the inspector's buttons do ----
        static void CallMethod(string rest)
        {
            int sp = rest.LastIndexOf(' ');
            if (sp < 0) throw new CommandError("usage: call PATH METHOD");
            string path = rest.Substring(0, sp).Trim().Trim('"'), method = rest.Substring(sp + 1);
            var go = Find(path) ?? throw new CommandError($"no object at '{path}'");
            foreach (var c in go.m_Components.ToArray())
            {
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == method && x.GetParameters().All(p => p.IsOptional));
                if (m == null) continue;
                var result = Engine.Invoke(c, m, m.GetParameters().Select(p => p.DefaultValue).ToArray());
                if (m.ReturnType == typeof(System.Collections.IEnumerator) && c is MonoBehaviour mb && result != null)
                    mb.StartCoroutine((System.Collections.IEnumerator)result);
                Frames(FramesAfterCommand);
                return;
            }
            throw new CommandError($"no component on '{path}' has a public method {method}()");
        }

        // ---- show: the active objects as an indented tree, with the text of each Text ----
        static void Show(string path)
        {
            IEnumerable<GameObject> tops = path.Length == 0 ? Engine.s_Roots.Where(g => g.activeSelf && !g.m_Destroyed && !Undrawn(g)).ToArray() : new[] { Active(path.Trim('"')) };
            foreach (var go in tops) ShowNode(go, 0, "");
        }

        // Not on the screen: under a disabled Canvas, under a CanvasGroup whose alpha is 0, or scaled to nothing.
        static bool Undrawn(GameObject go)
        {
            var canvas = go.GetComponent<Canvas>();
            var group = go.GetComponent<CanvasGroup>();
            Vector3 scale = go.transform.localScale;
            return (canvas != null && !canvas.enabled) || (group != null && group.enabled && group.alpha <= 0f) || scale.x == 0 || scale.y == 0;
        }

        static void ShowNode(GameObject go, int depth, string suffix)
        {
            string texts = string.Join(" ", go.GetComponents<UI.Text>().Select(t => "\"" + (t.text ?? "").Replace("\n", "\\n") + "\""));
            Console.WriteLine(new string(' ', depth * 2) + go.name + suffix + (texts.Length > 0 ? " " + texts : ""));
            var kids = go.transform.m_Children.Select(t => t.gameObject).ToList();
            for (int i = 0; i < kids.Count; i++)
                if (kids[i].activeSelf && !Undrawn(kids[i]))
                    ShowNode(kids[i], depth + 1, kids.Count(k => k.name == kids[i].name) > 1 ? " #" + i : "");
        }
    }
}
