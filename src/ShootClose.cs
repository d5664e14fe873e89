using UnityEngine;

/// <summary>
/// Holds no behaviour; attached only as a component.
/// </summary>
public class ShootClose : MonoBehaviour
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
