// Stand-in for Unity UI's Toggle and ToggleGroup: a click flips isOn; a group keeps at most one toggle on.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on = true;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public ToggleGroup group { get; set; }

        public bool isOn
        {
            get { return on; }
            set
            {
                if (value == on)
                {
                    return;
                }
                bool grouped = group != null && group.gameObject.activeInHierarchy;
                if (!value && grouped && !group.Toggles().Any(t => t != this && t.on))
                {
                    return;
                }
                on = value;
                if (value && grouped)
                {
                    foreach (var other in group.Toggles().Where(t => t != this))
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// The click's button is ignored here, while Unity's Toggle flips only on a left click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (Clickable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// Has no allowSwitchOff, so grouped toggles act as in Unity with it false.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        internal Toggle[] Toggles()
        {
            return Engine.SceneObjects.SelectMany(go => go.GetComponents<Toggle>()).Where(t => t.group == this && t.gameObject.activeInHierarchy).ToArray();
        }
    }
}
