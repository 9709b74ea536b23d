/*
 * Each frame turns this object so it faces the same way as the game master's current camera,
 * keeping the camera's up direction.
 */
using UnityEngine;

public class FrontFacingBillboard : MonoBehaviour {
    public Camera m_Camera;
 
    void start()
    {
    }
    void Update()
    {
        m_Camera = GameMasterObject.Instance.camInUse;
        if(m_Camera != null)
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);

    }
}
