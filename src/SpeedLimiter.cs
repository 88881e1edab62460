/*
 * Slows a rigidbody as it speeds up. Past a start speed, drag rises toward a maximum, and past a
 * top speed the velocity is cut back to that speed. The limits are squared once in Start, so each
 * physics step compares squared magnitudes without a square root.
 */
using UnityEngine;

public class SpeedLimiter : MonoBehaviour
{
    public float _startVelocityForDragApplied = 10f;
    public float _maxVelocityForFullDragApplied = 60f;
    public float _maxVelocity = 60f;
    public float _maxDrag = 1f;

    private float m_f_OriginalDrag;
    private float m_f_Sqr_startVelocityForDragApplied;
    private float m_f_Sqr_maxVelocity;
    private float m_f_SqrVelocityRangeForDrag;
    private Rigidbody m_rig_Car;

    void Start()
    {
        m_rig_Car = rigidbody;
        m_f_OriginalDrag = m_rig_Car.drag;
        m_f_Sqr_startVelocityForDragApplied = _startVelocityForDragApplied * _startVelocityForDragApplied;
        // With the defaults, start speed 10 gives 100 and full-drag speed 60 gives a range of 3600
        // - 100 = 3500. At speed 35 the squared speed is 1225, so drag goes (1225 - 100) / 3500 ≈
        // 0.32 of the way to _maxDrag, following squared speed rather than speed.
        m_f_SqrVelocityRangeForDrag = _maxVelocityForFullDragApplied * _maxVelocityForFullDragApplied - m_f_Sqr_startVelocityForDragApplied;
        m_f_Sqr_maxVelocity = _maxVelocity * _maxVelocity;
    }

    void FixedUpdate()
    {
        Vector3 _v3_Velocity = m_rig_Car.velocity;
        Debug.Log(_v3_Velocity.magnitude);
        float _f_velocitySqrMagnitude = _v3_Velocity.sqrMagnitude;
        
        if (_f_velocitySqrMagnitude > m_f_Sqr_startVelocityForDragApplied)
        {
            //gradually increase drag, depending on velocity of car.
            m_rig_Car.drag = Mathf.Lerp(m_f_OriginalDrag, _maxDrag, Mathf.Clamp01((_f_velocitySqrMagnitude - m_f_Sqr_startVelocityForDragApplied) / m_f_SqrVelocityRangeForDrag));

            if (_f_velocitySqrMagnitude > m_f_Sqr_maxVelocity)
            {
                //ensuring that car velocity is clamped to maxVelocity
                m_rig_Car.velocity = _v3_Velocity.normalized * _maxVelocity;
            }
        }
        else
        {
            // Below the start speed the drag set in Start is restored.
            m_rig_Car.drag = m_f_OriginalDrag;
        }
    }
}
