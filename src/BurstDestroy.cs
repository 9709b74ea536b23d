using UnityEngine;

/// <summary>
/// It has only empty lifecycle methods, so attaching it adds no behaviour.
/// </summary>
public class BurstDestroy : MonoBehaviour
{
    void Awake()
    {

    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
