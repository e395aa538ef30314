/*
 * Drives the on-screen tutorial hints. On first run it stores a preference that turns help on.
 * Each frame while help is on, it reads the flags HelpTriggerScript raises and animates one hint,
 * checked in the order roll, jump, right, left. The chosen hint is half-transparent gray and
 * slides between 0.2 and 0.7 of the screen; a hint is skipped while its canShow flag is false.
 * With no hint active, all four textures are made fully transparent.
 */
using Parse;
using UnityEngine;

public class HelpController : MonoBehaviour
{
	public GUITexture jumpHelp;
	public GUITexture rollHelp;
	public GUITexture rightHelp;
	public GUITexture leftHelp;
	public static bool isHelpOn = false;
	public static HelpController mee;
	float val;
	Color _color; 
	public static bool canShowRoll = true;
	public static bool canShowJump = true;
	public static bool canShowRight = true;
	public static bool canShowLeft = true;

	void Awake()
	{ 
		
		// The key is written only when missing, so a choice saved earlier is kept.
		if (!PlayerPrefs.HasKey (GameEnums.canShowHelp)) {
			PlayerPrefsX.SetBool(GameEnums.canShowHelp, true);
		}
		isHelpOn = PlayerPrefsX.GetBool(GameEnums.canShowHelp);
		mee = this;
		_color = Color.gray;
		jumpHelp.pixelInset = new Rect(0, 0, Screen.width / 4f, Screen.height / 4f);
		// The roll hint's inset height is negative, Screen.height divided by -9.
		rollHelp.pixelInset = new Rect(0, 0, Screen.width / 4f, Screen.height / -9f);
		rightHelp.pixelInset = new Rect(0, 0, Screen.width / 4f, Screen.height / 4f);
		leftHelp.pixelInset = new Rect(0, 0, Screen.width / 4f, Screen.height / 4f);
	}

	/// <summary>
	/// one and LookAfterMoving chain each other through iTween oncomplete callbacks, moving
	/// jumpHelp between x 0.8 and 0.5 over one second each.
	/// </summary>
	void  one ()
	{
		iTween.MoveTo (jumpHelp.gameObject,iTween.Hash("x",0.8f,"time",1,"delay",0,"oncomplete","LookAfterMoving","oncompletetarget",gameObject));
	}

	void Update()
	{
		if (!isHelpOn)
						return;
		if (HelpTriggerScript.showRollHelp && canShowRoll) {
			_color.a = 0.5f;
			rollHelp.guiTexture.color = _color;
			// The step is per frame and not scaled by time, so hints keep moving while
			// HelpTriggerScript holds Time.timeScale at 0. val is shared by all four hints and
			// wraps back to 0.7 once the image drops below 0.2.
			val -= 0.008f;
			if (rollHelp.transform.position.y < 0.2) {
				val = 0.7f;
			}
			rollHelp.transform.position = new Vector3 (rollHelp.transform.position.x, val, 10);
		} else if (HelpTriggerScript.showJumpHelp && canShowJump) {
			_color.a = 0.5f;
			jumpHelp.guiTexture.color = _color;
			val += 0.008f;
			if (jumpHelp.transform.position.y > 0.7) {
				val = 0.2f;
			}
			jumpHelp.transform.position = new Vector3 (jumpHelp.transform.position.x, val, 10);
		}  else if (HelpTriggerScript.showRightHelp && canShowRight) {
			_color.a = 0.5f;
			rightHelp.guiTexture.color = _color;
			val += 0.008f;
			if (rightHelp.transform.position.x > 0.7) {
				val = 0.2f;
			}
			// Right and left hints slide horizontally and take their height from jumpHelp.
			rightHelp.transform.position = new Vector3 (val, jumpHelp.transform.position.y, 10);
		}else if (HelpTriggerScript.showLeftHelp && canShowLeft) {
			_color.a = 0.5f;
			leftHelp.guiTexture.color = _color;
			val -= 0.008f;
			if (leftHelp.transform.position.x < 0.2) {
				val = 0.7f;
			}
			leftHelp.transform.position = new Vector3 (val, jumpHelp.transform.position.y, 10);
		} else {
			_color.a = 0;
			rollHelp.guiTexture.color = _color;
			jumpHelp.guiTexture.color = _color;
			rightHelp.guiTexture.color = _color;
			leftHelp.guiTexture.color = _color;
		}
	}

	void LookAfterMoving()
	{
		iTween.MoveTo (jumpHelp.gameObject,iTween.Hash("x",0.5f,"time",1,"delay",0,"oncomplete","one","oncompletetarget",gameObject));
	}
}
