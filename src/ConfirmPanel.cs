using UnityEngine;
using UnityEngine.UI;

namespace BelvoTix
{
    /// <summary>
    /// Confirm window ("Prefabs/ConfirmWindow"): OnOk / OnCancel (bound to btnOk / btnCancel) run
    /// the stored handler and close the window.
    /// </summary>
    public class ConfirmPanel : MonoBehaviour
    {
        public Text txtContent;
        public Button btnOk;
        public Button btnCancel;
        [System.NonSerialized]
        public ConfirmHandleDelegate okEventHandel;
        [System.NonSerialized]
        public ConfirmHandleDelegate cancelEventHandel;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void OnOk()
        {
            Close(okEventHandel);
        }

        public void OnCancel()
        {
            Close(cancelEventHandel);
        }

        void Close(ConfirmHandleDelegate handler)
        {
            Destroy(gameObject);
            if (handler != null)
            {
                handler();
            }
        }
    }
}
