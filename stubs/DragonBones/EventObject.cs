// Stands in for DragonBones' EventObject and an armature's event dispatcher.
using System.Collections.Generic;

namespace DragonBones
{
    public delegate void ListenerDelegate(string type, EventObject eventObject);

    public class EventObject
    {
        // Sent at the end of each play of an animation.
        public const string LOOP_COMPLETE = "loopComplete";

        internal EventObject(Armature armature)
        {
            this.armature = armature;
        }

        // The armature that sent the event.
        public Armature armature { get; }
    }

    public class EventDispatcher
    {
        readonly List<(string type, ListenerDelegate listener)> listeners = new List<(string, ListenerDelegate)>();

        public void AddDBEventListener(string type, ListenerDelegate listener)
        {
            listeners.Add((type, listener));
        }

        public void RemoveDBEventListener(string type, ListenerDelegate listener)
        {
            listeners.Remove((type, listener));
        }

        // Listeners may add or remove listeners while they are called.
        internal void Dispatch(string type, EventObject eventObject)
        {
            foreach (var l in listeners.ToArray())
                if (l.type == type) l.listener(type, eventObject);
        }
    }
}
