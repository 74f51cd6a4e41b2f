using UnityEngine;

/// <summary>
/// The level curve of PlayerSkillsView's level bar, 0.1201 × exp^0.5525 rounded to two decimals;
/// gives the whole level, so the top bar and the level bar agree.
/// </summary>
public static class LevelFunction
{
    public static int GetLevelFromExp(int exp)
    {
        float level = 0.1201f * Mathf.Pow(exp, 0.5525f);
        return (int)(Mathf.Round(level * 100) / 100);
    }
}
