/*
 * Drives one skill slot in the ability panel. It levels the skill up, swaps the matching Ability
 * on the local character's Unit, casts it on click when cooldown and MP allow, and shows a
 * description panel while the slot is long-pressed. Press input comes through a
 * LongPressOrClickEventTrigger that Awake adds and Start wires up. Both the level-up button and
 * the panel's save loading set level first and then call RenderSkillByLevel.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using System.Linq;

public class AbilityPanelItem : MonoBehaviourBase {
    public int ID;

    /// <summary>
    /// Set by the panel's LoadButtons; RenderSkillByLevel uses it with level to fetch the Ability
    /// and to find any older one on the Unit to replace.
    /// </summary>
    [NonSerialized]
    public int categoryID;
    /// <summary>
    /// Zero means not learned: RenderSkillByLevel then returns early and the slot keeps the
    /// background overlay that LoadButtons turned on.
    /// </summary>
    [NonSerialized]
    public int level;
    [NonSerialized]
    public string description;

    public Button levelUpButton;

    public Button abilityButton;

    public Image coolingImage;

    public Image icon;
    public Image bg;
    [NonSerialized]
    public Ability ability;

    public Text skillLevel;

    LongPressOrClickEventTrigger pressSrc;

    DreamVillageController dvc;
    DreamVillageUIController dui;

    /// <summary>
    /// The trigger is added here so that Start can attach listeners to it; RenderSkillByLevel later
    /// looks the same component up to enable clicks.
    /// </summary>
    void Awake() {
        pressSrc = abilityButton.gameObject.AddComponent<LongPressOrClickEventTrigger>();

    }

    void Start () {
        // Both controllers are found by object name, so the scene needs objects called Controller
        // and UI.
        dvc = GameObject.Find("Controller").GetComponent<DreamVillageController>();
        dui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();


        pressSrc.onLongPress.AddListener(() =>
        {
            abilityButtonLongPress();
        });
        pressSrc.onClick.AddListener(() =>
        {
            abilityButtonClick();
        });
        pressSrc.onLongReleash.AddListener(() =>
        {
            abilityButtonLongPressRelease();
        });
    }







    //技能等级提升
    public void RenderSkillByLevel() {
        if (level >= 1) {
            // A cooldown that is still running stays visible across a level-up instead of being
            // hidden.
            if (coolingImage.GetComponent<CoolingImage>().isStart) {
                coolingImage.gameObject.SetActive(true);
            } else {
                coolingImage.gameObject.SetActive(false);
            }
            bg.gameObject.SetActive(false);
        } else {
            return;
        }
        // The last release time is carried from the old Ability to the new one, so leveling up
        // does not reset a cooldown in progress.
        float time= 0f;
        if(ability!= null)
        {
            time = ability.ReleaseTime;
        }
        ability = Ability.getSingle(categoryID, level);
        ability.ReleaseTime = time;
        
        // Only active-trigger skills get a clickable button; other skills stay disabled, as
        // LoadButtons left them.
        if ((AbilityTriggerScene)ability.AbilityCategory.TriggerScene == AbilityTriggerScene.Active) {
            abilityButton.enabled = true;
            abilityButton.gameObject.GetComponent<LongPressOrClickEventTrigger>().clickEnable=true;
        }

        if (Character.localCharacter != null)
        {
            Unit unit = Character.localCharacter.GetComponent<Unit>();
            ability.ReleaseUnit = unit;
            // At most one Ability per category stays on the Unit: the previous level's effect is
            // removed before the new one is added and applied with UpgradeExecute.
            Ability oldAbility = unit.Abilitys.FirstOrDefault(a => a.AbilityCategory.ID == categoryID);
            if(oldAbility != null)
            {
                oldAbility.RemoveAbilityExecute();
                unit.Abilitys.Remove(oldAbility);
            }
            unit.Abilitys.Add(ability);
            ability.UpgradeExecute();
        }
        
        description = ability.Description;


        // Leveling any one skill uses up the pending level-up, so every slot's button is hidden;
        // levelUpButtonClick reopens them if the panel still has showCount left.
        AttackAndAbilityPanel panel = this.transform.GetComponentInParent<AttackAndAbilityPanel>();
        foreach (Transform abilityPanelItem in panel.transform)
        {
            AbilityPanelItem item = abilityPanelItem.GetComponent<AbilityPanelItem>();
            if (item !=null) {
                item.levelUpButton.gameObject.SetActive(false);
            }
        }
        panel.isLevelUpButtonShow = false;






    }



    //技能等级提升按钮
    public void levelUpButtonClick() {
        // The level is raised first so that RenderSkillByLevel works with the new value.
        level++;
        skillLevel.text = level.ToString();
        RenderSkillByLevel();
        if (this.transform.parent != null) {
            AttackAndAbilityPanel panel = this.transform.parent.GetComponent<AttackAndAbilityPanel>();
            // ShowLevelUpButtons decrements showCount, so each remaining point reopens the buttons
            // once.
            if (panel != null && panel.showCount > 0) {
                panel.ShowLevelUpButtons();
            }
        }
        AudioUtils.playSoundEffect(dvc.cuttingAudios[3]);
    }




    //释放技能
    public void abilityButtonClick() {
        // A ReleaseTime of 0 means never cast. With CoolingTime 5 and a release at 10 s, the skill
        // is ready again only after 15 s.
        if (ability != null && (ability.ReleaseTime == 0 || Time.time - ability.ReleaseTime > ability.CoolingTime)) {
            if (Character.localCharacter == null || Character.localCharacter.MP >= ability.MP)
            {
                if (Character.localCharacter != null)
                {
                    Unit unit = Character.localCharacter.GetComponent<Unit>();
                    // A unit under protection cannot cast, and the click is ignored without a tip.
                    if (unit != null && unit.IsProtection)
                    {
                        return;
                    }

                    ability.ReleaseUnit = unit;
                    // The release time is stamped just as the overlay starts, so CoolingImage and
                    // the next click's check measure from the same moment.
                    ability.ReleaseTime = Time.time;
                    ability.InitiativeExecute();
                    CoolingImage cImage = coolingImage.GetComponent<CoolingImage>();
                    cImage.coolingTime = ability.CoolingTime;
                    cImage.Show();

                    //减去魔法
                    Character.localCharacter.AddMagic(-ability.MP);

                }
            }else
            {
                // Shown when MP is too low; 10 is passed on as the tip's per-frame height step.
                TipsUtils.ShowTips(GameData.getText("37"),10f);
            }
        }
    }

    /// <summary>
    /// A long press opens the shared description panel for this category and level, and releasing
    /// it hides the panel again.
    /// </summary>
    public void abilityButtonLongPress() {
        SkillIntroduction skillIntroduction = dui.LongPressSkillInformationPanel.GetComponent<SkillIntroduction>();
        skillIntroduction.gameObject.SetActive(true);
        skillIntroduction.DisplayAbilityInformation(categoryID, level);
    }
    public void abilityButtonLongPressRelease() {
        dui.LongPressSkillInformationPanel.gameObject.SetActive(false);
    }

    public Color activeColor = new Color(67 / 255f, 245 / 255f, 11 / 255f);


}
