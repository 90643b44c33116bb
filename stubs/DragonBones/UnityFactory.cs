// Stands in for DragonBones' UnityFactory: it builds loaded armatures as a GameObject with a child per slot.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        readonly Dictionary<string, (UnityDragonBonesData.ArmatureEntry entry, float scale)> armatures =
            new Dictionary<string, (UnityDragonBonesData.ArmatureEntry, float)>();

        public WorldClock clock { get; } = new WorldClock();

        // Slot positions are scaled by armatureScale; nothing is drawn, so isUGUI and texScale are unused.
        public void LoadData(UnityDragonBonesData data, bool isUGUI, float armatureScale, float texScale)
        {
            foreach (UnityDragonBonesData.ArmatureEntry entry in data.armatures ?? new UnityDragonBonesData.ArmatureEntry[0])
                armatures[entry.name] = (entry, armatureScale);
        }

        // On a new GameObject, in no clock; null for an unknown name.
        public Armature BuildArmature(string armatureName)
        {
            return Build(armatureName, null);
        }

        // Built on gameObject (a new one when null) and driven by the factory clock; there are no
        // skins or atlases, so the three names between are unused. Null for an unknown name.
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName, string skinName, string textureAtlasName, GameObject gameObject, bool isUGUI)
        {
            Armature armature = Build(armatureName, gameObject);
            if (armature == null) return null;
            var component = ((GameObject)armature.display).AddComponent<UnityArmatureComponent>();
            component.armature = armature;
            clock.Add(armature);
            return component;
        }

        Armature Build(string armatureName, GameObject display)
        {
            if (armatureName == null || !armatures.TryGetValue(armatureName, out var found)) return null;
            if (display == null) display = new GameObject(armatureName);
            var slots = new List<Slot>();
            foreach (UnityDragonBonesData.SlotEntry s in found.entry.slots ?? new UnityDragonBonesData.SlotEntry[0])
            {
                var go = new GameObject(s.name);
                go.transform.SetParent(display.transform, false);
                go.transform.localPosition = new Vector3(s.x * found.scale, s.y * found.scale, 0);
                slots.Add(new UnitySlot(s.name, go, new List<string>(s.displays ?? new string[0])));
            }
            var lengths = new Dictionary<string, float>();
            foreach (UnityDragonBonesData.AnimationEntry a in found.entry.animations ?? new UnityDragonBonesData.AnimationEntry[0])
                lengths[a.name] = a.duration;
            return new Armature(display, slots, lengths);
        }
    }
}
