/*
 * A cooldown overlay. Show fills the image and derives its step from coolingTime, which must be
 * set first. Update then lowers fillAmount one step every 0.2 s until coolingTime has passed and
 * hides the object. For example, coolingTime 5 gives steps of 0.04, so about 25 steps empty it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolingImage : MonoBehaviour {

    [System.NonSerialized]
    public float coolingTime;
    [System.NonSerialized]
    public bool isStart;
    private float excuteTime;
    private Image image;
    private float rate;
    private float startTime;

    private float intervalTime = 0.2f;
    public void Awake() {
        image = this.gameObject.GetComponent<Image>();
    }

    public void Show() {
        rate = intervalTime / coolingTime;
        image.fillAmount = 1;
        isStart = true;
        this.gameObject.SetActive(true);
        excuteTime = Time.time;
        startTime = Time.time;
    }
    void Update() {
        if (isStart && Time.time - excuteTime > intervalTime) {
            image.fillAmount -= rate;
            excuteTime = Time.time;
            if ((Time.time - startTime) > coolingTime) {
                isStart = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
