// Stand-in for the game engine's UI input module (UnityEngine.EventSystems): what a finger's tap or
// the on-screen keyboard does to a UI object, for the player's typed commands.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class UIInput
    {
        // Why a finger could not reach the object (null when it can): inactive, no handler,
        // nothing that catches the ray, a CanvasGroup that lets rays through, a canvas or raycaster
        // that is off, or a control that is not interactable.
        static string Refusal(GameObject go)
        {
            if (go == null) return "no such object";
            if (!go.activeInHierarchy) return go.name + " is not active";
            var graphics = go.GetComponentsInChildren<Graphic>();
            if (graphics.Length > 0 && System.Array.TrueForAll(graphics, g => !g.enabled || !g.raycastTarget))
                return go.name + " has no raycast target";
            for (var t = go.transform; t != null; t = t.parent)
            {
                bool stop = false;
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.blocksRaycasts) return go.name + " is under a CanvasGroup that does not block raycasts (" + t.name + ")";
                    if (group.ignoreParentGroups) stop = true;
                }
                if (stop) break;
            }
            bool anyCanvas;
            var canvas = CanvasOf(go, out anyCanvas);
            if (anyCanvas && canvas == null) return go.name + " is on a disabled canvas";
            var raycaster = canvas != null ? canvas.GetComponent<GraphicRaycaster>() : null;
            if (raycaster != null && !raycaster.enabled) return go.name + " is on a canvas whose raycaster is off (" + canvas.name + ")";
            var handler = ExecuteEvents.GetEventHandler<IPointerDownHandler>(go) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            if (handler == null) return go.name + " has nothing that handles a tap";
            var selectable = handler.GetComponent<Selectable>();
            if (selectable != null && selectable.enabled && !selectable.IsInteractable()) return handler.name + " is not interactable";
            return null;
        }

        // A graphic belongs to the nearest enabled canvas above it, as the engine caches it.
        static Canvas CanvasOf(GameObject go, out bool anyCanvas)
        {
            anyCanvas = false;
            for (var t = go.transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas == null) continue;
                anyCanvas = true;
                if (canvas.enabled) return canvas;
            }
            return null;
        }

        static PointerEventData Pointer(GameObject go)
        {
            bool anyCanvas;
            var canvas = CanvasOf(go, out anyCanvas);
            var cam = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
            var data = new PointerEventData(EventSystem.current);
            data.position = RectTransformUtility.WorldToScreenPoint(cam, go.transform.position);
            data.pressEventCamera = cam;
            return data;
        }

        // A touch on the object: enter, down (which selects a control), up, click, exit, sent as
        // the input module sends them to the handlers found up the hierarchy. A press outside the
        // selected object clears the selection first.
        public static string Tap(GameObject go)
        {
            string refusal = Refusal(go);
            if (refusal != null) return refusal;
            var data = Pointer(go);
            var system = EventSystem.current;
            if (system != null && ExecuteEvents.GetEventHandler<ISelectHandler>(go) != system.currentSelectedGameObject)
                system.SetSelectedGameObject(null, data);
            ToEachLevel(go, data, ExecuteEvents.pointerEnterHandler);
            var pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
            if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
            if (pressed != null && pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
                ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
            ToEachLevel(go, data, ExecuteEvents.pointerExitHandler);
            return null;
        }

        // Enter and exit go to every object from the touched one up to the root.
        static void ToEachLevel<T>(GameObject go, PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            for (var t = go.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, data, function);
        }

        // Typing into an InputField: it is selected, its text set (onValueChanged), then onEndEdit.
        // On a Dropdown: the option with that text picked from its list (onValueChanged).
        public static string Type(GameObject go, string text)
        {
            string refusal = Refusal(go);
            if (refusal != null) return refusal;
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null && dropdown.enabled)
            {
                int index = dropdown.options.FindIndex(o => o.text == text);
                if (index < 0) return go.name + " has no option " + text;
                dropdown.value = index;
                return null;
            }
            var field = go.GetComponent<InputField>();
            if (field == null || !field.enabled) return go.name + " has no InputField";
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(go, Pointer(go));
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return null;
        }
    }
}
