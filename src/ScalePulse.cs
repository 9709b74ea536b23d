using UnityEngine;

public class ScalePulse : MonoBehaviour
{
    private Transform myTransform;
    private Vector3 initialScale;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        initialScale = myTransform.localScale;   
    }

    void FixedUpdate()
    {

        ScaleIt();
        
    }

    private void ScaleIt()
    {
        // The scale swings between its start and three times that, one way each second.
        myTransform.localScale = Vector3.Lerp(initialScale, initialScale * 3, Mathf.PingPong(Time.time, 1));
    }
}
