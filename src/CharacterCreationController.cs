using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色选择 (title scene): shows the model, name and introduction of the selected occupation
/// (0 warrior, 1 archer, 2 wizard); a locked archer or wizard offers the ad button instead of Confirm.
/// </summary>
public class CharacterCreationController : MonoBehaviour
{
    const int ADS_TO_UNLOCK = 5;

    public List<GameObject> characterObjects = new List<GameObject>();
    public AudioClip[] cuttingAudios;
    public GameObject[] characterPrefabs;
    public Text text_ads;
    public int occupation;
    public Transform spawnPoint;
    public SelectCharacterPanel selectCharacterPanel;
    public GameObject adsButton;
    public GameObject confirmButton;

    bool isLockRefreshPending;

    public void SpawnHero()
    {
        foreach (GameObject prefab in characterPrefabs)
        {
            GameObject model = Instantiate(prefab, spawnPoint.position, spawnPoint.rotation);
            model.SetActive(false);
            characterObjects.Add(model);
        }
    }

    //角色按钮
    public void SelectOccupation(int occupation)
    {
        this.occupation = occupation;
        AudioUtils.playSoundEffect(cuttingAudios[3]);
        PersonageConcealment();
    }

    public void PersonageConcealment()
    {
        for (int i = 0; i < characterObjects.Count; i++)
        {
            characterObjects[i].SetActive(i == occupation);
        }

        CharacterData data = GameData.getSingleData<CharacterData>(occupation + 1);
        selectCharacterPanel.heroName.text = GameData.getText(data.Title);
        selectCharacterPanel.PersonageIntroduction.text = GameData.getText("Intro" + data.ID);
        RefreshLock();
        // ClickAds saves the unlocked user data only after calling this, so look again next frame.
        isLockRefreshPending = true;
    }

    void Update()
    {
        if (isLockRefreshPending)
        {
            isLockRefreshPending = false;
            RefreshLock();
        }
    }

    void RefreshLock()
    {
        UserData ud = GlobalManager.getUserData();
        int ads = ADS_TO_UNLOCK;
        if (occupation == 1)
        {
            ads = ud.ArrowAds;
        }
        else if (occupation == 2)
        {
            ads = ud.WizardAds;
        }
        bool locked = ads < ADS_TO_UNLOCK;
        adsButton.SetActive(locked);
        text_ads.gameObject.SetActive(locked);
        text_ads.text = ads + "/" + ADS_TO_UNLOCK;
        confirmButton.SetActive(!locked);
    }
}
