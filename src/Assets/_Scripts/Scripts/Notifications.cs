/*
 * Shows an NGUI alert panel with one or two buttons, sliding it in with iTween on show and out
 * again on Dismiss. Awake fills the labels from inspector fields. Each show call unhooks the
 * previously stored click handlers before storing and hooking new ones, so handlers do not pile up
 * across repeated alerts.
 */
using UnityEngine;

public class Notifications : MonoBehaviour
{

    /// <summary>
    /// The handlers currently attached to btn1 and btn2, kept so they can later be removed with -=.
    /// </summary>
    private UIEventListener.VoidDelegate del1;
    private UIEventListener.VoidDelegate del2;

    public string Title;
    public string Text;
    public string btn1Title;
    public string btn2Title;

    public UILabel spriteTitle;
    public UILabel spriteText;

    public GameObject btn1;
    public GameObject btn2;

    private GameObject panel;


    // Use this for initialization
    void Awake()
    {
        panel = this.gameObject;

        spriteTitle.text = Title;
        spriteText.text = Text;
        btn1.GetComponentInChildren<UILabel>().text = btn1Title;
        btn2.GetComponentInChildren<UILabel>().text = btn2Title;

    }

    public void showAlertWithButtons(string title, string text, string[] buttonsTitle, UIEventListener.VoidDelegate methodBtn1, UIEventListener.VoidDelegate methodBtn2)
    {
        // In the two-button layout, btn2 is re-enabled in case the one-button overload hid it, and
        // btn1 shifts left to sit beside it.
        NGUITools.SetActive(btn2, true);
        btn1.transform.localPosition = new Vector3(-56.80f, -63.55f, 0.0f);
        UIEventListener.Get(btn1).onClick -= del1;
        UIEventListener.Get(btn2).onClick -= del2;
        del1 = methodBtn1;
        del2 = methodBtn2;
        spriteTitle.text = title;
        spriteText.text = text;
        // buttonsTitle needs at least two entries: index 0 labels btn1 and index 1 labels btn2.
        btn1.GetComponentInChildren<UILabel>().text = buttonsTitle[0];
        btn2.GetComponentInChildren<UILabel>().text = buttonsTitle[1];
        UIEventListener.Get(btn1).onClick += del1;
        UIEventListener.Get(btn2).onClick += del2;
        this.Pop();
    }
    public void showAlertWithButtons(string title, string text, string buttonsTitle, UIEventListener.VoidDelegate methodBtn1)
    {
        // In the one-button layout, btn2 is hidden and btn1 is centred. del2 stays hooked on btn2
        // until Dismiss removes it.
        NGUITools.SetActive(btn2, false);
        btn1.transform.localPosition = new Vector3(0.0f, -63.55f, 0.0f);
        UIEventListener.Get(btn1).onClick -= del1;
        del1 = methodBtn1;
        spriteTitle.text = title;
        spriteText.text = text;
        btn1.GetComponentInChildren<UILabel>().text = buttonsTitle;
        UIEventListener.Get(btn1).onClick += del1;
        this.Pop();
    }

    void Pop()
    {

        // Moves the panel's local y to 11 over 0.5 seconds, overshooting slightly. Dismiss
        // reverses this by moving it to y 1000.
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 11f, "easetype", "EaseOutBack", "time", 0.5f, "islocal", true));
    }

    public void Dismiss()
    {
        // The handlers are removed before the exit animation starts, so clicks made during the
        // slide-out call nothing.
        UIEventListener.Get(btn1).onClick -= del1;
        UIEventListener.Get(btn2).onClick -= del2;
        iTween.MoveTo(this.gameObject, iTween.Hash("y", 1000f, "easetype", "EaseInBack", "time", 0.5f, "islocal", true));
    }


}
