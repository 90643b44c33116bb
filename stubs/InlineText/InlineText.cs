// Stand-in for the outside inline-sprite text plug-in (InlineText, SpriteGraphic, InlineManager).
using UnityEngine;
using UnityEngine.UI;

public class InlineText : Text {
}

public class SpriteGraphic : MaskableGraphic {
}

public class InlineManager : MonoBehaviour {
}
