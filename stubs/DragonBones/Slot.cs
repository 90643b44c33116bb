// Stands in for DragonBones' Slot and UnitySlot: a named child GameObject of the armature's.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class Slot
    {
        internal readonly string name;
        internal readonly GameObject gameObject;
        Armature child;

        internal Slot(string name, GameObject gameObject)
        {
            this.name = name;
            this.gameObject = gameObject;
        }

        // The slot's GameObject.
        public object display => gameObject;

        // The child's display goes under the slot's GameObject; the one it replaces is hidden.
        public Armature childArmature
        {
            get => child;
            set
            {
                if (child == value) return;
                if (child != null)
                {
                    child.parent = null;
                    ((GameObject)child.display).SetActive(false);
                }
                value?.RemoveFromParent();
                child = value;
                if (value == null) return;
                value.parent = this;
                var go = (GameObject)value.display;
                go.transform.SetParent(gameObject.transform, false);
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
            }
        }
    }

    public class UnitySlot : Slot
    {
        internal UnitySlot(string name, GameObject gameObject, List<string> displayNames) : base(name, gameObject)
        {
            displayListName = displayNames;
            displayIndex = displayNames.Count > 0 ? 0 : -1;
        }

        // The names of the displays the slot can show, and which one it shows (-1: none).
        public List<string> displayListName { get; }
        public int displayIndex { get; set; }

        // The GameObject the slot shows on.
        public GameObject renderDisplay => gameObject;

        // Nothing is drawn here, so a redraw request does nothing.
        public void InvalidUpdate()
        {
        }
    }
}
