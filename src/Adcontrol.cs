using UnityEngine;

/// <summary>
/// Every callback in this component has an empty body.
/// </summary>
public class Adcontrol : MonoBehaviour
{
    public void Awake()
    {
        
    }
    public void Start()
    {

    }
    // Update is called once per frame
    public void Update()
    {
        
    }
}
