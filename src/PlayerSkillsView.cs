/*
 * Shows and upgrades the player's level progress and three skills, reading and writing their
 * values through Assets.Scripts.PlayerSkillsPrefs. Each spent skill point raises one skill by 4.
 * Level is derived from total experience by a power curve. After a round, UpdateLevelProgressBar
 * waits 0.4 s, turns the gained experience into percent of a level and saves the new total. Update
 * then fills the bar 2 per frame, granting 3 skill points at each 100 and holding topBarInfo's
 * ChangeWindowLock while filling.
 */
using System.Collections;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class PlayerSkillsView : MonoBehaviour
{
    public Image NextLevelProgressBar;
    public Image ShootAcuractyBar;
    public Image AttackResistanceBar;
    public Image MovingSpeedBar;

    public int ExperiencePoints;

    /// <summary>
    /// Range only limits editing in the Inspector; the code keeps skills within bounds by refusing
    /// to add once a value reaches 100.
    /// </summary>
    [Range(0, 100)]
    public int NextLevelProgress;

    [Range(0, 100)]
    public int ShootAcuracty;

    [Range(0, 100)]
    public int AttackResistance;

    [Range(0, 100)]
    public int MovingSpeed;

    public int SkillPoints;
    public Text SkillPointsText;

    public Color StartColor;

    private Color _tempColor;

    /// <summary>
    /// Percent of level progress still to be animated, set by UpdateLevelCoroutine and drained by
    /// Update.
    /// </summary>
    private int _valueToAddToNextLevelProgress;

    public TopBarInfo topBarInfo;

    public GameObject IncreaseShootAccuracyButton;
    public GameObject IncreaseAttackResistanceButton;
    public GameObject IncreaseMovingSpeedButton;

    /// <summary>
    /// False until the first post-round coroutine finishes, so Update leaves ChangeWindowLock alone
    /// before then.
    /// </summary>
    private bool _startedAdding = false;

    void Start()
    {
        NextLevelProgress = GetNextLevelProgressFromExp(Assets.Scripts.PlayerSkillsPrefs.ExperiencePoints);
        ShootAcuracty = Assets.Scripts.PlayerSkillsPrefs.ShootAccuracy;
        AttackResistance = Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
        MovingSpeed = Assets.Scripts.PlayerSkillsPrefs.MovingSpeed;
        SkillPoints = Assets.Scripts.PlayerSkillsPrefs.SkillPoints;
        SkillPointsText.text = SkillPoints + " p";

        RefreshAddSkillPointsButtons();

        UpdateProgressBar(ShootAcuractyBar, ShootAcuracty);
        UpdateProgressBar(AttackResistanceBar, AttackResistance);
        UpdateProgressBar(MovingSpeedBar, MovingSpeed);
        UpdateProgressBar(NextLevelProgressBar, NextLevelProgress);
    }
    private void AddSkillPoints()
    {
        // Every completed level grants 3 points, saved at once, and the upgrade buttons are then
        // re-evaluated.
        SkillPoints += 3;
        Assets.Scripts.PlayerSkillsPrefs.SkillPoints = SkillPoints;
        SkillPointsText.text = SkillPoints + " p";

        SkillPointsText.GetComponent<Enlarge>().StartEnlarge();
        RefreshAddSkillPointsButtons();
    }

    public void IncreaseShootAcuracty()
    {
        // Needs a free point and a value below 100. Starting from 0, 25 points reach exactly 100.
        if (ShootAcuracty < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            ShootAcuracty += 4;

            Assets.Scripts.PlayerSkillsPrefs.SkillPoints = SkillPoints;
            Assets.Scripts.PlayerSkillsPrefs.ShootAccuracy = ShootAcuracty;
            SkillPointsText.text = SkillPoints + " p";

            RefreshAddSkillPointsButtons();
            UpdateProgressBar(ShootAcuractyBar, ShootAcuracty);
        }
    }

    public void IncreaseAttackResistance()
    {
        if (AttackResistance < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            AttackResistance += 4;

            Assets.Scripts.PlayerSkillsPrefs.SkillPoints = SkillPoints;
            Assets.Scripts.PlayerSkillsPrefs.AttackResistance = AttackResistance;
            SkillPointsText.text = SkillPoints + " p";

            RefreshAddSkillPointsButtons();
            UpdateProgressBar(AttackResistanceBar, AttackResistance);
        }
    }

    public void IncreaseMovingSpeed()
    {
        if (MovingSpeed < 100 && SkillPoints > 0)
        {
            SkillPoints--;
            MovingSpeed += 4;

            Assets.Scripts.PlayerSkillsPrefs.SkillPoints = SkillPoints;
            Assets.Scripts.PlayerSkillsPrefs.MovingSpeed = MovingSpeed;
            SkillPointsText.text = SkillPoints + " p";

            RefreshAddSkillPointsButtons();
            UpdateProgressBar(MovingSpeedBar, MovingSpeed);
        }
    }

    void Update()
    {
        // Starting at 50 with 70 to add, 25 frames reach 100, which levels up and resets to 0, and
        // 10 more frames end at 20.
        if (_startedAdding && _valueToAddToNextLevelProgress > 0)
        {
            topBarInfo.ChangeWindowLock = true;

            NextLevelProgress += 2;
            _valueToAddToNextLevelProgress -= 2;
            if (NextLevelProgress >= 100)
            {
                topBarInfo.IncreaseAndAnimateLevelLabels();
                AddSkillPoints();
                NextLevelProgress = 0;

            }
            UpdateProgressBar(NextLevelProgressBar, NextLevelProgress);

        }else if (_startedAdding)
        {
            // _startedAdding is never reset, so once the pending value is used up the lock is
            // released on every later frame.
            topBarInfo.ChangeWindowLock = false;
        }
    }

    private void RefreshAddSkillPointsButtons()
    {
        IncreaseShootAccuracyButton.SetActive(SkillPoints > 0 && ShootAcuracty < 100);
        IncreaseAttackResistanceButton.SetActive(SkillPoints > 0 && AttackResistance < 100);
        IncreaseMovingSpeedButton.SetActive(SkillPoints > 0 && MovingSpeed < 100);
    }

    private void UpdateProgressBar(Image imageBar, int value)
    {
        // Width is value times 19.5 and x position is value times 0.84, so 100 gives a 1950-unit
        // bar at x 84.
        imageBar.rectTransform.SetSizeWithCurrentAnchors(
        RectTransform.Axis.Horizontal, value * 19.5f);
        imageBar.rectTransform.anchoredPosition = new Vector2(value * 0.84f, imageBar.rectTransform.anchoredPosition.y);

        _tempColor = new Color(StartColor.r, StartColor.g, StartColor.b);
        // Green rises by value/130 until it would pass red; past that point green is held at red
        // and red drops by the excess. With StartColor red 1, green 0.5 and value 100, skew is
        // about 0.77, giving green 1 and red about 0.73. Alpha is always 1.
        var colorSkew = value / 130.0f;
        if (StartColor.g + colorSkew < StartColor.r)
        {
            _tempColor.g = StartColor.g + colorSkew;
        }
        else
        {
            _tempColor.g = StartColor.r;
            _tempColor.r = StartColor.r - (colorSkew - (StartColor.r - StartColor.g));
        }

        imageBar.color = _tempColor;
    }

    public void UpdateLevelProgressBar(int exp)
    {
        StartCoroutine(UpdateLevelCoroutine(exp));
    }

    IEnumerator UpdateLevelCoroutine(int ExpirienceGainedDuringLastRound)
    {
        yield return new WaitForSeconds(0.4f);

        // Gain is the curve at the new total minus the curve at the old total, read before the
        // next lines add the experience. It is multiplied by 100 to get percent.
        _valueToAddToNextLevelProgress = (int)(GetLevelProgresGainedInLastRound(ExpirienceGainedDuringLastRound) * 100);
        Debug.Log("stad");

        Assets.Scripts.PlayerSkillsPrefs.ExperiencePoints += ExpirienceGainedDuringLastRound;
        _startedAdding = true;
    }

    public int GetLevel()
    {
        return GetLevelFromExp(Assets.Scripts.PlayerSkillsPrefs.ExperiencePoints);
    }

    private int GetLevelFromExp(int exp)
    {
        var level = GetLevelFromExperience(exp);
        return (int)level;
    }
    private int GetNextLevelProgressFromExp(int exp)
    {
        var level = GetLevelFromExperience(exp);
        // The fraction of the level is the progress percent, so level 3.47 gives 47.
        var progress = (level % 1) * 100;
        return (int)progress;
    }

    private float GetLevelProgresGainedInLastRound(int exp)
    {
        return GetLevelFromExperience(Assets.Scripts.PlayerSkillsPrefs.ExperiencePoints + exp) - GetLevelFromExperience(Assets.Scripts.PlayerSkillsPrefs.ExperiencePoints);
    }

    float GetLevelFromExperience(int exp)
    {
        float k = 0.1201f; // Co-eficent of expirience
        float power = 0.5525f;
        // The result is rounded to two decimals, so 1000 experience gives level 5.46.
        float result = k * Mathf.Pow(exp, power);

        return Mathf.Round(result * 100) / 100;
    }
}
