/*
 * Small Unity components cover the game's UI, effects and camera: selecting prop slots in the
 * shop, showing skill details, a 90-second boss rage countdown, a boss strategy panel, animation
 * speed, timed destruction, target following, forwarding animator parameters and an orbit camera.
 * The classes do not call each other. Several reach shared scene objects, either by name
 * ("ShopPanel", "Controller") or through a DreamVillageController reference. Most click handlers
 * play that controller's cuttingAudios[3] as a sound effect.
 */
using DG.Tweening;
using SkillSystemAsset;
using System;
using System.Collections.Generic;
using System.Linq;
using DreamVillage;
using UnityEngine;
using UnityEngine.UI;


	#region 商店选项界面功能
	/// <summary>
	/// One equipment slot in the shop's prop bar. Clicking it makes it the shop's single
	/// highlighted selection.
	/// </summary>
	public class ShopPanelPropPanelItem : MonoBehaviour{
	　　public int propID;         //功能性道具ID
		public int propCount;       //购买道具数量
		public int equipmentIndex;  //装备槽索引
		public Image icon;          //道具IMG
		public Text txtCount;       //数量值
		public Image bg;            //背景框
		public Sprite defaultBgTexure;  //默认背景贴图
		public Sprite selectBgTexure;   //选择贴图
		void Start(){}
		void Update(){}
		//——————————————————————————————————左边购买栏点击
		public void EquipmentButton(){
			// The shop is looked up by name on every click, so an active object named ShopPanel
			// with a ShopPanel component must exist, or GetComponent is called on null.
			var shopPanel = GameObject.Find ("ShopPanel").GetComponent<ShopPanel> ();
			// Any selected commodity is cleared first, with its own default background restored,
			// so a commodity and a prop slot are never highlighted together.
			if(shopPanel.currentSelectedCommodity!=null){
				shopPanel.currentSelectedCommodity.bg.sprite
				= shopPanel.currentSelectedCommodity.GetComponent<ShopPanelCommodityButton> ().defaultBgTexure;
				shopPanel.currentSelectedCommodity = null;
			}
			shopPanel.Information (propID,false);
			shopPanel.selectionGrooveIndex = equipmentIndex;
			if(shopPanel.currentSelectedPropanel!=null){
				// The previous slot is reset with this slot's defaultBgTexure, not with that
				// slot's own sprite.
				shopPanel.currentSelectedPropanel.bg.sprite = defaultBgTexure;
			}
			// The shop's selection fields are updated before this slot takes the select sprite.
			shopPanel.selectionEquipment = propID;
			shopPanel.currentSelectedPropanel = this;
			bg.sprite = selectBgTexure;
		}
		
		//——————————————————————————————————
	}
	#endregion
	#region 显示技能的介绍信息脚本
	/// <summary>
	/// One entry in a row of sibling skill entries, which all share the same parent.
	/// </summary>
	public class SkillInformation:MonoBehaviour{
		[NonSerialized]
		public int abilityCategoryID;//技能ID
		private HeroInformationPanel heroif;//技能信息面板脚本
		[NonSerialized]
		public int first;
		[NonSerialized]
		public int shadowID;
		private DreamVillageController drv;
		[NonSerialized]
		public Unit currentUnit;
		public GameObject shadowPanel;
		void Start(){
			drv = GameObject.Find ("Controller").GetComponent<DreamVillageController> ();
			// The HeroInformationPanel must sit on the grandparent, exactly two levels up.
			heroif = transform.parent.gameObject.transform.parent.gameObject.GetComponent<HeroInformationPanel>();
		}
		public void DisplayInformation(){
			AudioUtils.playSoundEffect (drv.cuttingAudios [3]);
			int j = 0;
			// Siblings are walked in hierarchy order and j counts the position. Only the sibling
			// at index shadowID shows its shadow. With shadowID 2 and four siblings, only the
			// third is shaded. Every sibling needs a SkillInformation component.
			foreach (Transform i in transform.parent) {
				var skillInformation = i.GetComponent<SkillInformation>();
				if (j == shadowID) {
					skillInformation.shadowPanel.SetActive (true);
				} else {
					skillInformation.shadowPanel.SetActive (false);
				}
				j++;
			}
			heroif.DisplayAbilityInformation (abilityCategoryID);
		}
	}
	#endregion
	#region 显示技能信息的脚本
	public class SkillIntroduction:MonoBehaviour{
		public DreamVillageController  drv;
		public Image skillIcon;//技能图片
		public Text skillName;//技能名称
		public Text skillIntroduction;//技能简介
		public Text skillSummary;//技能描述
		private Ability ability;
		public Text SkillLeve;
		public void DisplayAbilityInformation(int abilityCategoryID,int abilityLeve){
			// The category row supplies the icon path, which is loaded from Resources as a Sprite,
			// plus the title and the description.
			var abilityCategoryData = GameData.getSingleData<AbilityCategoryData> (abilityCategoryID);//获取技能表中的数据
			skillIcon.GetComponent<Image>().sprite =Resources.Load(abilityCategoryData.Icon, typeof(Sprite)) as Sprite;//设置技能图标
			skillName.text = abilityCategoryData.Title;//设置技能名称
			// The label is the text with key 34 followed by the level number.
			SkillLeve.text =GameData.getText("34")+abilityLeve;
			skillIntroduction.text = abilityCategoryData.Description??"";//技能简介
			var allAbility = GameData.getAllData <AbilityData>().Where (a => a.AbilityCategoryID == abilityCategoryID);
			// The cooling time comes from the local character's owned ability in this category,
			// not from the level rows.
			ability = Character.localCharacter.Abilitys.FirstOrDefault (a => a.AbilityCategory.ID == abilityCategoryID);
			// Each AbilityData row of the category is checked, and the row whose Level equals
			// abilityLeve sets the summary. If no row matches and the level is not 0, the summary
			// keeps its earlier text. Level 0 writes text 64 only when the category has at least
			// one row.
			foreach (var i in allAbility) {
				if (i.Level == abilityLeve) {
					skillSummary.text = i.Description + "\n" + GameData.getText ("38") + ability.CoolingTime + "S"
						+ "\n" + GameData.getText ("39") + i.MP + "MP" + "\n";
				}
				if (abilityLeve == 0) {
					skillSummary.text = GameData.getText ("64");
				}
			}
		}
	}
	#endregion
	#region 狂暴BOSS
	/// <summary>
	/// Runs a 90-second countdown that ends with dvc.StrangeControl, once per activation.
	/// </summary>
	public class StrangeControl : MonoBehaviour {
		public Button strange;
		public Text display;
		public DreamVillageController dvc;
		[NonSerialized]
		public bool isstrang = false;
		[NonSerialized]
		public float scTime;
		[NonSerialized]
		float informationTime;
		void Start () {}
		void Update () {
			OutTime ();
		}
		/// <summary>
		/// 当Boss出现90秒后狂暴
		/// </summary>
		public void OutTime() {
			// The countdown runs only while isstrang is true. It is measured from scTime.
			if (isstrang && dvc.gameState != GameState.End) {
				informationTime = Time.time - scTime;
				// With scTime 100 and Time.time 145.7, elapsed is 45.7, truncated to 45, and the
				// text shows "45".
				display.text = string.Format (GameData.getText ("44"),(90 - (int)informationTime).ToString("D2"));
				// Once the game has ended, neither the rage nor the countdown text runs.
				if (Time.time - scTime > 90 && dvc.gameState != GameState.End) {
					dvc.StrangeControl ();
					isstrang = false;
					// Deactivating the object stops Update, so OutTime stops running.
					gameObject.SetActive (false);
				}
			}
		}
		/// <summary>
		/// 狂暴按钮的oNclick方法
		/// </summary>
		public void StrangeButton(){
			AudioUtils.playSoundEffect (dvc.cuttingAudios [3]);
			// Moving scTime back by 90 makes the elapsed time exceed 90 at once. For example,
			// scTime 100 at Time.time 130 becomes 10, giving elapsed 120. This path does not check
			// isstrang.
			scTime -= 90;
			if (Time.time - scTime > 90 && dvc.gameState != GameState.End) {
				dvc.StrangeControl ();
				isstrang = false;
				gameObject.SetActive (false);
			}
		}
	}
	#endregion
	///攻略面板脚本
	public class StrategyPanel : MonoBehaviour {
		/// <summary>
		/// Used here only for the click sound.
		/// </summary>
		public DreamVillageController dvc;
		/// <summary>
		/// 打开攻略面板中后的所有图片
		/// </summary>
		public GameObject choice;
		/// <summary>
		/// 点击右下角攻略后所有图片
		/// </summary>
		public GameObject tips;
		/// <summary>
		/// 用于存储所有的攻略图片
		/// </summary>
		public List<Image> images = new List<Image>(); 
		
		/// <summary>
		/// Boss攻略
		/// </summary>
		private string[] bossTips = {
			"<b>小怪攻略：</b>靠近女神雅典娜，让女神帮助扛怪和输出。 "
			+"<b>BOSS攻略：</b>红魔怪可以召唤分身，但分身没有伤害，只要找出BOSS真身输出就可以。",
			"<b>小怪攻略：</b>购买装备提升能力，还可尝试击杀小块头野怪，收集木材。"
			+"<b>BOSS攻略：</b>骷髅首领会施放强力劈砍，伤害极高，当BOSS做出劈砍动作时，应快速远离。",
			"<b>小怪攻略：</b>可购买雇佣兵助阵，购买属性之书提升属性。"
			+"<b>BOSS攻略：</b>四角章鱼三兄弟，其中任意一只死亡后，存活的BOSS属性都会大幅增加，因此要控制三兄弟均衡掉血，"
			+"保证杀死一个后，其他兄弟都能被快速击杀。",
			"<b>小怪攻略：</b>升级装备；打野怪，收集木材，购买神装。"
			+"<b>BOSS攻略：</b>骷髅法师法术伤害极高，可在商店购买吸魔刀，快速消耗BOSS蓝量。",
			"<b>小怪攻略：</b>提升属性、精炼装备，BOSS战注意。"
			+"<b>BOSS攻略：</b>暗黑骑士，注意躲避天降陨石，"
			+"陨石坠落时地面会有阴影，应快速躲开。"
			+"当BOSS变身图腾时，应按照地、火、水、风的顺序依次击毁。",
			"<b>最终BOSS攻略：</b>BOSS变身巨龙后，应把BOSS吸引到地图上方的屠龙之地再进行攻击，在该区域BOSS属性会大幅下降。"
		};

		/// <summary>
		/// Index into both images and bossTips, so it must be valid for each. bossTips has six
		/// entries.
		/// </summary>
		public int tipsID;
		/// <summary>
		/// 打开攻略面板
		/// </summary>
		public void OpenPanel(){
			AudioUtils.playSoundEffect (dvc.cuttingAudios [3]);
			gameObject.SetActive (true);
			//先让默认的面板为打开状态也就是choice，tips为关闭
			choice.gameObject.SetActive (true);
			tips.gameObject.SetActive (false);
			tipsID = 0;
			foreach (var i in images) {
				// Images are hidden by zero alpha rather than deactivation, so they stay active.
				i.color = new Color (1, 1, 1, 0);
			}
			// images must hold at least one entry.
			images[tipsID].color = new Color (1, 1, 1, 1);
		}
		/// <summary>
		/// 选择BOSS编号
		/// </summary>
		public void SelectionStrategy(int id){
			// id must be a valid index into images and, for OpenTips, into bossTips.
			tipsID = id;
			foreach (var i in images) {
				i.color = new Color (1, 1, 1, 0);
			}
			images[id].color = new Color (1, 1, 1, 1);
		}

		/// <summary>
		/// 点击右下角“观看广告”
		/// </summary>
		public void OpenAds(){
			//直接显示攻略
			OpenTips ();
		}
		/// <summary>
		/// 已观看广告，显示攻略
		/// </summary>
		public void OpenTips(){
			choice.gameObject.SetActive (false);
			tips.gameObject.SetActive (true);
			// The tip text is chosen by the last value of tipsID.
			bossTipsText.text = bossTips [tipsID];
		}
		public Text bossTipsText;
		/// <summary>
		/// 关闭面板
		/// </summary>
		public void ClosePanel(){
			AudioUtils.playSoundEffect (dvc.cuttingAudios [3]);
			gameObject.SetActive (false);
		}
	}
	///过关面板脚本
	public class SuccessPanel : MonoBehaviour {
		/// <summary>
		/// Has no behaviour of its own.
		/// </summary>
		void Start () {}
		void Update () {}
	}
	#region 动画速度变化脚本
	/// <summary>
	/// Each frame, speedAnim is written into the clip's state, so any change to it takes effect on
	/// the next frame. The Animation component must contain anim.
	/// </summary>
	public class AnimationSpeed : MonoBehaviour {
		public AnimationClip anim;//动画效果1
		public float speedAnim;//动画速度
		// Use this for initialization
		void Start () {
		}
		// Update is called once per frame
		void Update () {
			GetComponent<Animation>()[anim.name].speed = speedAnim;//这里动画速度会进行变换
		}
	}
	#endregion
	public class DestroyForTime:MonoBehaviour{
		public float time;
		void Start(){
			// The delay is read once at Start, so later changes to time have no effect.
			Destroy (gameObject,time);
		}
	}
	public class FollowTarget:MonoBehaviour{
		public GameObject target;
		void Update(){
			// Copies only the target's x and z, so the follower keeps its own height. target must
			// be set.
			transform.position = new Vector3 (target.transform.position.x, transform.position.y, target.transform.position.z);
		}
	}
	/// <summary>
	/// Applies one parameter to every animator in the array.
	/// </summary>
	public class AnimatorController : MonoBehaviour {
		public Animator[] animators;

		public void SwapVisibility(GameObject obj){
			obj.SetActive (!obj.activeSelf);
		}
		public void SetFloat(string parameter="key,value"){
			// The text splits on a comma or a semicolon. "Speed,1.5" gives "Speed" and 1.5f. Text
			// without a value throws an IndexOutOfRangeException.
			var strings = parameter.Split (new char[]{',',';'});
			var paramString = strings [0];
			var param = (float)Convert.ToDouble(strings [1]);
			Debug.Log (string.Format ("{0} {1}", paramString, param));
			foreach (var animator in animators) {
				animator.SetFloat (paramString, param);
			}
		}
		public void SetInt(string parameter="key,value"){
			var strings = parameter.Split (new char[]{',',';'});
			var paramString = strings [0];
			var param = Convert.ToInt32(strings [1]);
			Debug.Log (string.Format ("{0} {1}", paramString, param));
			foreach (var animator in animators) {
				animator.SetInteger (paramString, param);
			}
		}
		public void SetBool(string parameter="key,value"){
			var strings = parameter.Split (new char[]{',',';'});
			var paramString = strings [0];
			// Convert.ToBoolean accepts only "true" or "false", in any case. "1" throws a
			// FormatException.
			var param = Convert.ToBoolean(strings [1]);
			Debug.Log (paramString +" "+ param);
			foreach (var animator in animators) {
				animator.SetBool (paramString, param);
			}
		}
		public void SetTrigger(string parameter="key,value"){
			// Only the name is used, and any value after the separator is ignored.
			var strings = parameter.Split (new char[]{',',';'});
			var paramString = strings [0];
			Debug.Log (paramString);
			foreach (var animator in animators) {
				animator.SetTrigger (paramString);
			}
		}
	}
	#region 镜头不动跟随视角移动
	/// <summary>
	/// Orbits the camera around target with the mouse, zooms with the scroll wheel and pulls in in
	/// front of obstacles.
	/// </summary>
	[AddComponentMenu("Camera-Control/Mouse Orbit with zoom")]
	public class MouseOrbitImproved : MonoBehaviour {
		public Transform target;
		public float distance = 5.0f;
		public float xSpeed = 120.0f;
		public float ySpeed = 120.0f;
		public float yMinLimit = -20f;
		public float yMaxLimit = 80f;
		public float distanceMin = .5f;
		public float distanceMax = 15f;
		private Rigidbody rigidbody;
		float x = 0.0f;
		float y = 0.0f;
		void Start () {
			// The starting yaw and pitch come from the current rotation, so the camera does not
			// jump on the first frame.
			Vector3 angles = transform.eulerAngles;
			x = angles.y;
			y = angles.x;
			rigidbody = GetComponent<Rigidbody>();
			// Make the rigid body not change rotation
			if (rigidbody != null) {
				rigidbody.freezeRotation = true;
			}
		}
		void LateUpdate () {
			if (target) {
				// Yaw speed scales with distance. An axis value of 1 with xSpeed 120 at distance 5
				// turns 12 degrees.
				x += Input.GetAxis("Mouse X") * xSpeed * distance * 0.02f;
				y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				y = ClampAngle(y, yMinLimit, yMaxLimit);
				Quaternion rotation = Quaternion.Euler(y, x, 0);
				// Each scroll unit changes distance by 5, clamped to distanceMin..distanceMax.
				distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);
				RaycastHit hit;
				// The ray runs to last frame's camera position.
				if (Physics.Linecast (target.position, transform.position, out hit)) {
					// The camera comes in to the obstacle. The shortened distance is stored back in
					// the field, so the next frame clamps it again before use.
					distance = hit.distance;
				}
				Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
				// The camera is placed distance units behind the target along the rotated back
				// axis.
				Vector3 position = rotation * negDistance + target.position;
				transform.rotation = rotation;
				transform.position = position;
			}
		}
		/// <summary>
		/// Wraps the angle by 360 once, then clamps it. For example, -370 becomes -10, which stays
		/// -10 within -20..80.
		/// </summary>
		public static float ClampAngle(float angle, float min, float max) {
			if (angle < -360)
				angle += 360;
			if (angle > 360)
				angle -= 360;
			return Mathf.Clamp(angle, min, max);
		}
	}
	#endregion
