/*
 * Drives the start menu. Start looks up the Body, OptionMenu, Audio, Music and Mask children and
 * gives both toggle buttons their "on" sprite sets. WaitForStart then keeps the menu invisible for
 * five seconds before removing the StartLog object and showing the menu. The public methods are
 * button callbacks: StartBtnDown swaps the body sprite and loads scene index 1. OptionBtnDown and
 * MenuQuit pause or resume through Time.timeScale behind a dimming mask. The Audio and Music
 * handlers flip a flag and apply the matching sprite set.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sprite names a UIButton shows in its normal, hover and pressed states; it is Serializable so
/// they can be set in the Inspector.
/// </summary>
[System.Serializable]
public class BtnStateSprite
{
	public string normal;
	public string hover;
	public string press;
}

public class StartMenuControl : MonoBehaviour
{
	private UISprite BodySprite;
	public string BodySpriteSpecial;
	private Transform m_trans;


	private GameObject optionmenu;
	private UIButton AudioBtn;
	public BtnStateSprite Audioonsprites;
	public BtnStateSprite Audiooffsprites;
	private UIButton MusicBtn;
	public BtnStateSprite MusiconSprites;
	public BtnStateSprite MusicoffSprites;
	private UISprite Mask;

	private bool AudioON = true;
	private bool MusicON = true;

	void Start ()
	{
		m_trans = this.transform;
		BodySprite = m_trans.Find ("Body").gameObject.GetComponent<UISprite> ();

		optionmenu = m_trans.Find ("OptionMenu").gameObject;

		AudioBtn = optionmenu.transform.Find ("Audio").GetComponent<UIButton> ();
		AudioBtn.normalSprite = Audioonsprites.normal;
		AudioBtn.hoverSprite = Audioonsprites.hover;
		AudioBtn.pressedSprite = Audioonsprites.press;

		MusicBtn = optionmenu.transform.Find ("Music").GetComponent<UIButton> ();
		MusicBtn.normalSprite = MusiconSprites.normal;
		MusicBtn.hoverSprite = MusiconSprites.hover;
		MusicBtn.pressedSprite = MusiconSprites.press;

		Mask = m_trans.Find ("Mask").GetComponent<UISprite> ();

		StartCoroutine ("WaitForStart");
	}

	IEnumerator WaitForStart ()
	{
		//等待动画完成
		m_trans.GetComponent<UIWidget>().alpha = 0;
		// Disabling this component does not halt the running coroutine, which re-enables the
		// component after the wait.
		m_trans.GetComponent<StartMenuControl>().enabled = false;
		// WaitForSeconds counts scaled time, so this wait would not finish while timeScale is 0.
		yield return new WaitForSeconds (5f);
		Destroy (GameObject.Find ("StartLog"));
		m_trans.GetComponent<UIWidget>().alpha = 1;
		m_trans.GetComponent<StartMenuControl>().enabled = true;
	}

	public void StartBtnDown ()
	{
		BodySprite.spriteName = BodySpriteSpecial;
		Application.LoadLevel (1);
	}

	public void OptionBtnDown ()
	{
		if (optionmenu.activeSelf) {
			optionmenu.SetActive (false);
			Time.timeScale = 1;
			Mask.color = new Color (0, 0, 0, 0);
		} else {
			optionmenu.SetActive (true);
			Time.timeScale = 0;
			// An alpha of 140/255, about 0.55, dims the scene in black while the game is paused.
			Mask.color = new Color (0, 0, 0, 140f / 255f);
		}
	}

	public void AudioBtnDown ()
	{
		BtnStateSprite audiosprite;
		if (AudioON) {
			AudioON = false;
			audiosprite = Audiooffsprites;
		} else {
			AudioON = true;
			audiosprite = Audioonsprites;
		}
		AudioBtn.normalSprite = audiosprite.normal;
		AudioBtn.hoverSprite = audiosprite.hover;
		AudioBtn.pressedSprite = audiosprite.press;
	}

	public void MusicBtnDown ()
	{
		BtnStateSprite musicsprite;
		if (MusicON) {
			MusicON = false;
			musicsprite = MusicoffSprites;
		} else {
			MusicON = true;
			musicsprite = MusiconSprites;
		}
		MusicBtn.normalSprite = musicsprite.normal;
		MusicBtn.hoverSprite = musicsprite.hover;
		MusicBtn.pressedSprite = musicsprite.press;
	}

	public void MenuQuit ()
	{
		//此时处于暂停状态
		optionmenu.SetActive (false);
		// This undoes the pause set when the menu opened; without it the game would stay frozen.
		Time.timeScale = 1;
		Mask.color = new Color (0, 0, 0, 0);
	}
}
