using UnityEngine;

/// <summary>
/// Component with no behavior of its own.
/// </summary>
public class MechSuitScript : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
		
	}
	
	 void Start ()
    {
	
	}
    
    void Update()
    {
		
	}
}
