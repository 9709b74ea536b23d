using UnityEngine;

public class EnemyBehaviorSuperClass : MonoBehaviour
{
    public bool vulnerable;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Empty by default; a subclass that overrides it supplies the cure behaviour.
    /// </summary>
    public virtual void Cure()
    {

    }
}
