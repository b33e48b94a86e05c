using UnityEngine;

/// <summary>
/// Abstract, so only a concrete subclass can be attached. Its Start and Update do nothing.
/// </summary>
public abstract class Shield : Equip
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
