using UnityEngine;

/// <summary>
/// The profile window, where the player types a nick; TopBarInfo opens it from the account button.
/// </summary>
public class PlayerProfileWindowController : MonoBehaviour
{
    public void ShowWindow()
    {
        gameObject.SetActive(true);
    }
}
