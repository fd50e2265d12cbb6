/*
 * Shows a floating damage number that turns its root toward the camera, rises 1.5 units per second
 * and fades. It destroys its root after one second or once alpha reaches zero.
 */
using UnityEngine;

public class TextDamage : MonoBehaviour {

    public GameObject root;

    float elapsedTime;

    void Update() {
        elapsedTime += Time.deltaTime;
        if (GetComponent<TextMesh>() != null) {
            root.transform.LookAt(Camera.main.transform.position);
            // Alpha drops by 2 per second, so a colour starting at alpha 1 reaches zero after
            // about 0.5 s, before the one-second limit.
            GetComponent<TextMesh>().color -= new Color(0, 0, 0, 2* Time.deltaTime);
            transform.Translate(Vector3.up * 1.5f * Time.deltaTime);
            if (GetComponent<TextMesh>().color.a <= 0)
            {
                Destroy(root.gameObject);
            }
        }
       
        if (elapsedTime > 1)
        {
            Destroy(root.gameObject);
        }
    }
    public void SetDamage(string damage, Color colotText, int size)
    {
        GetComponent<TextMesh>().text = damage.ToString();
        GetComponent<TextMesh>().color = colotText;
        GetComponent<TextMesh>().fontSize = size;
    }
}
