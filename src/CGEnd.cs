using UnityEngine;

public class CGEnd : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Called by method name after 21 seconds, so renaming JumpInterface breaks the jump to the
        // title scene.
        Invoke("JumpInterface", 21);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void JumpInterface() {
        GlobalManager.loadScene("TitleScene");
    }
}
