/*
 * Handles the settings panel's buttons for saving, returning to the title scene, closing and
 * taking a screenshot. Every action first plays the click sound from the controller found in
 * Start, and save, exit and close all set Time.timeScale back to 1. The exit button's listener is
 * added in OnEnable and removed in OnDisable, so it is attached only while the panel is shown and
 * never twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPanel:MonoBehaviour
{
    //返回标题界面，保存进度按钮
    public Button sveProgress;
    public Button signOut;
    DreamVillageController drv;

    void Start()
    {
        drv =GameObject.Find("Controller").GetComponent<DreamVillageController>();
    }
    private void OnEnable()
    {
        signOut.onClick.AddListener(SignOut);
    }
    private void OnDisable()
    {
        signOut.onClick.RemoveListener(SignOut);
    }
    //保存进度
    public void SaveProgess()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        Time.timeScale = 1;
        GlobalManager.SaveProgress();
        TipsUtils.ShowTips("已保存！", 10f);
        gameObject.SetActive(false);
        // The shadow mask stays up while the character is dead.
        if (Character.localCharacter.UnitState!=UnitState.Death)
        {
            GameObject.Find("UI").GetComponent<DreamVillageUIController>().shadowMask.gameObject.SetActive(false);
        }
    }


    //返回
    public void SignOut()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        Time.timeScale = 1;
        GlobalManager.loadScene("TitleScene"); 
        // Clearing this flag stops PropContractionPanel.Start from restoring saved props on the
        // next visit to the village.
        GlobalManager.isLoadProgress = false;
    
    }
    //关闭面板
    public void CloseButton()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        AudioUtils.playBackGroundMusic(drv.cuttingAudios[0]);
        Time.timeScale = 1;
        DreamVillageUIController dreamVillageUIController = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        if (Character.localCharacter.UnitState != UnitState.Death) {
            dreamVillageUIController.shadowMask.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
    public void ScreenCaptureClick()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        ScreenCaptureCoroutine scd= Camera.main.GetComponent<ScreenCaptureCoroutine>();
        if (scd!=null)
        {
            scd.TakePhoto();
        }
    }
}
