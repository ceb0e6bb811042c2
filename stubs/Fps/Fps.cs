// Stand-in for the FPS framework the scripts were written against (not its code): the player
// with its walker, input and weapons components, a weapon's clip and reserve, and the NPC AI.
// There is no movement, aiming or rendering; the host drives shots, hits and deaths.
using System;
using System.Collections;
using UnityEngine;

public class FPSWalker : MonoBehaviour
{
    public bool sprintActive;
}

public class InputControl : MonoBehaviour
{
    public bool sprintHold;
}

public class PlayerWeapons : MonoBehaviour
{
    public GameObject[] weaponOrder;
    public int currentWeapon;

    /// <summary>Activates the weapon at that index of weaponOrder and hides the others.</summary>
    public IEnumerator SelectWeapon(int weapon, bool isNewWeapon, bool sendMessages)
    {
        currentWeapon = weapon;
        for (int i = 0; i < weaponOrder.Length; i++) weaponOrder[i].SetActive(i == weapon);
        yield break;
    }
}

public class FPSPlayer : MonoBehaviour
{
    public float HitPoints = 100;
    public FPSWalker FPSWalkerComponent;
    public InputControl InputComponent;
    public PlayerWeapons PlayerWeaponsComponent;
}

public class WeaponBehavior : MonoBehaviour
{
    public int weaponNumber, bulletsPerClip, bulletsToReload, damage;
    public float shotSpread;
    int bulletsLeft, ammo;

    /// <summary>The clip; also written to GameController.bulletsLeft.</summary>
    public int BulletsLeft
    {
        get { return bulletsLeft; }
        set { bulletsLeft = GameController.bulletsLeft = value; }
    }

    /// <summary>The reserve; also written to GameController.ammoLeft.</summary>
    public int Ammo
    {
        get { return ammo; }
        set { ammo = GameController.ammoLeft = value; }
    }

    /// <summary>One shot from the clip; an empty clip reloads up to bulletsToReload from Ammo.</summary>
    public void Fire()
    {
        if (BulletsLeft > 0) BulletsLeft--;
        if (BulletsLeft > 0 || Ammo <= 0) return;
        int reload = Math.Min(bulletsToReload, Ammo);
        Ammo -= reload;
        BulletsLeft = reload;
    }
}

public class AI : MonoBehaviour
{
    public event EventHandler Died;

    /// <summary>Raises Died and removes the NPC.</summary>
    public void Die()
    {
        Died?.Invoke(this, EventArgs.Empty);
        Destroy(gameObject);
    }
}
