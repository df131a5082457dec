using UnityEngine;

/// <summary>
/// A Bezier curve whose control points are this object's children, in child order, in world space,
/// so moving or turning this object carries the curve with it. The curve starts at the first child
/// and ends at the last one (or back at the first when close is set). GetPointAt takes the fraction
/// of the arc length, so equal steps of t give equal distances along the curve.
/// </summary>
public class BezierCurve : MonoBehaviour
{
    /// <summary>
    /// When set, the curve returns from the last point to the first.
    /// </summary>
    public bool close;

    /// <summary>
    /// Samples taken along the curve to measure its length and map arc length to the curve.
    /// </summary>
    const int Samples = 64;

    /// <summary>
    /// Arc length in world units, measured from the current child positions.
    /// </summary>
    public float length
    {
        get { return Length(Polyline()); }
    }

    /// <summary>
    /// The point at fraction t of the arc length: 0 is the start, 1 the end. Values outside 0..1 are
    /// clamped to the ends (with close set, they wrap around the loop).
    /// </summary>
    public Vector3 GetPointAt(float t)
    {
        Vector3[] line = Polyline();
        if (line.Length == 0)
        {
            return transform.position;
        }

        t = close ? Mathf.Repeat(t, 1) : Mathf.Clamp01(t);

        // Walks the sampled polyline until the wanted distance is reached.
        float wanted = t * Length(line);
        float travelled = 0;
        for (int i = 1; i < line.Length; i++)
        {
            float step = Vector3.Distance(line[i - 1], line[i]);
            if (travelled + step >= wanted && step > 0)
            {
                return Vector3.Lerp(line[i - 1], line[i], (wanted - travelled) / step);
            }
            travelled += step;
        }
        return line[line.Length - 1];
    }

    /// <summary>
    /// The curve sampled at Samples + 1 evenly spaced parameters; empty when there are no control
    /// points.
    /// </summary>
    Vector3[] Polyline()
    {
        Vector3[] points = ControlPoints();
        if (points.Length == 0)
        {
            return points;
        }
        Vector3[] line = new Vector3[Samples + 1];
        for (int i = 0; i <= Samples; i++)
        {
            line[i] = Evaluate(points, (float)i / Samples);
        }
        return line;
    }

    static float Length(Vector3[] line)
    {
        float total = 0;
        for (int i = 1; i < line.Length; i++)
        {
            total += Vector3.Distance(line[i - 1], line[i]);
        }
        return total;
    }

    Vector3[] ControlPoints()
    {
        int count = transform.childCount;
        int total = (close && count > 1) ? count + 1 : count;
        Vector3[] points = new Vector3[total];
        for (int i = 0; i < count; i++)
        {
            points[i] = transform.GetChild(i).position;
        }
        if (total > count)
        {
            points[count] = points[0];
        }
        return points;
    }

    /// <summary>
    /// De Casteljau evaluation at curve parameter u (0..1).
    /// </summary>
    static Vector3 Evaluate(Vector3[] points, float u)
    {
        Vector3[] work = (Vector3[])points.Clone();
        for (int level = work.Length - 1; level > 0; level--)
        {
            for (int i = 0; i < level; i++)
            {
                work[i] = work[i] + (work[i + 1] - work[i]) * u;
            }
        }
        return work[0];
    }
}
