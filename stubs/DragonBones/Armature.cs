// Stands in for DragonBones' Armature, Animation and AnimationState.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public class Armature
    {
        readonly List<Slot> slots;
        internal WorldClock clockField;
        internal Slot parent;
        bool disposed;

        internal Armature(GameObject display, List<Slot> slots, Dictionary<string, float> animationLengths)
        {
            this.display = display;
            this.slots = slots;
            animation = new Animation(this, animationLengths);
        }

        // The armature's GameObject.
        public object display { get; }
        public Animation animation { get; }
        public EventDispatcher eventDispatcher { get; } = new EventDispatcher();

        // Null takes it out of its clock; a child armature in no clock is driven by its parent's slot.
        public WorldClock clock
        {
            get => clockField;
            set
            {
                if (value != null) value.Add(this);
                else clockField?.Remove(this);
            }
        }

        // Only kept: nothing here depends on them.
        public bool isIndependent { get; set; }
        public bool flipX { get; set; }

        internal bool Gone => disposed || (GameObject)display == null;

        public Slot GetSlot(string name)
        {
            return slots.Find(s => s.name == name);
        }

        // Leaves the slot that holds it, which hides its display.
        public void RemoveFromParent()
        {
            if (parent != null) parent.childArmature = null;
        }

        // Leaves its clock and its slot; its display is destroyed.
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            clock = null;
            RemoveFromParent();
            Object.Destroy((GameObject)display);
        }

        internal void AdvanceTime(float passedTime)
        {
            if (disposed) return;
            animation.AdvanceTime(passedTime);
            foreach (Slot slot in slots.ToArray())
            {
                Armature child = slot.childArmature;
                if (child != null && child.clockField == null) child.AdvanceTime(passedTime);
            }
        }
    }

    public class Animation
    {
        readonly Armature armature;
        readonly Dictionary<string, float> lengths;
        AnimationState state;

        internal Animation(Armature armature, Dictionary<string, float> lengths)
        {
            this.armature = armature;
            this.lengths = lengths;
        }

        // Plays from the start playTimes times (below 1: for ever); null for an unknown name.
        public AnimationState Play(string animationName, int playTimes)
        {
            if (animationName == null || !lengths.TryGetValue(animationName, out float length)) return null;
            return state = new AnimationState(length, playTimes);
        }

        // LOOP_COMPLETE is sent at the end of each play, the last one too.
        internal void AdvanceTime(float passedTime)
        {
            AnimationState s = state;
            if (s == null || s.done) return;
            s.time += passedTime;
            // The 1e-4 absorbs rounding in summed frame times; an empty animation plays once a frame.
            int plays = s.totalTime > 0 ? (int)((s.time + 1e-4f) / s.totalTime) : s.played + 1;
            while (state == s && !s.done && s.played < plays)
            {
                s.played++;
                if (s.playTimes > 0 && s.played >= s.playTimes) s.done = true;
                armature.eventDispatcher.Dispatch(EventObject.LOOP_COMPLETE, new EventObject(armature));
            }
        }
    }

    public class AnimationState
    {
        internal readonly int playTimes;
        internal float time;
        internal int played;
        internal bool done;

        internal AnimationState(float totalTime, int playTimes)
        {
            this.totalTime = totalTime;
            this.playTimes = playTimes;
        }

        // Seconds of one play.
        public float totalTime { get; }
    }
}
