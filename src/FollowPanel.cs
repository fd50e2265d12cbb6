/*
 * Lets the player pick one of three hired special units and choose whom it follows. Each
 * information method looks up a unit by SpecialMonsterCategory, stores it in currenRole and opens
 * followPanel. TargetCharacter or TargetGoddess then sets that unit's parentObject to the local
 * character or the goddess and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowPanel : MonoBehaviour {

    [System.NonSerialized]
    public Unit parentObject;
    
    [System.NonSerialized]
    public Unit currenRole;

    [System.NonSerialized]
    public Summoner currenTarget;

    //UI
    public Image followPanel;

    //系统
    public DreamVillageController dvc;
    public void StoneGiantInformation()
    {
        currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployStoreMan);
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        followPanel.gameObject.SetActive(true);
        
    }

    public void RighteousSacrificesInformation()
    {
        currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployMage);
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        followPanel.gameObject.SetActive(true);
        
    }

    public void DryadsInformation()
    {
        currenRole = DreamVillageController.SearchTarget(SpecialMonsterCategory.EmployElves);
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
        followPanel.gameObject.SetActive(true);
        
    }




    /// <summary>
    /// 关注角色
    /// </summary>
    public void TargetCharacter()
    {
        parentObject = Character.localCharacter;

        // currenRole must be a Summoner picked by one of the information methods first; otherwise
        // the as-cast yields null.
        currenTarget = this.currenRole as Summoner;
        currenTarget.parentObject = parentObject;

        followPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关注女神
    /// </summary>
    public void TargetGoddess()
    {
        parentObject = Goddess.localGoddess;

        currenTarget = this.currenRole as Summoner;
        currenTarget.parentObject = parentObject;

        followPanel.gameObject.SetActive(false);
    }


}
