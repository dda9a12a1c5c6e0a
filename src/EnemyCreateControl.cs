/*
 * Spawns enemies, item chests, potions and bubbles on timers until the game is over. Start reads
 * the stored start flag and launches CreateEnemy, which runs a two-step tutorial while the flag is
 * 0 and otherwise spawns in batches while fewer than four enemies are alive. Each spawn helper
 * instantiates a prefab at a random x offset around CreatePos, sets up its balloons through
 * EnemyControl, and updates EnemyNum and HasCreated. EnemyControl reports deaths through _EnemyNum
 * and the DarkEnemyIsAlive and BigEnemyIsAlive flags, so only one dark and one big enemy are alive
 * at a time.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyCreateControl : MonoBehaviour {

	//敌人生成的点
	public Vector3 CreatePos;
	//决定生成的点在中心点的偏移范围
	public float Xoffset;
	//当前的敌人的个数
	int EnemyNum;
	//不同的敌人预制--普通
	public GameObject[] NormalEnemys;
	//大敌人--加分
	public GameObject BigEnemy;
	//存在大敌人，为假时才能生成大敌人
	public bool BigEnemyIsAlive;
	//暗敌人---难度
	public GameObject DarkEnemy;
	// 确保暗敌人最终是消失的
	public bool DarkEnemyIsAlive;

    GameObject Enemylist;
	//是否已经生成了敌人
	public bool HasCreated;
	//生成道具箱子
	public GameObject ItemChest;
    //药水生成
    public GameObject Potion;
    public bool PotionOwned;
    public bool CanCreatePotion;
    //生成水泡
    public GameObject BubblePrefab;
    int BubbleCount;

    //tutorial
    public GameObject HorizlineMove;
    public GameObject VertlineMove;
    public GameObject TipText;
    public int isFirst;
    /// <summary>
    /// Public access for EnemyControl, which decrements the count when an enemy is destroyed.
    /// </summary>
    public int _EnemyNum
    {
        get
        {
            return EnemyNum;
        }
        set
        {
            EnemyNum = value;
        }
    }

	void Awake()
	{
        Enemylist = GameObject.FindGameObjectWithTag("EnemyList");
        BubbleCount = 1;
	}

	// Use this for initialization
	void Start () {
        isFirst = PlayerPrefs.GetInt("start");
		StartCoroutine("CreateEnemy");
	}





    void TutorialEnemy(int index, int score,int ball)
    {
        int minnum = 1;

        // The integer Range excludes its upper bound, so this always yields one balloon.
        int balloonnum = UnityEngine.Random.Range(minnum, minnum + 1);
        float offset = UnityEngine.Random.Range(-Xoffset, Xoffset);
        GameObject normal = Instantiate(NormalEnemys[index], CreatePos + Vector3.right * offset, Quaternion.identity);
        normal.GetComponent<EnemyControl>().CreateTutorial(balloonnum, false, false,ball);
        normal.GetComponent<EnemyControl>().SetIndex(index);
        normal.transform.parent = Enemylist.transform;
        HasCreated = true;
        EnemyNum++;
    }



	//生成敌人
	void CreateNormalEnemy(int index,int score)
	{
		//气球数量分布
		int maxnum = 1;
		if(score >= 20 && score <= 40)
		{
			maxnum = 2;
		}

		// Between scores 20 and 40 an enemy carries one or two balloons; otherwise exactly one.
		int balloonnum = UnityEngine.Random.Range(1,maxnum + 1);
		print("气球数量：" + balloonnum);

		float offset = UnityEngine.Random.Range(-Xoffset,Xoffset);

		GameObject normal = Instantiate(NormalEnemys[index],CreatePos + Vector3.right * offset, Quaternion.identity);
		normal.GetComponent<EnemyControl>().CreateBalloon(balloonnum,false,false);
		normal.GetComponent<EnemyControl>().SetIndex(index);
		normal.transform.parent = Enemylist.transform;
		HasCreated = true;
		EnemyNum++;
	}

	//生成暗色敌人
	void CreateDarkEnemy(int score)
	{
		//确保不能两个同时生成
		if(!DarkEnemyIsAlive && score > 20)
		{
			float offset = UnityEngine.Random.Range(-Xoffset,Xoffset);
			GameObject dark = Instantiate(DarkEnemy, CreatePos + Vector3.right * offset, Quaternion.identity);
			dark.GetComponent<EnemyControl>().CreateBalloon(1,true,false);
			dark.transform.parent = Enemylist.transform;
			DarkEnemyIsAlive = true;
			HasCreated = true;
			EnemyNum++;
		}
	}

	//生成大个的敌人
	void CreateBigEnemy(int score) 
	{
		//发达后确保只生成一个大个的敌人，大个的就代表需要摧毁更多的气球
		if(!BigEnemyIsAlive && score > 20)
		{
			int maxnum = 3;
			if(score > 60)
			{
				// Above score 60 the big enemy carries 4 or 5 balloons because the int upper bound
				// is exclusive; otherwise it carries 3.
				maxnum = Random.Range(4,6);
			}
			float offset = UnityEngine.Random.Range(-Xoffset,Xoffset);
			GameObject big = Instantiate(BigEnemy, CreatePos + Vector3.right * offset, Quaternion.identity);
			big.GetComponent<EnemyControl>().CreateBalloon(maxnum,false,true);
			big.transform.parent = Enemylist.transform;
			BigEnemyIsAlive = true;
			HasCreated = true;
			EnemyNum++;
		}
	}

	IEnumerator CreateEnemy()
	{
        yield return new WaitForSeconds(1f);
		int currentscore = 0;
		// Sprite index for tutorial balloons: the first pass uses 5 with the horizontal guide,
		// later passes use 8 with the vertical guide.
		int ball = 5;
		do{
            if (isFirst == 0)
            {
                HorizlineMove.SetActive(false);
                currentscore = GameControl.score;
                while (!HasCreated)
                {
                    // Caps the tutorial at two live enemies.
                    if (EnemyNum < 2)
                    {
                        TutorialEnemy(1, currentscore,ball);
                    }
                    yield return new WaitForSeconds(2.0f);
                    if (ball == 8)
                    {
                        HorizlineMove.SetActive(false);
                        VertlineMove.SetActive(true);
                    }
                    else
                    {
                        HorizlineMove.SetActive(true);
                    }
                    yield return new WaitForSeconds(6f);
                    // The tutorial ends only if no enemy is left after the ball-8 waits; the saved
                    // flag makes later sessions skip it, otherwise the ball-8 pass repeats.
                    if (ball == 8 && EnemyNum == 0)
                    {
                        isFirst++;
                        PlayerPrefs.SetInt("start", isFirst);
                        PlayerPrefs.Save();
                        print("教学结束！");
                        yield return new WaitForSeconds(3f);
                        VertlineMove.SetActive(false);
                        TipText.SetActive(true);
                        yield return new WaitForSeconds(2f);
                        TipText.SetActive(false);
                    }
                    // Ends the inner loop after one pass so the outer loop can move on to ball 8.
                    HasCreated = true;
     


                }
                HasCreated = false;
                ball = 8;
            
            
            }


            else if(EnemyNum < 4)
            {

                currentscore = GameControl.score;
                // Rerolls in the same frame until some helper sets HasCreated, because dark and
                // big rolls can be refused.
                while (!HasCreated)
                {
                    // Roll 0 to 8: 0 to 2 spawn the normal prefab with that index, 3 to 5 a dark
                    // enemy, 6 to 8 a big one.
                    int index = UnityEngine.Random.Range(0, 9);
                    if (index < 3)
                    {
                        CreateNormalEnemy(index, currentscore);
                    }
                    else if (index < 6)
                    {
                        CreateDarkEnemy(currentscore);
                    }
                    else
                    {
                        CreateBigEnemy(currentscore);
                    }

                    //道具箱的生成是幸运的点
                    index = UnityEngine.Random.Range(0, 10);

                    // Indices 0 to 2 of 10 give a 30% chance of a chest per roll once the score
                    // passes 20.
                    if (index <= 2 && currentscore > 20)
                    {
                        CreateItemChest();
                        HasCreated = true;
                        yield return new WaitForSeconds(1.5f);
                    }

                    index = UnityEngine.Random.Range(0, 10);

                    // Potions also require GameControl's CanCreateItemIndex to be non-empty.
                    if (index <= 2 && currentscore > 20 && GameControl.Instance.CanCreateItemIndex.Count > 0)
                    {
                        CreatePotion();
                        HasCreated = true;
                        yield return new WaitForSeconds(1.5f);
                    }

                    //每40分就生成一个水泡
                    if ((currentscore - 1) % 40 == 0 && currentscore > (BubbleCount - 1) * 40 && GameControl.Instance.CanCreateItemIndex.Count > 0)
                    {
                        CreateBubble();
                        BubbleCount++;
                        HasCreated = true;
                    }

                }
                HasCreated = false;
                // Three seconds between batches; with four or more enemies alive the loop waits
                // one frame and checks again.
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return null;
            }
		}while(GameControl.gamestate != GameState.GameOver);
	}

	void CreateItemChest()
	{
		// 0 places the chest on the left at x -0.85 and 1 on the right; the side index is passed
		// to InitValues.
		int index = Random.Range(0,2);  //左边或者是右边
		Vector3 pos = Vector3.zero;
		int posindex = 0;
		if(index == 0){
			pos = new Vector3(-0.85f,0.6f,0);
			posindex = 0;
		}
		else{
			pos = new Vector3(0.85f,0.6f,0);
			posindex = 1;
		}

		GameObject go = Instantiate(ItemChest,pos,Quaternion.identity);
		go.GetComponent<ItemChestControl>().InitValues(posindex);
	}

    void CreatePotion()
    {
        Vector3 pos;
        int posindex = UnityEngine.Random.Range(0, 2);
        if (posindex == 0)
        {
            pos = new Vector3(-0.8f, 0.5f, 0);
        }
        else
        {
            pos = new Vector3(0.8f,0.5f,0);
        }

        GameObject go = Instantiate(Potion, pos, Quaternion.identity);
		go.GetComponent<PotionControl>().InitValue(posindex);

    }

    void CreateBubble()
    {
        Vector3 pos = new Vector3(-0.8f,0.36f,0);
        GameObject bo = Instantiate(BubblePrefab, pos, Quaternion.identity);
        bo.GetComponent<BubbleControl>().InitValue();
    }
}
