/*
 * Drives one enemy held up by balloons, from spawn to landing or destruction. EnemyCreateControl
 * calls CreateBalloon or CreateTutorial right after instantiating it, and FixedUpdate then lowers
 * it toward LandPosY. Popping every balloon (counted down by BallPop) or a Bolt event switches it
 * to falling, and reaching LandPosY while falling runs EnemyDestroy, which spawns debris and
 * rewards and updates the spawner's counters. Reaching LandPosY with balloons left ends the game
 * through EnemyLand, unless GameControl reports Burned, in which case EnemyBurn pops the balloons
 * and destroys it instead.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyControl : MonoBehaviour {

	public float DownSpeed;
	public bool RangeSpeed;

	float FallSpeed;
	bool IsFalling;


	public float LandPosY;
	bool Landed;
	Transform m_trans;
	Animator m_anim;

	//生成点线
	public GameObject columnprefab;
	public float columnY;
	public GameObject fireprefab;
	public float fireY;
	public float cfsizeX;
	public GameObject exploedprefab;

	//THis is for the Balloon
	public GameObject balloonprefab;
	public GameObject Headpos;
	public Vector3 [] BalloonStartPos;
    List<GameObject> Balloonobj;
    int balloonNum;
	GameObject BalloonList;

	// about enemy's Balloon sprite change
	bool Isdarkenemy;
	bool Isbigenemy;
	List<int> SpriteIndexs;

	public GameObject EnemyParticle;
	int EnemyIndex;

	//金币和宝石
	public GameObject MoneyPrefab;

	Transform died;

    //教学变量
    public GameObject Horizline;
    public GameObject Veriline;
    int FailTimes;

    int minindex, maxindex;


	// Use this for initialization
	void Awake () {
		m_trans = transform;
		BalloonList =  GameObject.FindGameObjectWithTag("BalloonList");
		IsFalling = false;
		SpriteIndexs = new List<int>();
		// Subscribed here and removed in EnemyDestroy or Thunderstruck.
		GameControl.Instance.Bolt += Thunderstruck;
	}

	void Start()
	{
		// Free-fall speed after the balloons are gone, separate from the inspector DownSpeed used
		// while floating.
		FallSpeed = 1f;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
		if(!Landed)
		{

			if(!IsFalling)
			{
				// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the descent is
				// DownSpeed units per second.
				m_trans.Translate(Vector3.down * DownSpeed * Time.deltaTime);

				if(m_trans.position.y <= LandPosY)
				{
                    // Both branches set Landed before returning (StartCoroutine runs EnemyBurn up
                    // to its first yield), so this check runs once.
                    if (!GameControl.Instance.Burned) 
                    {
                        EnemyLand(); 
                    }

                    else
                    {
                        StartCoroutine("EnemyBurn");
                     
                    }
				}
			}
			else{
				// A popped enemy is scored only when it reaches the LandPosY height.
				m_trans.Translate(Vector3.down * FallSpeed * Time.deltaTime);
				if(m_trans.position.y <= LandPosY)
				{
					EnemyDestroy();
				}
			}

		}
		
	}
	void EnemyLand()
	{

		Landed = true;
		//如果游戏结束，就不需要生成点线这个玩意了

		if(GameControl.gamestate != GameState.GameOver)
		{
			GameObject temp = Instantiate(columnprefab, new Vector3(m_trans.position.x, columnY,0), Quaternion.identity);
			temp.transform.localScale = new Vector3(cfsizeX, temp.transform.localScale.y, 1);
			//设置父对象
			temp.transform.parent = died;
			temp = Instantiate(fireprefab, new Vector3(m_trans.position.x,fireY,0), Quaternion.identity);
			temp.transform.localScale = new Vector3(cfsizeX, temp.transform.localScale.y, 1);
			temp.transform.parent = died;
		}
        FailTimes = PlayerPrefs.GetInt("FailTimes");
        FailTimes++;
        PlayerPrefs.SetInt("FailTimes",FailTimes);
        // Every third failure shows an ad, alternating: FailTimes 3 gives 3/3 = 1, odd, an
        // interstitial; 6 gives 2, even, a video.
        if (FailTimes % 3 == 0)
        {
            if (FailTimes / 3 % 2 == 0)
            {
                AndroidManager.ShowVideoAds(null);
            }
            else
            {
                AndroidManager.ShowIntersAds();
            }
        }
        PlayerPrefs.Save();
		GameControl.Instance.GameOver();
	}

	public void SetIndex(int index)
	{	
		EnemyIndex = index; 
	}

	void EnemyDestroy()
	{
        int starttut = PlayerPrefs.GetInt("start");
        // Stored start flag 0 means the tutorial is running, so its guide arrows are hidden once
        // an enemy is destroyed.
        if (starttut == 0)
        {

            Horizline = GameObject.Find("Canvas").transform.Find("HorizlineMove").gameObject;
            Veriline = GameObject.Find("Canvas").transform.Find("VertlineMove").gameObject;
            print(Horizline.name);
            print(Veriline.name);
            if (Horizline.activeInHierarchy == true)
            { Horizline.SetActive(false); }
            if (Veriline.activeInHierarchy == true)
            { Veriline.SetActive(false); }
        }

		Sprite [] sprites;
		// Clearing the spawner's alive flag lets another dark or big enemy spawn; only normal
		// enemies also get a head piece chosen by EnemyIndex.
		if(Isdarkenemy)
		{
			GameControl.Instance.EnemyCreator.DarkEnemyIsAlive = false;
			sprites = GameControl.Instance.DarkEnemyBody;
		}
		else if(Isbigenemy)
		{
			GameControl.Instance.EnemyCreator.BigEnemyIsAlive = false;
			sprites = GameControl.Instance.BigEnemyBody;
		}
		else
		{
			sprites = GameControl.Instance.NormalEnemyBody;
			Sprite[] headsprites = GameControl.Instance.NormalEnemyHead;
			GameObject head = Instantiate(EnemyParticle, m_trans.position, Quaternion.identity);
			head.GetComponent<SpriteRenderer>().sprite = headsprites[EnemyIndex];
		}
		for (int i = 0; i < sprites.Length; i++)
		{
			GameObject part = Instantiate(EnemyParticle, m_trans.position, Quaternion.identity);
			part.GetComponent<SpriteRenderer>().sprite = sprites[i];
		}
		// Keeps the spawner's live count current; it limits new spawns and decides when the
		// tutorial ends.
		GameControl.Instance.EnemyCreator._EnemyNum--;
		GameControl.score++;
		GameControl.Money += 4;
		Instantiate(exploedprefab, m_trans.position + Vector3.down * 0.02f, Quaternion.identity);
		for (int i = 0; i < 4; i++)
		{
			Instantiate(MoneyPrefab, m_trans.position, Quaternion.identity);
		}
		// Unsubscribe before Destroy so a later Bolt does not call into this removed enemy.
		GameControl.Instance.Bolt -= Thunderstruck;
		Destroy(gameObject);

	}

	//气球生成以及改变气球颜色
	public void CreateBalloon(int num, bool IsDark,bool IsBig)
	{
        Balloonobj = new List<GameObject>();
        Isdarkenemy = IsDark;
		Isbigenemy = IsBig;

		Vector3 pos = Vector3.zero;
        balloonNum = num;

		// Sprite index range is [minindex, maxindex); Random.Range with equal ints returns that
		// value, so below score 5 every balloon gets sprite 5 or 8, from 5 to 10 one of 3, 5, 7 or
		// 8, and above 10 any index from 3 up; dark enemies use 0 to 2.
		if(GameControl.score < 5)
		{
            int[] small = { 5, 8 };
            int index = UnityEngine.Random.Range(0, small.Length);
            minindex = small[index];
            maxindex = minindex;
		}

		if(GameControl.score >= 5 && GameControl.score <= 10)
		{
            int[] normal = {3,5,7,8};
            minindex = normal[UnityEngine.Random.Range(0,normal.Length)];
            maxindex = minindex;
		}

		if(GameControl.score > 10)
		{
			minindex = 3;
			maxindex = GameControl.Instance.BalloonSprites.Length;
		}

		if(Isdarkenemy)
		{
			minindex = 0;
			maxindex = 3;
		}

        int ind = 0;
        for (int i = 0; i < num; i++)
        {
            // Three balloons per row: i/3 selects the BalloonStartPos row and i%3 shifts 0.2
            // right, so i = 4 is row 1 shifted 0.2.
            pos = m_trans.position + BalloonStartPos[i / 3] + (i % 3) * Vector3.right * 0.2f;
			// Set on the prefab before Instantiate so the clone's joint is attached to this
			// enemy's Rigidbody2D.
			balloonprefab.GetComponent<DistanceJoint2D>().connectedBody = m_trans.GetComponent<Rigidbody2D>();
            GameObject t = Instantiate(balloonprefab, pos, Quaternion.identity);
            Balloonobj.Add(t);
			ind = UnityEngine.Random.Range(minindex,maxindex);

			// Rerolls until the index is unused on this enemy, so balloons on one enemy differ;
			// SpriteIndexs is cleared afterward for the next call.
			while(IndexRepeat(SpriteIndexs,ind)){
				ind = UnityEngine.Random.Range(minindex,maxindex);
			}

			SpriteIndexs.Add(ind);
			t.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.BalloonSprites[ind];
			t.GetComponent<Balloon>().BalloonInit(m_trans,ind);
            t.transform.parent = BalloonList.transform;
        }

		SpriteIndexs.Clear();
	}


    public void CreateTutorial(int num, bool IsDark, bool IsBig,int minindex)
    {
        Balloonobj = new List<GameObject>();
        Isdarkenemy = IsDark;
        Isbigenemy = IsBig;

        Vector3 pos = Vector3.zero;
        balloonNum = num;

        // The parameter hides the field of the same name; with an exclusive upper bound one past
        // it, every tutorial balloon gets exactly sprite minindex.
        int a = minindex + 1;
        int ind = 0;
        for (int i = 0; i < num; i++)
        {
            pos = m_trans.position + BalloonStartPos[i / 3] + (i % 3) * Vector3.right * 0.2f;
            balloonprefab.GetComponent<DistanceJoint2D>().connectedBody = m_trans.GetComponent<Rigidbody2D>();
            GameObject t = Instantiate(balloonprefab, pos, Quaternion.identity);
            Balloonobj.Add(t);
            ind = UnityEngine.Random.Range(minindex, a);

            while (IndexRepeat(SpriteIndexs, ind))
            {
                ind = UnityEngine.Random.Range(minindex, a);
            }

            SpriteIndexs.Add(ind);
            t.GetComponent<SpriteRenderer>().sprite = GameControl.Instance.BalloonSprites[ind];
            t.GetComponent<Balloon>().BalloonInit(m_trans, ind);
            t.transform.parent = BalloonList.transform;
        }

        SpriteIndexs.Clear();
    }




	bool IndexRepeat(List<int> indexs,int currentindex)
	{
		for(int i = 0; i < indexs.Count; i++)
		{
			if(currentindex == indexs[i])
			{
				return true;
			}
		}

		return false;
	}

    public void BallPop()
    {
        balloonNum--;
        // Reaches zero only after every balloon has reported a pop; FixedUpdate then switches to
        // FallSpeed.
        if (balloonNum == 0)
        {
            IsFalling = true;
        }
    }

	void Thunderstruck()
	{
		IsFalling = true;
		GameControl.Instance.Bolt -= Thunderstruck;
		for(int i = 0; i < Balloonobj.Count; i++)
		{
            // Popped balloons are destroyed objects that compare equal to null, so they are
            // skipped.
            if (Balloonobj[i] == null)
                continue;
			Balloonobj[i].GetComponent<Balloon>().Pop();
		}
	}
    IEnumerator EnemyBurn()
    {
		// Set first so FixedUpdate does not start this coroutine again on the next step.
		Landed = true;
        for (int i = 0; i < Balloonobj.Count; i++)
        {
            if (Balloonobj[i] == null)
                continue;
            Balloonobj[i].GetComponent<Balloon>().Pop();
        }
        // Gives the balloons time to pop before ending the burn and destroying the enemy with full
        // rewards.
        yield return new WaitForSeconds(0.75f);
        GameControl.Instance.BurnEnd();
        EnemyDestroy();
    }
}
