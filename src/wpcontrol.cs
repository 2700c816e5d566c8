/*
 * Keeps one weapon instance parented to weaponHand, chosen from weaponGroup.weapons by the name in
 * buttonInterface.wpIndex. Start places the first prefab in the hand. Each Update with a held
 * weapon removes it and creates a new instance of the prefab the name maps to, or of the first
 * prefab for any other name. The hand is therefore rebuilt every frame. When currentweapon reads
 * as null, a first-prefab instance is created instead.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class wpcontrol : MonoBehaviour
{
    public ButtonInterface buttonInterface;
    public wpgroup weaponGroup;
    /// <summary>
    /// Attachment point; new weapons copy its position and rotation and become its children, so
    /// they follow it.
    /// </summary>
    public Transform weaponHand;

    /// <summary>
    /// The instance currently in the hand; Update compares it with null to choose between replacing
    /// and recreating.
    /// </summary>
    private Transform currentweapon;

    public wpcontrol()
    {

    }

    public virtual void Start()
    {
        // Spawning at the hand's pose before parenting aligns the weapon with the hand in world
        // space.
        currentweapon = (Instantiate(weaponGroup.weapons[0], weaponHand.position, weaponHand.rotation) as Transform);
        currentweapon.parent = weaponHand;
    }

    /// <summary>
    /// Callers must assign a new currentweapon afterwards, because the field still refers to the
    /// object being destroyed.
    /// </summary>
    public virtual void removeCurrentWeapon()
    {
        // Destroy takes effect at the end of the frame, so unparenting first takes the old weapon
        // out of weaponHand's children before the new one is added.
        currentweapon.parent = null;
        Destroy(currentweapon.transform.gameObject);
    }

    public virtual void Update()
    {
        string wpIndex;

        // Unity's == treats a destroyed object as null, so this also catches a weapon destroyed
        // elsewhere.
        if (currentweapon != null)
        {
            // Names map to prefab indexes in order: Axe01 0, Axe02 1, Sword01 2, Hammer01 3,
            // Staff01 to Staff04 4 to 7, Blunt01 to Blunt04 8 to 11, Dagger01 to Dagger04 12 to
            // 15. weapons needs at least 16 entries for every name to resolve. Example: Sword01
            // destroys the held weapon and spawns weapons[2].
            wpIndex = buttonInterface.wpIndex;
            if (wpIndex == "Axe01")
            {
                removeCurrentWeapon();
                // Each branch returns so the fallback below does not replace the new weapon in the
                // same frame.
                currentweapon = (Instantiate(weaponGroup.weapons[0], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Axe02")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[1], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Sword01")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[2], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Hammer01")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[3], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Staff01")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[4], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Staff02")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[5], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Staff03")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[6], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Staff04")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[7], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Blunt01")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[8], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Blunt02")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[9], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Blunt03")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[10], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Blunt04")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[11], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Dagger01")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[12], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Dagger02")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[13], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Dagger03")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[14], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }
            if (wpIndex == "Dagger04")
            {
                removeCurrentWeapon();
                currentweapon = (Instantiate(weaponGroup.weapons[15], weaponHand.position, weaponHand.rotation) as Transform);
                currentweapon.parent = weaponHand;
                return;
            }

            // Default weapon to have is first weapon
            removeCurrentWeapon();
            // Any name not listed above, including a null or empty wpIndex, reaches this fallback.
            currentweapon = (Instantiate(weaponGroup.weapons[0], weaponHand.position, weaponHand.rotation) as Transform);
            currentweapon.parent = weaponHand;
        }
        else
        {
            // Puts the first prefab back in the hand when there is no current weapon.
            currentweapon = (Instantiate(weaponGroup.weapons[0], weaponHand.position, weaponHand.rotation) as Transform);
            currentweapon.parent = weaponHand;
        }
    }

    public virtual void Main()
    {
    }
}
