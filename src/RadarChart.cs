using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A filled radar (spider) chart: one corner per axis, each at its value's share of the axis
/// maximum times the radius, which is half the smaller side of the rect.
/// </summary>
public class RadarChart : MaskableGraphic
{
    private float[] values = new float[0];
    private float[] maxValues = new float[0];
    private int startAngle = 90;
    private bool clockwise = true;

    public void SetRadarData(LuaTable values, LuaTable maxValues)
    {
        SetRadarData(values, maxValues, 90, true);
    }

    /// <summary>
    /// startAngle is the direction of the first axis in degrees, counterclockwise from the right,
    /// so 90 points it up.
    /// </summary>
    public void SetRadarData(LuaTable values, LuaTable maxValues, int startAngle)
    {
        SetRadarData(values, maxValues, startAngle, true);
    }

    /// <summary>
    /// The tables are 1-based Lua arrays of numbers, one entry per axis. clockwise sets the
    /// direction in which the later axes follow the first.
    /// </summary>
    public void SetRadarData(LuaTable values, LuaTable maxValues, int startAngle, bool clockwise)
    {
        this.values = ToFloats(values);
        this.maxValues = ToFloats(maxValues);
        this.startAngle = startAngle;
        this.clockwise = clockwise;
    }

    /// <summary>
    /// Rebuilds the mesh from the last data.
    /// </summary>
    public void refresh()
    {
        SetVerticesDirty();
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
        int count = values.Length;
        if (count < 3)
        {
            return;
        }
        Rect rect = rectTransform.rect;
        Vector2 center = rect.center;
        float radius = Mathf.Min(rect.width, rect.height) / 2;
        float step = (clockwise ? -360f : 360f) / count;
        vh.AddVert(center, color, Vector2.zero);
        for (int i = 0; i < count; i++)
        {
            float angle = (startAngle + step * i) * Mathf.Deg2Rad;
            float length = values[i] / maxValues[i] * radius;
            Vector2 corner = center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * length;
            vh.AddVert(corner, color, Vector2.zero);
        }
        // A fan from the centre (vertex 0) through each pair of neighbouring corners.
        for (int i = 1; i <= count; i++)
        {
            vh.AddTriangle(0, i, i % count + 1);
        }
    }

    private static float[] ToFloats(LuaTable table)
    {
        float[] result = new float[table.Length];
        for (int i = 1; i <= table.Length; i++)
        {
            result[i - 1] = System.Convert.ToSingle(table[i]);
        }
        return result;
    }
}
