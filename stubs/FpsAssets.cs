// Stand-ins for the third-party FPS assets: the player (FPSPlayer), its weapon (WeaponBehavior) and
// the on-screen movement joystick (EasyJoystick), with the fields the game's scripts set.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float maximumHitPoints;
    public float hitPoints;
}

public class WeaponBehavior : MonoBehaviour
{
    public float damage;
}

public class EasyJoystick : MonoBehaviour
{
    public Vector2 speed;
}
