/*
 * Applies a language chosen in settings. It saves the choice in user data and clears GameData's
 * text dictionary and data cache, then resets every I18NText and has the title controller reopen
 * settings and show the matching logo.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MainSetPanel : MonoBehaviourBase
{
    //主界面
    public TitleSceneUIController title;

    public void SwitchLanguage(int value)
    {
        UserData ud = GlobalManager.getUserData();
        ud.Language = value;
        GlobalManager.language = (LanguageCategory)value;
        GameData.dicTextData = null;
        GameData.dataCache.Clear();
        GameData.saveData(ud);

        I18NText[] txtObj = GameObject.FindObjectsOfType<I18NText>();
        if (txtObj != null && txtObj.Length > 0)
        {
            foreach (var t in txtObj)
            {
                t.Reset();
            }
        }
        this.gameObject.SetActive(false);
        TitleSceneUIController titleController = FindObjectOfType<TitleSceneUIController>();
        if (titleController != null)
        {
            titleController.SeetingOpen();
            titleController.ShowLogoByLanuage();
        }

    }
}
