/*
 * Holds one hero's state for a game: ammo, score, combo, special bar, health and the upgrade flags
 * in use. A shot picks the nearest living zombie in Manager's left or right list. A kill raises
 * the combo, score and special bar and updates the UI through Menu.Instance. Reset clears the
 * upgrade flags and restores the starting ammo, so PowerUpActivation has to come after it to take
 * effect. Continue revives the hero and turns spawning back on three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public Hero hero;
    public Gun gun;

    [Header("Gun")]
    public int ammo = 6;
    public int maxAmmo = 6;

    [Header("Score")]
    public int Score;
    public int currentCombo;
    public int HighestCombo;
    public int killCount;

    [Header("Special")]
    public float SpecialBar;
    public float SpecialBarMax = 10;
    public float SpecialDuration = 5;
    public bool SpecialActive;

    public int maxHealth = 3;
    /// <summary>
    /// health starts at 3 no matter what maxHealth says, until Reset or Continue copies maxHealth
    /// in.
    /// </summary>
    int health = 3;
    bool dead;
    int startAmmo;

    // Upgrades in use this game
    bool bodyArmor, specialRecharge, dobleCombo;

    void Awake()
    {
        // Keeps the inspector maxAmmo, so Reset can undo the +2 from MoreAmmo.
        startAmmo = maxAmmo;
    }

    public int GetPlayerHealth()
    {
        return health;
    }

    public bool GetDead()
    {
        return dead;
    }

    /// <summary>
    /// Every hit clears the combo, even one the armour absorbs. The armour absorbs a single hit and
    /// is then gone, so with 3 health and armour it takes four hits to die.
    /// </summary>
    public void TakeDamage(Enemy enemy)
    {
        if (dead)
            return;

        ResetCombo();
        if (bodyArmor)
        {
            bodyArmor = false;
            return;
        }

        health--;
        if (health <= 0)
        {
            dead = true;
            Menu.PlayerDown = true;
        }
    }

    public void ShootLeft()
    {
        Shoot(Manager.ListOfEnemiesLeft);
    }

    public void ShootRight()
    {
        Shoot(Manager.ListOfEnemiesRight);
    }

    void Shoot(List<Transform> enemies)
    {
        if (dead)
            return;

        // While the special is active, shots use no ammo.
        if (!SpecialActive)
        {
            if (ammo <= 0)
            {
                gun.CallSound(GunSoundClip.Empty);
                Menu.Instance.warnReload();
                return;
            }
            ammo--;
            Menu.Instance.ShootBullet();
        }

        gun.CallShot();
        gun.CallSound(GunSoundClip.Shot);
        Statistics.Stats.ShotsFired++;

        // Takes the closest zombie that is not dead. For example, living zombies 4 and 7 units
        // away make the one at 4 the target. If there is none, the shot is still fired and
        // counted, but the combo resets.
        Enemy target = null;
        float nearest = float.MaxValue;
        foreach (Transform enemy in enemies)
        {
            Enemy zombie = enemy.GetComponent<Enemy>();
            float dist = Vector3.Distance(enemy.position, transform.position);
            if (!zombie.dead && dist < nearest)
            {
                nearest = dist;
                target = zombie;
            }
        }

        if (target == null)
        {
            ResetCombo();
            return;
        }

        target.TakeDamage(1);
        if (target.dead)
        {
            Kill(target);
        }
    }

    void Kill(Enemy zombie)
    {
        killCount++;
        // The combo rises before scoring. With a payout of 10 and the combo going from 2 to 3, the
        // score gains 30, or 40 with double combo, which goes from 2 to 4.
        currentCombo += dobleCombo ? 2 : 1;
        if (currentCombo > HighestCombo)
        {
            HighestCombo = currentCombo;
        }
        Score += zombie.GetScorePayout() * currentCombo;
        Menu.Instance.fadeOn = true;
        Menu.Instance.t = Menu.Instance.timer;

        // The bar fills only outside the special, by 1 or by 2 with the recharge upgrade, capped
        // at the maximum. For example, 9 + 2 becomes 10, which makes the special ready.
        if (!SpecialActive && SpecialBar < SpecialBarMax)
        {
            SpecialBar = Mathf.Clamp(SpecialBar + (specialRecharge ? 2 : 1), 0, SpecialBarMax);
            if (SpecialBar >= SpecialBarMax)
            {
                Menu.Instance.SpecialBarReady();
            }
        }
    }

    void ResetCombo()
    {
        currentCombo = 0;
        Menu.Instance.fadeOn = false; // the combo sign fades out
    }

    public void Reload()
    {
        ammo = maxAmmo;
        gun.CallSound(GunSoundClip.Reload);
        Menu.Instance.Reload();
    }

    public void Special()
    {
        if (SpecialActive || SpecialBar < SpecialBarMax)
            return;

        SpecialActive = true;
        Menu.Instance.SpecialActive();
        StartCoroutine(SpecialDrain());
    }

    IEnumerator SpecialDrain()
    {
        while (SpecialActive && SpecialBar > 0)
        {
            // Drains SpecialBarMax / SpecialDuration units per second, 10 / 5 = 2 by default, so a
            // full bar lasts 5 seconds. The loop also ends early if SpecialActive is cleared
            // elsewhere.
            SpecialBar -= SpecialBarMax / SpecialDuration * Time.deltaTime;
            yield return null;
        }
        SpecialBar = 0;
        SpecialActive = false;
        Menu.Instance.SpecialReset();
    }

    public void PowerUpActivation()
    {
        UpgradeMananager upgrades = UpgradeMananager.Instance;
        if (upgrades.SpecialReadyAtStart)
        {
            SpecialBar = SpecialBarMax;
            Menu.Instance.SpecialBarReady();
        }
        if (upgrades.MoreAmmo)
        {
            // MoreAmmo raises both the capacity and the current ammo by 2, from 6 to 8 by default.
            maxAmmo += 2;
            ammo += 2;
        }
        bodyArmor = upgrades.BodyArmor;
        specialRecharge = upgrades.SpecialRecharge;
        dobleCombo = upgrades.DobleComboUP;
    }

    public void Reset()
    {
        health = maxHealth;
        dead = false;
        maxAmmo = startAmmo;
        ammo = maxAmmo;
        Score = 0;
        currentCombo = 0;
        HighestCombo = 0;
        killCount = 0;
        SpecialBar = 0;
        SpecialActive = false;
        bodyArmor = false;
        specialRecharge = false;
        dobleCombo = false;
    }

    public void Continue()
    {
        dead = false;
        health = maxHealth;
        Menu.PlayerDown = false;
        // Spawning is turned back on only after a three-second delay.
        StartCoroutine(ResumeSpawning());
    }

    IEnumerator ResumeSpawning()
    {
        yield return new WaitForSeconds(3);
        Manager.Instance.Spawning = true;
    }

    public int CheckEarnings()
    {
        // Integer division, so a score of 95 earns 9.
        return Score / 10;
    }
}
