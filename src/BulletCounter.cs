/*
 * Drives a weapon HUD: ammo labels, a reload label and progress bar shown only while the weapon
 * reloads, and a weapon icon whose update also flashes the weapon name and fades it out over two
 * seconds through an iTween value tween. Awake must run before AnimateWeaponName, since it creates
 * the reused options table and records the name label's starting position.
 */
using System.Collections;
using UnityEngine;

public class BulletCounter : MonoBehaviour
{
    public UILabel bulletsLabel;

    public UILabel totalBulletsLabel;

    public UISprite weaponIcon;

    public UILabel reloadingLabel;

    public UIProgressBar reloadingProgressBar;

    public UILabel weaponName;

    private Vector3 weaponNameOriginalPosition;

    private Hashtable animationOptions;

    private void Awake()
    {
        animationOptions = new Hashtable();
        weaponNameOriginalPosition = weaponName.transform.position;
        weaponName.alpha = 0f;
    }

    public void UpdateBulletCount(int bullets, int totalBullets)
    {
        // The d3 format pads to three digits, so 7 shows as 007.
        bulletsLabel.text = bullets.ToString("d3");

        // A total of -1 is shown as oo instead of a number.
        totalBulletsLabel.text = totalBullets == -1 ? "oo" : totalBullets.ToString();
    }

    public void UpdateReloading(Weapon currentWeapon)
    {
        if (currentWeapon.IsReloading())
        {
            reloadingLabel.gameObject.SetActive(true);
            reloadingProgressBar.gameObject.SetActive(true);
            reloadingProgressBar.value = currentWeapon.GetReloadProgress();
        }
        else
        {
            reloadingLabel.gameObject.SetActive(false);
            reloadingProgressBar.gameObject.SetActive(false);
        }
    }

    public void UpdateWeaponSprite()
    {
        weaponIcon.spriteName = GameManager.player.currentWeapon.GetWeaponIconName();
        AnimateWeaponName(GameManager.player.currentWeapon.GetWeaponName());
    }

    public void AnimateWeaponName(string weaponAlias)
    {
        weaponName.transform.position = weaponNameOriginalPosition;
        weaponName.text = weaponAlias;
        weaponName.alpha = 1f;

        animationOptions.Clear();
        animationOptions.Add("from", 1f);
        animationOptions.Add("to", 0f);
        animationOptions.Add("time", 2f);
        animationOptions.Add("easetype", iTween.EaseType.easeInSine);
        // iTween calls ChangeWeaponNameAlpha on this object each frame with the eased value going
        // from 1 to 0.
        animationOptions.Add("onupdate", "ChangeWeaponNameAlpha");
        animationOptions.Add("onupdatetarget", gameObject);

        iTween.ValueTo(weaponName.gameObject, animationOptions);
    }

    private void ChangeWeaponNameAlpha(float newAlpha)
    {
        weaponName.alpha = newAlpha;
    }
}
