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
        // A lerp factor of 1 returns the second argument, so the scale triples every physics step.
        myTransform.localScale = Vector3.Lerp(initialScale, myTransform.localScale * 3, 1);
    }
}
