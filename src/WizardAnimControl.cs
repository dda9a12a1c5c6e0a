/*
 * Animates the wizard by stepping through atlas sprites on the Body child at each animation's
 * frame rate. It resizes Body to each sprite and places Body and Head at per-frame offsets. It
 * begins with StartAnim; Cast and StartAnim fall back to Idle when they finish, while Idle and
 * Spellcast repeat. GameControl mouse down switches to Spellcast and mouse up to Cast, and Cast
 * mirrors its x offsets by CastDir.
 */
using UnityEngine;

public class WizardAnimControl : MonoBehaviour
{
	private Transform m_trans;
	private UISprite WizardHead;
	private UISprite WizardBody;

	public WizardAnimation StartAnim;
	public WizardAnimation Idle;
	public WizardAnimation Cast;
	public WizardAnimation Spellcast;
	
	private WizardAnimation CurrentAnim;
	private BetterList<string> SpriteNames;
	private int CurrentFrameIndex;
	private Vector3 NextBodyPos;
	private Vector3 NextHeadPos;

	private int FrameNum;
	private float PerFrameTime;
	private float timer;

	/// <summary>
	/// Expected to be 1 or -1, since it multiplies the x offsets of Cast.
	/// </summary>
	private int CastDir = 1;
	public int _CastDir{
		get{ return CastDir;}
		set{ CastDir = value;}
	}

	private float MoveSpeed;
	private int PathIndex;

	void Awake ()
	{
		m_trans = this.transform;
		WizardBody = m_trans.Find ("Body").GetComponent<UISprite> ();
		WizardHead = m_trans.Find ("Head").GetComponent<UISprite> ();
	}
	// Use this for initialization
	void Start ()
	{
		CurrentAnim = StartAnim;

		CurrentFrameIndex = 0;
		FrameNum = CurrentAnim.EndIndex - CurrentAnim.StartIndex;
		SpriteNames = WizardBody.atlas.GetListOfSprites ();

		PerFrameTime = 1f / CurrentAnim.FrameRate;

		GameControl.Instance.MouseDown += SetAnimToSpellcast;
		GameControl.Instance.MouseUp += SetAnimToCast;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// At most one frame advances per Update, and subtracting PerFrameTime keeps the leftover
		// time.
		if (timer >= PerFrameTime) {
			CurrentFrameIndex++;
			// The index runs from 0 to FrameNum inclusive. For example, StartIndex 10 and EndIndex
			// 14 cover sprites 10 to 14, so BodyAnimPos and HeadAnimPos need FrameNum+1 entries.
			if (CurrentFrameIndex > FrameNum) {
				if (CurrentAnim == Cast || CurrentAnim == StartAnim) {
					CurrentAnim = Idle;
					FrameNum = CurrentAnim.EndIndex - CurrentAnim.StartIndex;
					PerFrameTime = 1f / CurrentAnim.FrameRate;
				}
				CurrentFrameIndex = 0;
			}
			WizardBody.spriteName = SpriteNames [CurrentFrameIndex + CurrentAnim.StartIndex];
			UISpriteData sprite = WizardBody.atlas.GetSprite (WizardBody.spriteName);
			WizardBody.width = sprite.width;
			WizardBody.height = sprite.height;
			NextBodyPos = CurrentAnim.BodyAnimPos [CurrentFrameIndex];
			NextHeadPos = CurrentAnim.HeadAnimPos [CurrentFrameIndex];
			if (CurrentAnim == Cast) {
				NextBodyPos = new Vector3 (NextBodyPos.x * CastDir, NextBodyPos.y, 0);
				NextHeadPos = new Vector3 (NextHeadPos.x * CastDir, NextHeadPos.y, 0);
			}

			WizardBody.transform.localPosition = NextBodyPos;
			WizardHead.transform.localPosition = NextHeadPos;

			timer -= PerFrameTime;
		}
		
		timer += Time.deltaTime;
	}

	void SetAnimToSpellcast ()
	{
		CurrentAnim = Spellcast;
		FrameNum = CurrentAnim.EndIndex - CurrentAnim.StartIndex;
		PerFrameTime = 1f / CurrentAnim.FrameRate;
		// Because Update increments first, the next tick shows frame 1 of the new animation; timer
		// is not reset.
		CurrentFrameIndex = 0;
	}

	void SetAnimToCast ()
	{
		CurrentAnim = Cast;
		FrameNum = CurrentAnim.EndIndex - CurrentAnim.StartIndex;
		PerFrameTime = 1f / CurrentAnim.FrameRate;
		CurrentFrameIndex = 0;
	}
}
