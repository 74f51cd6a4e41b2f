using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The name field of the profile window: its confirm button saves the typed nick, closes the window and
/// tells OnNameChosen. An empty name is not taken and the window stays.
/// </summary>
public class ChooseNameWindowController : MonoBehaviour
{
    public InputField NameInputField;

    public delegate void NameChosenDelegate();
    public event NameChosenDelegate OnNameChosen;

    public void ConfirmName()
    {
        if (NameInputField.text == string.Empty)
        {
            return;
        }

        PlayerSkillsPrefs.Nick = NameInputField.text;
        gameObject.SetActive(false);
        if (OnNameChosen != null)
        {
            OnNameChosen();
        }
    }
}
