/*
 * A modal prompt that stores a callback when opened, starts an ad through AdvertisingController
 * when clicked, and runs the stored callback when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvertisingPanel : MonoBehaviour
{
    public DreamVillageController dvc;
    public Text tetx;
    public System.Action reward;
    public void OpenPanel(System.Action action)
    {
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        reward = action;
        this.gameObject.SetActive(true);
    }

    public void ClickPanel()
    {
        AdvertisingController.advertisingController.PlayAds();
        this.gameObject.SetActive(false);
    }

    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        this.gameObject.SetActive(false);
        try
        {
            // The callback comes from the last OpenPanel call and may be null.
            reward?.Invoke();
        }
        catch (System.Exception)
        {
            throw;
        }
         
    }
}
