/*
 * Routes each Escape key release to one registered BackHandler. Registering a handler starts one
 * shared polling coroutine that checks input every frame. On release, the list is re-sorted with
 * BackHandler.Compare and only the first handler's Back runs.
 */
using System.Collections;
using System.Collections.Generic;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Back
{
    public static class BackManager
    {
        private static readonly List<BackHandler> handlers = new List<BackHandler>();

        private static Coroutine coroutine;

        public static void RegisterHandler(BackHandler handler)
        {
            // Duplicates are ignored, so each handler appears at most once.
            if (!handlers.Contains(handler)) handlers.Add(handler);
            TryStartUpdate();
        }

        public static void RemoveHandler(BackHandler handler)
        {
            handlers.Remove(handler);
        }

        private static void Refresh()
        {
            handlers.Sort(BackHandler.Compare);
        }

        private static void TryStartUpdate()
        {
            // The null check keeps a single polling loop however many handlers register.
            if (coroutine == null) coroutine = CoroutineManager.StartCoroutine(Update());
        }

        private static IEnumerator Update()
        {
            while (true)
            {
                CheckInput();
                yield return null;
            }
        }

        private static void CheckInput()
        {
            // Back button.
            if (Input.GetKeyUp(KeyCode.Escape) && handlers.Count > 0)
            {
                // Sorting on each press means the order Compare gives at that moment picks the
                // handler.
                Refresh();
                handlers[0].Back();
            }
        }
    }
}
