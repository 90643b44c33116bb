// Stands in for DragonBones' WorldClock: it advances its armatures each frame from a scene object.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class WorldClock
    {
        readonly List<Armature> armatures = new List<Armature>();
        ClockRunner runner;

        // An armature is in one clock at most; adding it here takes it out of another.
        public void Add(Armature armature)
        {
            if (armature.clockField == this) return;
            armature.clockField?.Remove(armature);
            armatures.Add(armature);
            armature.clockField = this;
            if (runner == null)
            {
                runner = new GameObject("[DragonBones]").AddComponent<ClockRunner>();
                runner.clock = this;
            }
        }

        public void Remove(Armature armature)
        {
            if (armature.clockField != this) return;
            armatures.Remove(armature);
            armature.clockField = null;
        }

        // An armature whose display was destroyed leaves the clock.
        internal void AdvanceTime(float passedTime)
        {
            foreach (Armature armature in armatures.ToArray())
            {
                if (armature.clockField != this) continue;
                if (armature.Gone) Remove(armature);
                else armature.AdvanceTime(passedTime);
            }
        }
    }

    class ClockRunner : MonoBehaviour
    {
        internal WorldClock clock;

        void Update()
        {
            clock.AdvanceTime(Time.deltaTime);
        }
    }
}
