using UnityEngine;

/// <summary>
/// Start is empty, so this component has no runtime effect.
/// </summary>
public class HeroController : MonoBehaviour
{
    // Start is called before the first frame update
    private void Start()
    {
    }
}
