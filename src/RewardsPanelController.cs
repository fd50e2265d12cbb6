/*
 * Shows a reward popup with a title, tip and optional icon, and hides it with a shrink animation
 * when onOkClicked runs. Show stores the close callback, and onOkClicked fires it only after the
 * panel has been deactivated.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RewardsPanelController : MonoBehaviourBase {
    public Text titleText;

    public Text tipText;

    public Image rewardImage;

    public Button btnContinue;

    public GameObject innerPanel;

    private System.Action _onClosed;

    void Start() {
        btnContinue.transform.GetComponentInChildren<Text>().text = GameData.getText("63");
    }

    public void onOkClicked() {
        playSoundEffect("sound-ui-opera");
        innerPanel.transform.DOScale(Vector3.zero, 0.2f).OnComplete(()=> {
            gameObject.SetActive(false);
            if (_onClosed != null) _onClosed();
        });
        
    }

    public void Show(RewardContent content, System.Action onClosed = null) {
        // The scale is reset here because onOkClicked leaves the inner panel shrunk to zero.
        innerPanel.transform.localScale = Vector3.one;
        titleText.text = content.Title;
        tipText.text = content.Tip;
        // A null icon keeps whatever sprite was shown last.
        if (content.Icon != null) {
            rewardImage.sprite = content.Icon;
        }
        this.gameObject.SetActive(true);
        innerPanel.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 3, 1f);
        _onClosed = onClosed;
    }

}
