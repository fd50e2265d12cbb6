/*
 * Closes the share panel after playing the click sound from the assigned controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePanel : MonoBehaviour
{
    public DreamVillageController dvc;
    //关闭面板
    public  void ClosePanel()
    {
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]); 
        gameObject.SetActive(false);
    }
}
