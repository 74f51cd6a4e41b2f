/*
 * Applies the saved skills to the player when the scene starts. It copies the three skill values
 * into the inspector fields, derives hit points and joystick speed from them, and schedules a
 * warning message for 60 seconds later. Each frame it sets the pistol's damage from this round's
 * kill count and the current scene.
 */
using UnityEngine;

public class PlayerSkillsAdjuster : MonoBehaviour {

    [Range(0, 100)]
    public int ShootAcuracty;
    [Range(0, 100)]
    public int AttackResistance;
    [Range(0, 100)]
    public int MovingSpeed;

    [SerializeField]
    private EasyJoystick _playerMovementJoystick; 

    [SerializeField]
    private FPSPlayer _fpsPlayer;

    [SerializeField]
    private WeaponBehavior _pistolWeapon;
	// Use this for initialization
	void Start ()
    {
        ShootAcuracty = Assets.Scripts.PlayerSkillsPrefs.ShootAccuracy;
        AttackResistance = Assets.Scripts.PlayerSkillsPrefs.AttackResistance;
        MovingSpeed = Assets.Scripts.PlayerSkillsPrefs.MovingSpeed;

        // Invoke finds the method by its name string, so renaming ShowZombiesAreCommingForYou
        // would quietly stop the message.
        Invoke("ShowZombiesAreCommingForYou", 60f);

        // For example, AttackResistance 20 gives 50 + 20 + 100 = 170 for both maximum and current
        // hit points.
        _fpsPlayer.maximumHitPoints = 50 + AttackResistance+100;
        _fpsPlayer.hitPoints = 50 + AttackResistance+100;

        // MovingSpeed 0 to 100 maps to a speed of 1.5 to 2.5 on both axes. Dividing by 100f keeps
        // the result fractional, so 40 gives 1.9.
        _playerMovementJoystick.speed = new Vector2(1.5f + MovingSpeed / 100f, 1.5f + MovingSpeed / 100f);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The counter is read from GamePrefs every frame. The pistol deals 200 damage only in the
        // forest scene while five or fewer zombies have been killed this round.
        if( (PlayerStatsPrefs.ZombiesKilledInRound <= 5) && (Application.loadedLevelName == Assets.Scripts.Player.PlayerSettingsPrefs.HorrorForest) )
        {
            _pistolWeapon.damage = 200;
        }
        else
        {
            _pistolWeapon.damage = 30;
        }
	}

    public void ShowZombiesAreCommingForYou()
    {
        Game.MessageWindow.ShowMessage("MORE ZOMIES ARE COMMING FOR YOU!", false);
    }
}
