/*
 * Keeps the camera at a fixed offset from a target on every frame. While no target is set, only
 * the move animation started in Awake moves it. ResetCamera puts the camera back at the start
 * point and makes the player its target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

    public Transform _target;
    public Vector3 _Offset;

    private static SmoothFollow instance = null;

    Transform m_tran_Camera;

    void Start()
    {
        
    }

    void Update()
    {
        if (_target == null)
            return;
        m_tran_Camera.position = _target.position + _Offset;
    }

    void Awake()
    {
        // The last instance to wake becomes SF_Instance.
        instance = this;
        m_tran_Camera = transform;
        StartCameraAnimation();

       
    }

    public void StartCameraAnimation()
    {
        Animations.Move(gameObject, new Vector3(0, 3.5f, 1.5f), new Vector3(0, 3.5f, 300), 10f,1, false, EaseEffect.linear, -1);
    }

    public void StopCameraAnimation()
    {
        Animations.StopAnimation(gameObject);
    }

    public void ResetCamera()
    {
        m_tran_Camera.position = new Vector3(0, 3.5f, 1.5f);
        _target = PlayerData.PLAYER;
    }


    public static SmoothFollow SF_Instance
    {
        get { return instance; }
    }
   
}
