/*
 * Moves the object along a sine or cosine offset around the position it had at Start, rebuilding
 * that offset from the same origin every frame rather than accumulating it.
 */
using UnityEngine;

public class FloatingSpinning : MonoBehaviour
{
    public float spinSpeed = 1;
    public float floatSpeed = 1;
    public float circleDiameter = 10;
    public bool useSine = false;
    public bool useCos = false;
    private Transform myTransform;
    private Vector3 initialPosition;

    void Awake ()
    {
        myTransform = transform;
    }

    void Start ()
    {
        initialPosition = myTransform.position;
    }

    void Update ()
    {
        float xPosition = initialPosition.x;
        float yPosition = initialPosition.y;
        float zPosition = initialPosition.z;

        // Float up/down with a Sin()
        if (useSine && !useCos) {
            yPosition += Mathf.Sin (Time.timeSinceLevelLoad * floatSpeed);
        }
        // Float left/right with a Cos()
        else if (!useSine && useCos) {
            xPosition += Mathf.Cos (Time.timeSinceLevelLoad * floatSpeed);
        } 
        else if (useSine && useCos) {
            // With both flags set, floatSpeed is ignored and the object circles at one radian per
            // second; offsets reach ±circleDiameter, so the path's actual diameter is twice that
            // value.
            yPosition += circleDiameter * Mathf.Sin (Time.timeSinceLevelLoad);
            xPosition += circleDiameter * Mathf.Cos(Time.timeSinceLevelLoad);
        }

        myTransform.position = new Vector3 (xPosition, yPosition, zPosition);
    }
}
