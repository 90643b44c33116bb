// Stands in for DragonBones' data asset (DragonBones.UnityDragonBonesData); its ".asset" JSON fills the fields:
// {"armatures": [{"name": "hero", "slots": [{"name": "weapon", "x": 1, "y": 2, "displays": ["sword"]}],
//                 "animations": [{"name": "idle", "duration": 0.5}]}]}   (duration: seconds of one play)
using System;
using UnityEngine;

namespace DragonBones
{
    public class UnityDragonBonesData : ScriptableObject
    {
        public ArmatureEntry[] armatures;

        [Serializable]
        public class ArmatureEntry
        {
            public string name;
            public SlotEntry[] slots;
            public AnimationEntry[] animations;
        }

        [Serializable]
        public class SlotEntry
        {
            public string name;
            public float x, y;
            public string[] displays;
        }

        [Serializable]
        public class AnimationEntry
        {
            public string name;
            public float duration;
        }
    }
}
