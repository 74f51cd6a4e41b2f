/*
 * Manages the control layout, graphics quality and aiming sensitivity settings, all stored through
 * PlayerSettingsPrefs. Two toggles choose between normal and reversed versions of the
 * aiming/moving controls and the fire/zoom controls. RefreshControllsPlacement shows one set of
 * each pair and hides the other. Graphics quality cycles through Low, Medium and High and is shown
 * as colored text, and the slider writes sensitivity directly. Start fills in defaults for unset
 * values before syncing the UI.
 */
using Assets.Scripts.Player;
using Boomlagoon.JSON;
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour
{
    public GameObject AimingNormal;
    public GameObject MovingNormal;
    public GameObject FireNormal;
    public GameObject ZoomNormal;

    public GameObject AimingReversed;
    public GameObject MovingReversed;
    public GameObject FireReversed;
    public GameObject ZoomReversed;

    public Toggle ReversedFireZoomPositionToggle;
    public Toggle ReversedAimingMovingPositionToggle;

    public Text GraphicsQualityText;

    public Color Low;
    public Color Medium;
    public Color High;

    public Slider aimingSensitivitySlider;

    void Start()
    {
        // Only fire placement gets a standard default when undefined; aiming/moving placement is
        // used as stored.
        if (!PlayerSettingsPrefs.IsFirePlacementDefined())
        {
            PlayerSettingsPrefs.HasFireStandardPlacement = true;
        }
        RefreshControllsPlacement();

        // The toggles mean reversed placement, so each one is the negation of its stored standard
        // flag.
        ReversedFireZoomPositionToggle.isOn = !PlayerSettingsPrefs.HasFireStandardPlacement;
        ReversedAimingMovingPositionToggle.isOn = !PlayerSettingsPrefs.HasAimingMovingStandardPlacement;

        if (PlayerSettingsPrefs.GraphicsQuality == string.Empty){
            PlayerSettingsPrefs.GraphicsQuality = "Medium";
        }

        GraphicsQualityText.text = PlayerSettingsPrefs.GraphicsQuality;
        SetColor(GraphicsQualityText);

        // A stored 0 counts as unset, so a sensitivity of 0 saved from the slider becomes 0.9 on
        // the next Start.
        if (PlayerSettingsPrefs.AimingSensitivity == 0)
        {
            PlayerSettingsPrefs.AimingSensitivity = 0.9f;
        }
        aimingSensitivitySlider.value = PlayerSettingsPrefs.AimingSensitivity;
    }

    public void SwitchMovingAimingPlacement()
    {
        // Flips the toggle first, then stores the opposite of its new state as the
        // standard-placement flag and reapplies the layout.
        ReversedAimingMovingPositionToggle.isOn = !ReversedAimingMovingPositionToggle.isOn;
        PlayerSettingsPrefs.HasAimingMovingStandardPlacement = !ReversedAimingMovingPositionToggle.isOn;
        RefreshControllsPlacement();
    }

    public void SwithcFirePlacement()
    {
        ReversedFireZoomPositionToggle.isOn = !ReversedFireZoomPositionToggle.isOn;
        PlayerSettingsPrefs.HasFireStandardPlacement = !ReversedFireZoomPositionToggle.isOn;
        RefreshControllsPlacement();
    }

    public void RefreshControllsPlacement()
    {
        // The two pairs are handled independently, so all four combinations of normal and reversed
        // can appear.
        if (PlayerSettingsPrefs.HasAimingMovingStandardPlacement)
        {
            AimingNormal.SetActive(true);
            MovingNormal.SetActive(true);
            AimingReversed.SetActive(false);
            MovingReversed.SetActive(false);
        }
        else
        {
            AimingNormal.SetActive(false);
            MovingNormal.SetActive(false);
            AimingReversed.SetActive(true);
            MovingReversed.SetActive(true);
        }
        if (PlayerSettingsPrefs.HasFireStandardPlacement) {
            FireNormal.SetActive(true);
            FireReversed.SetActive(false);
            ZoomNormal.SetActive(true);
            ZoomReversed.SetActive(false);
        }
        else {
            FireNormal.SetActive(false);
            FireReversed.SetActive(true);
            ZoomNormal.SetActive(false);
            ZoomReversed.SetActive(true);
        }
    }

    public void ChangeGraphicsQuality()
    {
        // Cycles Low to Medium to High and back to Low; any other stored value resets to Medium.
        if(PlayerSettingsPrefs.GraphicsQuality == "Low")
        {
            PlayerSettingsPrefs.GraphicsQuality = "Medium";
        }else if (PlayerSettingsPrefs.GraphicsQuality == "Medium")
        {
            PlayerSettingsPrefs.GraphicsQuality = "High";
        }else if (PlayerSettingsPrefs.GraphicsQuality == "High")
        {
            PlayerSettingsPrefs.GraphicsQuality = "Low";
        }
        else
        {
            PlayerSettingsPrefs.GraphicsQuality = "Medium";
        }

        GraphicsQualityText.text = PlayerSettingsPrefs.GraphicsQuality;
        SetColor(GraphicsQualityText);
    }

    void SetColor(Text txt)
    {
        // Text other than these three names keeps its current color.
        if (txt.text == "Low")
        {
            txt.color = Low;
        }
        if (txt.text == "Medium")
        {
            txt.color = Medium;
        }
        if (txt.text == "High")
        {
            txt.color = High;
        }
    }

    public void ChangeAimingSensitivity()
    {
        // The slider value is stored unchanged, with no range check here.
        PlayerSettingsPrefs.AimingSensitivity = aimingSensitivitySlider.value;
    }
}
