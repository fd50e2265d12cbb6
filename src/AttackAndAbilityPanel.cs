/*
 * Owns the row of ability slots. LoadButtons fills each slot from the character's list of ability
 * categories, and LoadAbilitys then restores saved levels and counts the unspent skill points.
 * ShowLevelUpButtons reveals the per-slot level-up buttons and uses up one pending point from
 * showCount, which AbilityPanelItem checks after each level-up to decide whether to reopen them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AttackAndAbilityPanel : MonoBehaviour {
    public List<GameObject> abilityPanelItems;

    /// <summary>
    /// Number of level-up rounds still to offer.
    /// </summary>
    [System.NonSerialized]
    public int showCount;
    public bool isLevelUpButtonShow;
    void Start () {
    }



    /// <summary>
    /// 存档没有，按荣誉玩游戏。
    /// 存档有，按存档
    /// </summary>
    public void LoadAbilitys() {

        //读取当前角色技能统一在这里读取
        if (Character.localCharacter != null) {
            //读取主角表的数据
            CharacterData charaData = GameData.getSingleData<CharacterData>(Character.localCharacter.ID);
            // Slots must be set up before saved levels are applied, because restoring matches
            // slots by the categoryID set here.
            LoadButtons(charaData.Abilitys, charaData.ID);
        }
        if (GlobalManager.isLoadProgress) {

            ProgressData pData = GlobalManager.GetProgress();
            if (pData != null) {
                if (pData.Character != null && pData.Character.Abilitys != null) {
                    //提取出每个技能当前的等级
                    int levelCount = 0;
                    foreach (var ability in pData.Character.Abilitys) {
                        // Each saved ability is matched against every child slot by category, not
                        // by position.
                        foreach (Transform panelItem in this.transform) {
                            AbilityPanelItem item = panelItem.GetComponent<AbilityPanelItem>();
                            if (item != null && ability.CategoryID == item.categoryID) {
                                item.level = ability.Level;//设置技能等级
                                item.RenderSkillByLevel();
                                item.skillLevel.text = ability.Level.ToString();
                            }
                        }
                        if (ability != null) {
                            levelCount += ability.Level;//获取技能当前等级
                        }
                    }
                    //表示是否有剩余可升级的技能按钮显示,角色大于1级才可提升技能
                    int playLevel = pData.Character.Level;
                    // Skill points equal the character level minus one. For example, level 5 with
                    // saved levels summing to 2 gives 4 > 2, so showCount becomes 2.
                    if ((playLevel - 1) > levelCount) {
                        showCount = playLevel - levelCount - 1;
                        if (!isLevelUpButtonShow) {
                            ShowLevelUpButtons();
                        }
                    }
                }
            }
        }
    }

    public void LoadButtons(List<int> abilitys, int id) {
        int idx = 0;
        // Slots are filled by position, and each one starts unlearned: level 0, overlay shown and
        // button disabled until RenderSkillByLevel runs.
        foreach (int abilityCategoryID in abilitys) {
            AbilityCategoryData category = GameData.getSingleData<AbilityCategoryData>(abilityCategoryID);
            AbilityPanelItem item = abilityPanelItems[idx].GetComponent<AbilityPanelItem>();
            item.categoryID = category.ID;
            item.level = 0;
            item.levelUpButton.gameObject.SetActive(false);
            Sprite sprite = Resources.Load<Sprite>(category.Icon);
            item.icon.sprite = sprite;
            item.bg.gameObject.SetActive(true);
            item.abilityButton.enabled = false;
            idx++;
        }
       
    }

    //显示技能等级按钮
    public void ShowLevelUpButtons() {
        isLevelUpButtonShow = true;
        foreach (Transform panelItem in this.transform) {
            var item = panelItem.GetComponent<AbilityPanelItem>();
            // Slots already at level 10 get no button.
            if (item != null && item.level < 10) {
                // The slot with ID 3 unlocks one level per three character levels. At character
                // level 7, (7-1)/3 = 2, so it can only be raised while its level is below 2.
                if (item.ID == 3)
                {
                    if (Character.localCharacter != null && ((Character.localCharacter.Level - 1) / 3) > item.level)
                    {
                        item.levelUpButton.gameObject.SetActive(true);
                    }
                }else
                {
                    item.levelUpButton.gameObject.SetActive(true);
                }
            }
        }
        showCount--;
    }






    

}
