using UnityEngine;

/// <summary>
/// Both methods are empty, so this component does nothing at runtime.
/// </summary>
public class PlayerPoint : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
