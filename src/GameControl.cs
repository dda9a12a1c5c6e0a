/*
 * Central controller for the scene, reached through the static Instance. In Start it loads sprite
 * sets from Resources, then restores the best score, coins and owned items from PlayerPrefs, and
 * the enemy, balloon and shop scripts read all of these. Each frame it raises the MouseDown and
 * MouseUp events for the left mouse button and refreshes the coin text. It also flashes the score
 * text whenever the static score changes. Other scripts call UseItem, BurnEnd and GameOver, which
 * change the time scale, the Burned flag, the static gamestate and the saved prefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using DG.Tweening.Core;

public class GameControl : MonoBehaviour {

	public static GameControl _Instance;
	/// <summary>
	/// Returns the component assigned in Awake. If none exists yet, it creates a GameObject named
	/// GameController and adds this component to it, and that component's Awake stores the same
	/// instance.
	/// </summary>
	public static GameControl Instance
	{
		get
		{
			if (_Instance == null)
			{
                GameObject temp = new GameObject("GameController");
                _Instance = temp.AddComponent<GameControl>();
			}
            return _Instance;
		}
	}
    /// <summary>
    /// Shared parameterless handler for MouseDown, MouseUp and Bolt; each event is raised only when
    /// at least one subscriber is attached.
    /// </summary>
    public delegate void EventHandler();
    public event EventHandler MouseDown;
    public event EventHandler MouseUp;

    //游戏状态
    public static GameState gamestate= GameState.Playing;
    
    public WizardAnimControl WizardAcon;
    public DisTinguish Distinguish;
    public EnemyCreateControl EnemyCreator;

    public Sprite[] BalloonSprites;
    public Color[] BalloonColors;
    /// <summary>
    /// Score, best score and coins are static, so other scripts such as ItemChestControl and
    /// ShopControl change them directly, without going through the instance.
    /// </summary>
    public static int score;
    public static int BestScore;
    public static int Money;
    int HistoryBestScore;

    public GameObject Blend;

    public Sprite[] NormalEnemyHead;
    public Sprite[] NormalEnemyBody;
    public Sprite[] BigEnemyBody;
    public Sprite[] DarkEnemyBody;
    public Sprite[] ItemChestBody;
    public Sprite[] Icons;
    public Sprite[] BubbleIcons;
    public string[] ItemNames;
    public string[] IconNames;

    public ShopControl m_shop;

    /// <summary>
    /// Indices into ItemNames of the items the player owns; InitValue fills it from PlayerPrefs and
    /// ShopControl appends to it on purchase.
    /// </summary>
    public List<int> CanCreateItemIndex;
    int ScoreCount;
    Vector3[] ScorePos;
    int[] ScoreValues;
    public GameObject[] PlayingScoreshow;
    public bool Burned;

    public Text currentScore;
    public Text Coins;
    public GameObject GameOverPanel;

    void Awake()
    {
        // Assigning here, before any Start runs, lets other scripts use Instance in their own
        // Start without creating a second controller.
        _Instance = GetComponent<GameControl>();
        // curScore starts equal to score, so Update does not flash the score text on the first
        // frame.
        curScore = score;
    }
	// Use this for initialization
	void Start ()
    {
        Distinguish = GameObject.FindGameObjectWithTag("GestureDis").GetComponent<DisTinguish>();
        EnemyCreator = GameObject.FindGameObjectWithTag("EnemyCreator").GetComponent<EnemyCreateControl>();

        BalloonSprites = Resources.LoadAll<Sprite>("balloons");
        Color purple = new Color(0.9098039f, 0.5058824f, 1f);
        // Entries 0 to 2 share one purple; PotionControl picks indices from 3 upward, so it never
        // uses them.
        BalloonColors = new Color[]
        {
            purple,
            purple,
            purple,
            new Color(0.57254905f, 0.9647059f, 1f),
            new Color(1f, 0.827451f, 0.25882354f),
            new Color(0f, 0.7490196f, 0.627451f),
            new Color(0.68235296f, 0.6431373f, 0.5529412f),
            new Color(1f, 0.827451f, 0.25882354f),
            new Color(1f, 0.34509805f, 0.65882355f),
            new Color(0.9254902f, 0.21176471f, 0.21176471f) ,
        };
        
        
        NormalEnemyHead = Resources.LoadAll<Sprite>("EnemyParticle/Normal/Head");
        NormalEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Normal/Other");
        BigEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Big");
        DarkEnemyBody = Resources.LoadAll<Sprite>("EnemyParticle/Dark");
        ItemChestBody = Resources.LoadAll<Sprite>("EnemyParticle/Item");

        Icons = Resources.LoadAll<Sprite>("Item_chesticon");

        BubbleIcons = Resources.LoadAll<Sprite>("Item");
        // Each item sprite's name becomes the PlayerPrefs key that records ownership of that item,
        // and its index matches the same index in ShopControl's Owned array.
        ItemNames = new string[BubbleIcons.Length];
        for (int i = 0; i < BubbleIcons.Length;i++)
        {
            ItemNames[i] = BubbleIcons[i].name;
        }
        CanCreateItemIndex = new List<int>();

        // InitValue runs only after ItemNames and CanCreateItemIndex exist, because it reads the
        // first and appends to the second.
        InitValue();
        InitItemIcon();
	}

    void InitValue()
    {
        // The Score key marks that saved data exists; without it, best score and coins reset to 0
        // and no item is owned. An item counts as owned only when its stored string is exactly
        // true.
        if(PlayerPrefs.HasKey("Score"))
        {
            BestScore = PlayerPrefs.GetInt("Score");
            Money = PlayerPrefs.GetInt("Money");
            for (int i = 0; i < ItemNames.Length;i++ )
            {
                if(PlayerPrefs.GetString(ItemNames[i])=="true")
                {
                    CanCreateItemIndex.Add(i);
                    m_shop.Owned[i] = true;
                }
            }
        }
        else
        {
            BestScore = 0;
            Money = 0;
        }
        
        score = 0;

        ScoreCount = 1;

        Burned = false;

        // Sets up a single score display slot: ScoreValues has one entry, and the first
        // PlayingScoreshow object is shown 100 units above its parent's origin.
        ScorePos = new Vector3[]
        {
            new Vector3(0f,100f,0f),
        };
       
        ScoreValues = new int[ScoreCount];

            ScoreValues[0] = score;

            PlayingScoreshow[0].SetActive(true);
            PlayingScoreshow[0].transform.localPosition = ScorePos[0];
      
    }

    void InitItemIcon()
    {
        // Strips the 15-character prefix and capitalises the next letter, so item_chesticon_fire
        // becomes Fire. Every Icons name must start with that prefix and have at least one more
        // character, or Remove or the index throws. ItemChestControl compares drawn gestures
        // against these names.
        int RemoveLen = "item_chesticon_".Length;
        IconNames = new string[Icons.Length];
        for (int i = 0; i < Icons.Length;i++ )
        {
            string temp = Icons[i].name;
            temp = temp.Remove(0,RemoveLen);
            temp = temp[0].ToString().ToUpper() + temp.Substring(1);

            IconNames[i] = temp;
        }
    }
    public int curScore;
	// Update is called once per frame
	void Update () {
        if(curScore != score)
        {
            // A nonzero current value in PlayerPrefs overrides score once and is then reset to 0,
            // so it applies only a single time.
            if(PlayerPrefs.GetInt("current")!=0)
            {
                score = PlayerPrefs.GetInt("current");
                PlayerPrefs.SetInt("current", 0);
                PlayerPrefs.Save();
            }
            currentScore.text = score.ToString();
            // The text fades in over 0.5 s, and a second tween fades it out over 0.5 s after a 1 s
            // delay.
            currentScore.DOFade(1, 0.5f);
            currentScore.DOFade(0, 0.5f).SetDelay(1);
            curScore = score;
        }
       
        Coins.text = Money.ToString();
         // Once 30 frames have passed, a full garbage collection is forced on every following
         // frame.
         if (Time.frameCount >= 30)
            System.GC.Collect();
        // Because of the else, a frame that reports both a press and a release raises only
        // MouseDown.
        if (Input.GetMouseButtonDown(0))
        {
            _OnMouseDown();
        }

        else if (Input.GetMouseButtonUp(0))
        {
            _OnMouseUp();
        }
	}

    void _OnMouseDown()
    {
        if(MouseDown!=null)
        {
            MouseDown();
        }
    }
    void _OnMouseUp()
    {
        if(MouseUp!=null)
        {
            MouseUp();
        }
    }

    public void GameOver()
    {
        // The guard makes saving and the panel switch happen once; later calls only reassign
        // gamestate. Coins are written only when the score beats the best.
        if(gamestate!=GameState.GameOver)
        {
            if(score>BestScore)
            {
                BestScore = score;
                PlayerPrefs.SetInt("Score", BestScore);
                PlayerPrefs.SetInt("Money",Money);
            }
            PlayingScoreshow[0].transform.parent.gameObject.SetActive(false);
            GameOverPanel.SetActive(true);
        }
        gamestate = GameState.GameOver;
    }

    public void UseItem(int index)
    {
        // Index 0 halves the time scale, 1 fires the bolt, and 2 sets Burned until BurnEnd clears
        // it; any other index does nothing. These coroutines are started by name string, so the
        // strings must match the method names.
        switch(index)
        {
            case 0:
                StartCoroutine("SlowDown");
                break;
            case 1:
                _Bolt();
                break;
            case 2:
                Burned = true;
                break;
        }
    }
    IEnumerator SlowDown()
    {
        Time.timeScale = 0.5f;
        // WaitForSeconds counts scaled time, so at 0.5 scale these 3 seconds last about 6 real
        // seconds, and a pause at scale 0 stretches them further.
        yield return new WaitForSeconds(3);
        Time.timeScale = 1;
    }
    public event EventHandler Bolt;
    void _Bolt()
    {
        StartCoroutine("BoltBgAnim");
        if(Bolt!=null)
        {
            Bolt();
        }
    }
    IEnumerator BoltBgAnim()
    {
        
        yield return new WaitForSeconds(0.5f);
        
    }
    public void BurnEnd()
    {
        // Burned stays true for 1.5 scaled seconds after this call.
        StartCoroutine("_BurnEnd");
    }
    IEnumerator _BurnEnd()
    {
        yield return new WaitForSeconds(1.5f);
        Burned = false;
    }
}
