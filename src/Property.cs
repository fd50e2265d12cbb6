/*
 * Copies the controller's coin and wood counts into two pairs of text labels every frame, after
 * Start has set the main pair to 0. The controller must be on the same GameObject; without it, the
 * labels are never updated.
 */
using UnityEngine;
using UnityEngine.UI;
public class Property:MonoBehaviour
{
    public Text gold;
    public Text wood;
    public Text goldPanel;
    public Text woodPanel;
    //引用数据
    DreamVillageController drea;
    void Start()
    {
        drea =GetComponent<DreamVillageController>();
        gold.text= "0";
        wood.text = "0";
    }

    void Update()
    {
        if (drea!=null)
        {
            goldPanel.text = drea.coinCount.ToString();
            woodPanel.text = drea.woodCount.ToString();
            gold.text= drea.coinCount.ToString();
            wood.text = drea.woodCount.ToString();
        }
    }
}
