/*
 * Boost shop panel that gives free coins, opens more-games ads and sells one unit of the prop that
 * GamePanel last stored under the PlayerPrefs key "number". Coins are held in GameControl.Money
 * and written back to PlayerPrefs "Money" after each change. GamePanel freezes time before it
 * opens this panel, and closing it resumes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoostPanel : PanelCore 
{
    public Image WatchBtn;
    public Image AppBtn;
    public Image MoreBtn;

    public Image BuyBtn;
    public Text Coins;

    protected override void OnAwake()
    {
        (ActiveButton(WatchBtn) as MyButton).click = (my) => { OnClickWatch(); };
        (ActiveButton(AppBtn) as MyButton).click = (my) => { OnClickApp(); };
        (ActiveButton(MoreBtn) as MyButton).click = (my) => { OnClickMore(); };
        (ActiveButton(BuyBtn) as MyButton).click = (my) => { OnClickBuy(my); };
        
    }
    /// <summary>
    /// Without this reset the game would stay frozen at the timeScale of 0 that GamePanel set.
    /// </summary>
    protected override void OnClose()
    {
        Time.timeScale = 1;
    }
    void Update()
    {
        // The label is refreshed every frame, so it shows the new total right after a change.
        Coins.text = GameControl.Money.ToString();
    }
    void OnClickWatch()
    {
        GameControl.Money += 100;
        PlayerPrefs.SetInt("Money", GameControl.Money);
        PlayerPrefs.Save();
        Panel_Tip.Tip("+100");
    }
    void OnClickApp()
    {

    }
    void OnClickMore()
    {
        AndroidManager.ShowMoreGamesAds();
    }
    void OnClickBuy(MyButton my)
    {
        // The price comes from the clicked button's "Price" child label. int.Parse throws if that
        // text is not a whole number.
        int price = int.Parse(my.transform.Find("Price").GetComponent<Text>().text);
        print(price);
        // The check uses the negated price and then adds the price. For example, a label of "-50"
        // needs at least 50 coins and leaves Money 50 lower.
        if (GameControl.Money >= -price)
        {
            GameControl.Money += price;
            // GamePanel stores 0 here for prop 1 and 1 for prop 2, so any value other than 0
            // credits prop 2.
            if (PlayerPrefs.GetInt("number") == 0)
            {
                int k = PlayerPrefs.GetInt("prop1");
                k++;
                PlayerPrefs.SetInt("prop1", k);
            }
            else
            {
                int k = PlayerPrefs.GetInt("prop2");
                k++;
                PlayerPrefs.SetInt("prop2", k);
            }
            Panel_Tip.Tip("+" + 1);
            PlayerPrefs.SetInt("Money", GameControl.Money);
            PlayerPrefs.Save();
        }
        else
        {
            Panel_Tip.Tip("Not Enough Money!");
        }
    }
}
