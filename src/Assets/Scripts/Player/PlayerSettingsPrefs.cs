/*
 * Reads and writes player settings through GamePrefs under fixed string keys: two placement flags,
 * the chosen location, the graphics quality and the aiming sensitivity. The class derives from
 * MonoBehaviour, but every member is static, so callers use it without an instance. It also holds
 * the scene-name constants that other scripts compare against the loaded level.
 */
using UnityEngine;

namespace Assets.Scripts.Player
{
    public class PlayerSettingsPrefs : MonoBehaviour
    {
        #region keys
        private const string AimingMovingPlacementKey = "AimingMovingPlacement";
        private const string FirePlacementKey = "FirePlacementKey";

        /// <summary>
        /// Scene names. PlayerSkillsAdjuster compares Application.loadedLevelName with HorrorForest
        /// to choose the pistol's damage.
        /// </summary>
        public const string HorrorCity = "Game_City";
        public const string HorrorForest = "Game_Forest";
        #endregion

        #region setters + getters
        public static bool HasAimingMovingStandardPlacement
        {
            get
            {
                return GamePrefs.GetBool(AimingMovingPlacementKey);
            }
            set
            {
                GamePrefs.SetBool(AimingMovingPlacementKey, value);
            }
        }

        /// <summary>
        /// Checks only whether the fire placement key exists, not its value, so callers can tell a
        /// choice that was never saved from a saved false.
        /// </summary>
        public static bool IsFirePlacementDefined()
        {
            return GamePrefs.HasKey(FirePlacementKey);
        }

        public static bool HasFireStandardPlacement
        {
            get
            {
                return GamePrefs.GetBool(FirePlacementKey);
            }
            set
            {
                GamePrefs.SetBool(FirePlacementKey, value);
            }
        }

        /// <summary>
        /// This property and the two below pass literal key strings instead of the constants above,
        /// so the getter and setter strings must stay identical.
        /// </summary>
        public static string LocationChoosen
        {
            get
            {
                return GamePrefs.GetString("Location");
            }
            set
            {
                GamePrefs.SetString("Location", value);
            }
        }

        public static string GraphicsQuality
        {
            get
            {
                return GamePrefs.GetString("GraphicsQuality");
            }
            set
            {
                GamePrefs.SetString("GraphicsQuality", value);
            }
        }

        public static float AimingSensitivity
        {
            get
            {
                return GamePrefs.GetFloat("AimingSensitivity");
            }
            set
            {
                GamePrefs.SetFloat("AimingSensitivity", value);
            }
        }

        #endregion
    }
}
