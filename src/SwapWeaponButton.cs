/*
 * Exchanges the screen positions and scales of two weapon sprites. Start records each sprite's
 * initial position and scale as two slots. Each Swap tweens one sprite into slot 1 and the other
 * into slot 2 over 0.5 s, then flips the swapped flag. selectedWeapon always names the sprite
 * headed for slot 1 and secondaryWeapon the other. SetWeaponIcons writes the player's current and
 * secondary weapon icons into those two sprites.
 */
using UnityEngine;
using System.Collections;

public class SwapWeaponButton : MonoBehaviour 
{
	//this script handles swaping the selected weapons while the game is running
	//the script expects the 2 weapons to start in the same place
    //-------------------------------------------------------------------------------
	public UISprite weaponSprite1;
	public UISprite weaponSprite2;
    
	Hashtable animationOptions;
    
	Vector3 weapon1Position;
	Vector3 weapon2Position;
	Vector3 weapon1Scale;
	Vector3 weapon2Scale;
    
	
	bool swapped = false;
	
	/// <summary>
	/// Public, but overwritten in Start and by every Swap, so values set in the inspector do not
	/// last.
	/// </summary>
	public UISprite selectedWeapon;
	public UISprite secondaryWeapon;
	
    //-------------------------------------------------------------------------------
	void Awake()
	{
		animationOptions = new Hashtable();
		swapped = false;
	}
    //-------------------------------------------------------------------------------
	void Start()
	{
		// The slots are captured in Start from the sprites' world positions at that moment and
		// never updated afterwards.
		weapon1Position = weaponSprite1.gameObject.transform.position;
		weapon1Scale = weaponSprite1.gameObject.transform.localScale;

		weapon2Position = weaponSprite2.gameObject.transform.position;
		weapon2Scale = weaponSprite2.gameObject.transform.localScale;
		
		selectedWeapon = weaponSprite1;
		secondaryWeapon = weaponSprite2;
	}
    //-------------------------------------------------------------------------------
	//this function sets the icons based on the weapons they contain #hardVersion
	public void SetWeaponIcons()
	{
		selectedWeapon.spriteName = GameManager.player.currentWeapon.GetWeaponIconName();
		secondaryWeapon.spriteName = GameManager.player.secondaryWeapon.GetWeaponIconName();
	}

    //-------------------------------------------------------------------------------
	public void Swap()
	{
		//determine which weapon for which affects what
		if(!swapped)
		{
			// Before the first swap sprite 2 becomes the selected one; on the next swap sprite 1
			// does again.
			selectedWeapon = weaponSprite2;
			secondaryWeapon = weaponSprite1;
		}
		else
		{
			selectedWeapon = weaponSprite1;
			secondaryWeapon = weaponSprite2;
		}

		float moveTime = 0.5f;
		animationOptions.Clear();
		// One options table is reused; clearing it before each tween keeps a scale key out of a
		// move and a position key out of a scale.
		animationOptions.Add("position", weapon1Position);
		animationOptions.Add("time", moveTime);
		animationOptions.Add("easetype", iTween.EaseType.easeInOutSine);
		
		if(!swapped)
			iTween.MoveTo(weaponSprite2.gameObject, animationOptions);
		else
			iTween.MoveTo(weaponSprite1.gameObject, animationOptions);
		
		animationOptions.Clear();
		animationOptions.Add("scale", weapon1Scale);
		animationOptions.Add("time", moveTime);
		animationOptions.Add("easetype", iTween.EaseType.easeInOutSine);

		if(!swapped)
			iTween.ScaleTo(weaponSprite2.gameObject, animationOptions);
		else
			iTween.ScaleTo(weaponSprite1.gameObject, animationOptions);
		
		animationOptions.Clear();
		animationOptions.Add("position", weapon2Position);
		animationOptions.Add("time", moveTime);
		animationOptions.Add("easetype", iTween.EaseType.easeInOutSine);
		
		if(!swapped)
			iTween.MoveTo(weaponSprite1.gameObject, animationOptions);
		else
			iTween.MoveTo(weaponSprite2.gameObject, animationOptions);			
		
		animationOptions.Clear();
		animationOptions.Add("scale", weapon2Scale);
		animationOptions.Add("time", moveTime);
		animationOptions.Add("easetype", iTween.EaseType.easeInOutSine);
		
		if(!swapped)
			iTween.ScaleTo(weaponSprite1.gameObject, animationOptions);
		else
			iTween.ScaleTo(weaponSprite2.gameObject, animationOptions);
		
		// Flipped last, so every branch above reads the state from before this swap.
		swapped = !swapped;
	}
}
