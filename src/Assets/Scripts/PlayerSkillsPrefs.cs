/*
 * Stores the player's profile and skill values through GamePrefs: nickname, unique id, game name,
 * experience, three skill values, skill points and rank. Each property reads or writes the stored
 * value directly with no caching, so a value set in one scene is read back in the next.
 * PlayerSkillsAdjuster reads the three skill values when its scene starts, and
 * RoundStatsController reads AttackResistance again after the fifth kill of a round.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public static class PlayerSkillsPrefs
    {
        #region keys

        /// <summary>
        /// These strings are the storage keys. Changing one makes its property read a different
        /// entry, and values saved under the old key are lost.
        /// </summary>
        private const string NameKey = "nameKey";
        private const string UniqueGuidKey = "UniqueGuid";
        private const string GameNameKey = "GameNameKey";
        private const string ShootAccuracyKey = "ShootAccuracyKey";
        private const string AttackResistanceKey = "AttackResistanceKey";
        private const string MovingSpeedKey = "MovingSpeedKey";
        private const string SkillPointsKey = "SkillPointsKey";
        private const string RankKey = "rankKey";

        /// <summary>
        /// The trailing "Keys" is part of the stored key and must stay to keep reading experience
        /// that is already saved.
        /// </summary>
        private const string ExperiencePointsKey = "ExperiencePointsKeys";
        #endregion


        #region  setters and getters 

        public static string Nick
        {
            get
            {
                return GamePrefs.GetString(NameKey);
            }
            set
            {
                GamePrefs.SetString(NameKey, value);
            }
        }

        public static string UniqueGuid
        {
            get
            {
                return GamePrefs.GetString(UniqueGuidKey);
            }
            set
            {
                GamePrefs.SetString(UniqueGuidKey, value);
            }
        }

        public static string GameName
        {
            get
            {
                return GamePrefs.GetString(GameNameKey);
            }
            set
            {
                GamePrefs.SetString(GameNameKey, value);
            }
        }

        /// <summary>
        /// The setter logs each new value to the Unity console before it stores it.
        /// </summary>
        public static int ExperiencePoints
        {
            get
            {
                return GamePrefs.GetInt(ExperiencePointsKey);
            }
            set
            {
                Debug.Log("change to " + value);
                GamePrefs.SetInt(ExperiencePointsKey, value);
            }
        }

        /// <summary>
        /// The inspector Range(0, 100) attributes in PlayerSkillsAdjuster only limit editing in the
        /// editor. This setter stores any int, so values outside 0 to 100 scale speed and hit
        /// points past their intended span.
        /// </summary>
        public static int ShootAccuracy
        {
            get
            {
                return GamePrefs.GetInt(ShootAccuracyKey);
            }
            set
            {
                GamePrefs.SetInt(ShootAccuracyKey, value);
            }
        }

        /// <summary>
        /// Sets hit points as 150 plus this value when the scene starts and as 50 plus this value
        /// after the fifth kill of a round.
        /// </summary>
        public static int AttackResistance
        {
            get
            {
                return GamePrefs.GetInt(AttackResistanceKey);
            }
            set
            {
                GamePrefs.SetInt(AttackResistanceKey, value);
            }
        }

        public static int MovingSpeed
        {
            get
            {
                return GamePrefs.GetInt(MovingSpeedKey);
            }
            set
            {
                GamePrefs.SetInt(MovingSpeedKey, value);
            }
        }

        public static int SkillPoints
        {
            get
            {
                return GamePrefs.GetInt(SkillPointsKey);
            }
            set
            {
                GamePrefs.SetInt(SkillPointsKey, value);
            }
        }

        public static int Rank
        {
            get
            {
                return GamePrefs.GetInt(RankKey);
            }
            set
            {
                GamePrefs.SetInt(RankKey, value);
            }
        }

        #endregion
    }
}
