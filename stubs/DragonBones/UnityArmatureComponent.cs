// Stands in for DragonBones' UnityArmatureComponent: it holds the armature built on its GameObject.
using UnityEngine;

namespace DragonBones
{
    public class UnityArmatureComponent : MonoBehaviour
    {
        public Armature armature { get; internal set; }

        // Nothing is drawn here, so the sorting is only kept.
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }
}
