using UnityEngine;

/// <summary>
/// Shows the MessagePopup prefab with a text; the popup closes itself.
/// </summary>
public static class DialogManager
{
    public static void ShowMessageDialog(string message)
    {
        GameObject popup = Object.Instantiate(Resources.Load("MessagePopup")) as GameObject;
        popup.GetComponent<MessagePopup>().SetMessage(message);
    }
}
