using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The materials images share: one grey material for every greyed image, and the default one.
/// </summary>
public class GamePool {
    private static Material halfGrayMaterial;

    /// <summary>
    /// The grey material is loaded from Resources/Materials/UIHalfGray once.
    /// </summary>
    public static void SetHalfGrayMaterial(Image image) {
        if (halfGrayMaterial == null) {
            halfGrayMaterial = Resources.Load<Material>("Materials/UIHalfGray");
        }
        image.material = halfGrayMaterial;
    }

    /// <summary>
    /// Null gives the image its default material back.
    /// </summary>
    public static void SetUIDefaultMaterial(Image image) {
        image.material = null;
    }
}
