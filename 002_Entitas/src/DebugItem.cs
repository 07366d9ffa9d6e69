/*
 * Binds one debug action to a UI row. Init shows the title and description and wires the button to
 * run the action. It then reports success, or an error if the action throws, through the debug
 * popup. DebugObject only bundles the texts and the action.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugItem : MonoBehaviour
{
    [SerializeField] Text title;
    [SerializeField] Text description;
    [SerializeField] Button button;

    PopupDebugController pdbc;

    public void Init(DebugObject debugObject)
    {
        pdbc = Singleton<PopupManager>.Instance.GetPopup("PopupDebug").GetComponent<PopupDebugController>();

        title.text = debugObject.title;
        description.text = debugObject.description;

        button.onClick.AddListener(()=> {

            try
            {
                debugObject.funct();
                Success();
            }
            catch
            {
                Error();
            }
            
        });
    }

    private void Success()
    {
        pdbc.ShowSuccess();
    }

    private void Error()
    {
        pdbc.ShowError();
    }
}

public class DebugObject
{
    public string title;
    public string description;
    public Action funct;

    public DebugObject(string title, string description, Action funct)
    {
        this.title = title;
        this.description = description;
        this.funct = funct;
    }
}
