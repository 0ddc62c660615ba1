using UnityEngine;

public class MathExtension
{
	private float m_flTime;

    private Vector2 curpos;
	private Vector4 _coef;
	private float m_flt = .0f;

    public void Init(Vector2 start, Vector2 end, float t)
    {
        m_flt = 0.0f;
        m_flTime = t;
        _coef = new Vector4(end.x - start.x, start.x, end.y - start.y, start.y);
    }

    public bool GetNewValue(ref Vector2 newvalue)
	{
		// Each frame covers a share of the remaining distance equal to deltaTime over the
		// remaining time, so movement is linear in time; at zero time the parameter snaps to 1,
		// and once it is there the next call takes it past 1.
		m_flt += m_flTime != .0f ? (1.0f - m_flt) * Time.deltaTime / m_flTime : (m_flt < 1.0f ? 1.0f - m_flt : 1.0f);
		m_flTime -= Mathf.Min(Time.deltaTime, m_flTime);

        Line(ref newvalue, _coef, m_flt);
		// After reaching exactly 1 it returns true once more, so the caller gets the end point
		// before the loop stops.
		return m_flt <= 1.0f;
	}

    /// <summary>
    /// Функция ax + b по каждой координате для получения новой точки на отрезке по параметру t.
    /// </summary>
    private void Line(ref Vector2 point, Vector4 coef, float t)
    {
        point.x = coef.x * t + coef.y;
        point.y = coef.z * t + coef.w;
    }
}
