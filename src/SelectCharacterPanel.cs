/*
 * Starts the game from character selection. It records an event, plays the click sound, stores the
 * chosen occupation as the global character ID and loads the DreamVillage scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectCharacterPanel:MonoBehaviour
{
    public CharacterCreationController ccc;
    public Text heroName;
    public Text PersonageIntroduction;
    public void Jump()
    {
        AdvertisingController.advertisingController.RecordEvents("选择人物","","");
        AudioUtils.playSoundEffect(ccc.cuttingAudios[3]);
        GlobalManager.characterID = ccc.occupation;
        GlobalManager.loadSceneLoading("DreamVillage");
    }
}
