using UnityEngine;

/// <summary>
/// Exposes the most recently awakened instance's transform through a static field.
/// </summary>
public class DargonDeathField : MonoBehaviour {
    public static Transform localObject;

    public void Awake()
    {
        localObject = transform;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
