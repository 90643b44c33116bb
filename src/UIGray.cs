/*
 * Grays out a UI hierarchy and restores it. SetGrayState attaches this component on demand and
 * dispatches to SetGray or CancelGray. Images are switched between GamePool's half-gray and
 * default materials. Text and shadow colors are averaged to gray, with their originals saved in
 * two dictionaries so CancelGray can put them back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGray : MonoBehaviour
{
    private Dictionary<Shadow, Color> shadowContainer = new Dictionary<Shadow, Color>();
    private Dictionary<Text, Color> txtContainer = new Dictionary<Text, Color>();
    /// <summary>
    /// 设置ui变灰
    /// </summary>
    public static void SetGrayState(GameObject go, bool isGray, bool includeChildren = true)
    {
        UIGray gry = go.GetComponent<UIGray>();
        if (gry == null)
        {
            gry = go.AddComponent<UIGray>();
        }
        if (isGray)
        {
            gry.SetGray(includeChildren);
        }
        else
        {
            gry.CancelGray();
        }
    }

    public void SetGray(bool includeChildren = true)
    {
        Image[] images = includeChildren ? GetComponentsInChildren<Image>(true) : GetComponents<Image>();
        foreach (Image image in images)
        {
            GamePool.SetHalfGrayMaterial(image);
        }
        Text[] txts = includeChildren ? GetComponentsInChildren<Text>(true) : GetComponents<Text>();
        foreach (Text txt in txts)
        {
            // Only the first graying records a color, so repeated SetGray calls keep the true
            // original instead of an already gray one.
            if (!txtContainer.ContainsKey(txt))
            {
                txtContainer.Add(txt, txt.color);
                txt.color = GetGrayColor(txt.color);
            }

            var shadows = txt.GetComponents<Shadow>();
            if (shadows != null)
            {
                foreach (Shadow shadow in shadows)
                {
                    if (!shadowContainer.ContainsKey(shadow))
                    {
                        shadowContainer.Add(shadow, shadow.effectColor);
                        shadow.effectColor = GetGrayColor(shadow.effectColor);
                    }
                }
            }
        }
    }

    public void CancelGray()
    {
        // Restores images in all children, even when the graying used includeChildren false.
        Image[] images = GetComponentsInChildren<Image>(true);
        foreach (Image image in images)
        {
            GamePool.SetUIDefaultMaterial(image);
        }
        if (txtContainer != null && txtContainer.Count > 0)
        {
            foreach (var item in txtContainer)
            {
                // Unity's null check skips texts destroyed since they were grayed.
                if (item.Key != null)
                {
                    item.Key.color = item.Value;
                }
            }
            // Clearing lets a later SetGray record fresh originals.
            txtContainer.Clear();
        }
        if (shadowContainer != null && shadowContainer.Count > 0)
        {
            foreach (var item in shadowContainer)
            {
                if (item.Key != null)
                {
                    item.Key.effectColor = item.Value;
                }
            }
            shadowContainer.Clear();
        }
    }

    private Color GetGrayColor(Color c)
    {
        // Averages the channels and keeps alpha: (0.9, 0.3, 0.0) gives 0.4 for each.
        var value = (c.r + c.g + c.b) / 3f;
        return new Color(value, value, value, c.a);
    }
}
