/*
 * Fills a unit details panel each time it is enabled: the title, a stat block, and one button per
 * ability category of currentUnit, with the first category shown by default. The buttons are built
 * from the ButtonSkill prefab and pass their category to SkillInformation, which can call
 * DisplayAbilityInformation to switch the shown skill. DisplayAbilityInformation combines the
 * category summary with the AbilityData row for the level the unit currently has. currentUnit must
 * be set before activation, because OnEnable reads it at once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroInformationPanel : MonoBehaviour
{
    public DreamVillageController drv;

    //名称
    public Text nameHero;

    //属性
    public Text information;

    //技能概述
    public Text skillSummary;

    //技能简介
    public Text skillIntroduction;
    public GameObject ButtonSkill;

    public GameObject buttonSkillContent;

    /// <summary>
    /// Set by SkillIcons from the unit's first category and kept between enables.
    /// </summary>
    private int abilityCategortyID;



    public GameObject informationGroup;

    public int skillID;
    public Unit currentUnit;
    private Ability ability;
    void OnEnable()
    {
        nameHero.text = currentUnit.Title;
        UnitInfo();
        SkillIcons();
        if (abilityCategortyID != 0)
        {
            DisplayAbilityInformation(abilityCategortyID);
        }
    }

    //技能图标设置
    void SkillIcons()
    {
        // Old buttons are cleared first, so reopening the panel for another unit does not stack
        // buttons.
        GameObjectEx.RemoveAllChildren(buttonSkillContent);
        if (currentUnit.baseData.Abilitys != null && currentUnit.baseData.Abilitys.Count > 0)
        {
            informationGroup.gameObject.SetActive(true);
            abilityCategortyID = currentUnit.baseData.Abilitys[0];

            // Categories are taken as the first ID plus the index: a unit listing [20, 21, 22]
            // gets buttons for 20, 21 and 22, and the later list values themselves are not read.
            for (int i = 0; i < currentUnit.baseData.Abilitys.Count; i++)
            {

                GameObject button = Instantiate(this.ButtonSkill, Vector2.zero, Quaternion.identity);

                button.transform.parent = buttonSkillContent.transform;

                // The prefab's children are used by index: 2 holds the icon, 1 the title text and
                // 3 the click button, and 0 stays active only on the first button.
                button.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load(GameData.getSingleData<AbilityCategoryData>(abilityCategortyID + i).Icon, typeof(Sprite)) as Sprite;

                button.GetComponent<SkillInformation>().abilityCategoryID = abilityCategortyID + i;
                button.GetComponent<SkillInformation>().shadowID = i;
                button.GetComponent<SkillInformation>().first = i;

                button.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(button.GetComponent<SkillInformation>().DisplayInformation);

                button.transform.GetChild(1).GetComponent<Text>().text = GameData.getSingleData<AbilityCategoryData>(abilityCategortyID + i).Title;

                button.GetComponent<SkillInformation>().currentUnit = currentUnit;
                button.GetComponent<RectTransform>().localScale = new Vector2(1.3f, 1.3f);
                if (i != 0)
                {
                    button.transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            DisplayAbilityInformation(abilityCategortyID);
            return;
        }
        informationGroup.gameObject.SetActive(false);


    }

    //人物信息
    void UnitInfo()
    {
        // Each label comes from a text ID with its value on the same line, and float stats show
        // two decimals.
        information.text = GameData.getText("33") + currentUnit.GetHeroCategoryTitle() + "\n" + GameData.getText("12") + currentUnit.AttackForce + "\n" +
            GameData.getText("13") + currentUnit.AttackInterval.ToString("F2") + "\n" + GameData.getText("14") + currentUnit.AttackRange.ToString("F2") + "\n" +
            GameData.getText("15") + currentUnit.Armor.ToString("F2") + "\n" + GameData.getText("16") + currentUnit.MoveSpeed.ToString("F2") + "\n" +
            GameData.getText("17") + currentUnit.Power + "\n" + GameData.getText("18") + currentUnit.Agile + "\n" +
            GameData.getText("19") + currentUnit.Intelligence;
    }

    

    public void DisplayAbilityInformation(int abilityCategoryID)
    {
        //显示技能概述
        AbilityCategoryData category = GameData.getSingleData<AbilityCategoryData>(abilityCategoryID);
        string abilityCategoryDescription = category.Description??"";
        skillSummary.text = abilityCategoryDescription;
        //技能简述
        var dataList= GameData.getAllData<AbilityData>().Where(a => a.AbilityCategoryID == abilityCategoryID);

        var text = "";
        foreach (var item in dataList)
        {
            int level=0;
            if (currentUnit != null && currentUnit.Abilitys != null && currentUnit.Abilitys.Count > 0) {

                // The unit's current level in this category picks which AbilityData row is
                // described; with no such ability, level stays 0.
                ability = currentUnit.Abilitys.FirstOrDefault(a => a.AbilityCategory.ID == item.AbilityCategoryID);

                if (ability != null) {
                    level = ability.Level;
                }
            }
            


            if (item.Level == level)
            {

                // Player units get a level prefix and exclamation endings, while other units get
                // only the description.
                if (currentUnit.tag == "Player")
                {
                    text = text + GameData.getText("34") + item.Level + ":" + item.Description + "\n" +GameData.getText("38")+ ability.CoolingTime + "S!\n"  + GameData.getText("39")+ item.MP+"MP!\n";

                }else
                {
                    text = text + item.Description + "\n" +GameData.getText("38")+ ability.CoolingTime + "S\n"  + GameData.getText("39")+ item.MP+"MP\n";
                }

            }
            // Level 0 replaces the whole text with one fixed message, so an unlearned skill shows
            // that instead of any row.
            if(level == 0)
            {
                text = GameData.getText("64");
            }
        }
        skillIntroduction.text = text;
        

    }


    //关闭按钮
    public void CloseButton()
    {
        AudioUtils.playSoundEffect(drv.cuttingAudios[3]);
        // Closing also hides the shared shadow mask on the UI object.
        DreamVillageUIController dvui = GameObject.Find("UI").GetComponent<DreamVillageUIController>();
        dvui.shadowMask.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

}
