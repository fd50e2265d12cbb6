/*
 * Plays one tip: the panel widens from zero width, slides up from y 350 to 450 over two seconds,
 * then collapses its height. It is then hidden and onClosed is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipsController : MonoBehaviour
{
    public Text tipText;

    public void Show(string content, System.Action onClosed = null)
    {
        transform.localScale = new Vector3(0, 1, 1);
        transform.localPosition = new Vector3(0, 350, 0);
        tipText.text = content;
        this.gameObject.SetActive(true);
        transform.DOScaleX(1, 0.3f).OnComplete(() =>
        {
            transform.DOLocalMoveY(450f, 2f).OnComplete(() =>
            {
                transform.DOScaleY(0, 0.3f).OnComplete(() => {
                    this.gameObject.SetActive(false);
                    if (onClosed != null) onClosed();
                });
            });
        });

    }
}
