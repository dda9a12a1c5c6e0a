/*
 * Shop screen that steps through eight items with next and previous buttons. For each item it
 * shows the background, the icon and the price as digit sprites, plus a looping preview animation
 * if the item is owned or a locked picture if not. Buying deducts the static Money, marks Owned,
 * adds the index to GameControl.CanCreateItemIndex and stores the string true under the matching
 * ItemNames key, which GameControl reads at start. Index and lastindex must be set before
 * ShowCurrentItem, because the price display adds or hides digits by comparing the digit counts of
 * the two items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class ShopControl : MonoBehaviour {
    
    public Animator anim;
    public bool[] Owned;
    public UIAtlas[] PreViewAtlas;
    string[] ItemBgSpriteNames;
    public UISprite ItemBg;
    string[] ItemSpriteNames;
    public UISprite Item;
    UIAtlas ButtonAtlas;
    string[] PreViewLockNames;
    string[] PreViewUnlockNames;
    public UISprite PreViewSprite;
    public UISprite PreViewShow;
    int Index;
    int lastindex;
    Transform m_trans;
    public int FrameRate;
    float PerFrameTime;

    int[] CostMoney;
    public Transform MoneyList;
    int[] Counts;
    GameObject buybtn;

    void Awake()
    {
        m_trans = transform;
        // Owned has one slot per preview atlas and is built in Awake, so it must exist before
        // GameControl.InitValue writes saved ownership into it. Its length also sets where Index
        // wraps.
        Owned = new bool[PreViewAtlas.Length];
        int length = PreViewAtlas.Length;
        for (int i = 0; i < length; i++)
        {
            Owned[i] = false;
        }
        ButtonAtlas = GameObject.FindGameObjectWithTag("ButtonAtlas").GetComponent<UIAtlas>();
        buybtn = m_trans.Find("BuyBtn").gameObject;
    }
	// Use this for initialization
	void Start () {
        // Seconds per preview frame, so FrameRate 10 gives 0.1. A FrameRate of 0 gives infinity,
        // and the preview then stays on its first sprite.
        PerFrameTime = 1f / FrameRate;

        //物品背景名
        ItemBgSpriteNames = new string[]
        {
            "shop_vial_light_brown",
            "shop_vial_blue",
            "shop_vial_pink",
            "shop_vial_orange",
            "shop_vial_green",
            "shop_vial_yellow",
            "shop_vial_brown",
            "shop_vial_red"
        };
        //物品名
        ItemSpriteNames = new string[]
        {
            "gui_icon_slowdown",
            "gui_icon_bolt",
            "gui_icon_extralife",
            "gui_icon_cannon",
            "gui_icon_frog",
            "gui_icon_speedup",
            "gui_icon_explosion",
            "gui_icon_dragon"
        };
        //解锁时动画名
        PreViewUnlockNames = new string[]
        {
            "shop_preview_slowdown",
            "shop_preview_lightning",
            "shop_preview_fire",
            "shop_preview_tower",
            "shop_preview_frog",
            "shop_preview_speedup",
            "shop_preview_bullets",
            "shop_preview_dragon"
        };
        //未解锁时图片名
        PreViewLockNames = new string[PreViewUnlockNames.Length];
        for (int i = 0; i < PreViewUnlockNames.Length; i++)
        {
            PreViewLockNames[i] = PreViewUnlockNames[i] + "_locked";
        }
        //物品价格
        CostMoney = new int[] 
        {
            500,
            2000,
            4000,
            8000,
            10000,
            12000,
            15000,
            20000
        };
        // The digit count of each price must match CostMoney: 500 has 3 digits and 10000 has 5.
        // MoneyList therefore needs at least five children.
        Counts = new int[]
        {
            3,
            4,
            4,
            4,
            5,
            5,
            5,
            5
        };
	}
    /// <summary>
    /// 根据当前物品来更新预览图，物品图等
    /// </summary>
    public void ShowCurrentItem()
    {
        //有就停止前一个物品的预览
        if (PreViewShow.gameObject.activeSelf)
        {
            // StopAllCoroutines ends the running preview and any unfinished KeeperSwapAnim before
            // new ones start.
            StopAllCoroutines();
        }
        //如果存在，那么预览图动画
        if (Owned[Index])
        {
            buybtn.GetComponent<UIButton>().enabled = false;
            buybtn.GetComponent<UISprite>().spriteName = "spell_unlocked";
            PreViewSprite.spriteName = PreViewUnlockNames[Index];
            PreViewShow.gameObject.SetActive(true);
            StartCoroutine(StartPreview());
        }
        else//不存在就静态图
        {
            //如果不存在那么更改买卖按钮图片，使按钮可用
            buybtn.GetComponent<UISprite>().spriteName = "shop_buy_button";
            buybtn.GetComponent<UIButton>().enabled = true;
            PreViewSprite.spriteName = PreViewLockNames[Index];
            PreViewShow.gameObject.SetActive(false);
        }

        ItemBg.spriteName = ItemBgSpriteNames[Index];
        Item.spriteName = ItemSpriteNames[Index];
        // The icon is resized to its sprite's size in the button atlas.
        UISpriteData data = ButtonAtlas.GetSprite(ItemSpriteNames[Index]);
        Item.width = data.width;
        Item.height = data.height;
        ItemMoneyUpdate();
        StartCoroutine(KeeperSwapAnim());
    }

    void ItemMoneyUpdate()
    {
        int money = CostMoney[Index];
        // Only the difference in digit count is shown or hidden, which relies on MoneyList's
        // children still reflecting the item at lastindex. Going from 500 to 2000 activates child
        // 3, and going back hides it again.
        if (Counts[Index] > Counts[lastindex])
        {
            int add = Counts[Index] - Counts[lastindex];
            for (int i = 0; i < add; i++)
            {
                GameObject temp = MoneyList.GetChild(Counts[lastindex] + i).gameObject;
                temp.GetComponent<UISprite>().spriteName = "coint_font_0";
                temp.SetActive(true);
            }
        }
        else if (Counts[Index] < Counts[lastindex])
        {
            int minus = Counts[lastindex] - Counts[Index];
            for (int i = 0; i < minus; i++)
            {
                GameObject temp = MoneyList.GetChild(Counts[Index] + i).gameObject;
                temp.SetActive(false);
            }
        }

        for (int i = 0; i < Counts[Index];i++ )
        {
            // Splits the price into digits, most significant first. For 2000 with 4 digits the
            // divisors are 1000, 100, 10 and 1, giving coint_font_2, then 0, 0 and 0.
            int temp = (int)(Mathf.Pow(10, (Counts[Index] - 1 - i)));
            MoneyList.GetChild(i).GetComponent<UISprite>().spriteName = "coint_font_" + (money / temp).ToString();
            money = money % temp;
        }
    }
    /// <summary>
    /// 物品预览协程
    /// </summary>
    /// <returns></returns>
    IEnumerator StartPreview()
    {
        UIAtlas currentatlas = PreViewAtlas[Index];

        BetterList<string> spritenames = currentatlas.GetListOfSprites();

        int length = spritenames.size;
        float timer = 0;
        int spriteindex = 0;
        PreViewShow.atlas = currentatlas;
        PreViewShow.spriteName = spritenames[spriteindex];
        while(true)
        {
            timer += Time.deltaTime;
            // Subtracting instead of resetting keeps the leftover time, so the average rate stays
            // at FrameRate. The loop runs until ShowCurrentItem stops it or the object is
            // disabled.
            if(timer>PerFrameTime)
            {
                timer -= PerFrameTime;
                spriteindex++;
                if (spriteindex == length)
                    spriteindex = 0;
                PreViewShow.spriteName = spritenames[spriteindex];
            }
            yield return null;
        }
    }
    /// <summary>
    /// 变换物品动画协程
    /// </summary>
    /// <returns></returns>
    IEnumerator KeeperSwapAnim()
    {
        ItemBg.gameObject.SetActive(false);
        Item.gameObject.SetActive(false);
        AnimatorStateInfo info;
        do
        {
            yield return null;
            info = anim.GetCurrentAnimatorStateInfo(0);
        } while (info.normalizedTime < 0.6333333f);
        anim.SetBool("Swap", false);
        ItemBg.gameObject.SetActive(true);
        Item.gameObject.SetActive(true);
    }
    public void BuyBtnDown()
    {
        
        // Nothing happens when coins are short, and coins are saved only later, by ShopQuitDown.
        if (GameControl.Money >= CostMoney[Index])
        {
            Owned[Index] = true;
            GameControl.Money -= CostMoney[Index];
            GameControl.Instance.CanCreateItemIndex.Add(Index);
            PlayerPrefs.SetString(GameControl.Instance.ItemNames[Index], "true");

            Debug.Log(PlayerPrefs.GetString(GameControl.Instance.ItemNames[Index]));
            ShowCurrentItem();
        }
    }
    public void NextBtnDown()
    {
        lastindex = Index;
        Index++;
        // Wraps from the last item back to the first; LastBtnDown wraps the other way.
        if (Index == Owned.Length)
            Index = 0;
        anim.SetBool("Swap", true);
        ShowCurrentItem();
    }
    public void LastBtnDown()
    {
        lastindex = Index;
        Index--;
        if (Index == -1)
            Index = Owned.Length - 1;
        anim.SetBool("Swap", true);
        ShowCurrentItem();
    }
    public void StartShow()
    {
        // lastindex keeps the previously shown item, so the price digits are adjusted starting
        // from what MoneyList currently shows.
        lastindex = Index;
        Index = 0;
        anim.gameObject.SetActive(true);
        ShowCurrentItem();
    }
}
