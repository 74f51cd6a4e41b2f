using Assets.Scripts.Player;
using UnityEngine;

/// <summary>
/// Sits beside EventsSender, which is kept across loads and tells it each level load; remembers that
/// a game level was loaded in this run, so the menu knows there is a round summary to show.
/// </summary>
public class SceneLoaded : MonoBehaviour
{
    public bool WasGamePlayedInThisSession;

    void Start()
    {
        GetComponent<EventsSender>().OnLevelWasLoadedEvent += EventsSender_OnLevelWasLoadedEvent;
    }

    private void EventsSender_OnLevelWasLoadedEvent(int level)
    {
        if (Application.loadedLevelName == PlayerSettingsPrefs.HorrorCity || Application.loadedLevelName == PlayerSettingsPrefs.HorrorForest)
        {
            WasGamePlayedInThisSession = true;
        }
    }
}
