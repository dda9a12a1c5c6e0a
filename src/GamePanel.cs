/*
 * In-game HUD that shows prop counts from PlayerPrefs "prop1" and "prop2" and opens the tutorial,
 * pause and boost panels with time frozen. Tapping a prop spends one stored unit through
 * GameControl.Instance.UseItem. With none left, it stores which prop was tapped in "number" and
 * opens the boost panel, whose BoostShop and BoostPanel read that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanel : PanelCore 
{
    public Image PauseBtn;
    public Image TutorialBtn;
    public Image AppBtn;
    public Image StoreAddBtn;
    
    public Image Prop1;
    public Image Prop2;
    public GameObject PausePanel;
    public GameObject TutorialPanel;
    public GameObject boostPanel;
    public Text Prop1Number;
    public Text Prop2Number;

    protected override void OnAwake()
    {
        (ActiveButton(PauseBtn) as MyButton).click = (my) => { OnClickPause(); };
        (ActiveButton(TutorialBtn) as MyButton).click = (my) => { OnClickTutorial(); };
        (ActiveButton(StoreAddBtn) as MyButton).click = (my) => { OnClickAdd(); };
        (ActiveButton(Prop1) as MyButton).click = (my) => { OnClickProp1(); };
        (ActiveButton(Prop2) as MyButton).click = (my) => { OnClickProp2(); };
    }

    void Update()
    {
        // The counts are polled every frame, so purchases made in the boost panel appear without a
        // callback.
        Prop1Number.text = PlayerPrefs.GetInt("prop1").ToString();
        Prop2Number.text = PlayerPrefs.GetInt("prop2").ToString();
    }
    void OnClickTutorial()
    {
        // The tutorial panel's close handler sets timeScale back to 1, which ends this pause.
        Time.timeScale = 0;
        TutorialPanel.SetActive(true);
        TutorialPanel.GetComponent<Panel_Tutorial>().Open(true, true);
    }
    public override void InitData()
    {
    }
    void OnClickPause()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
        PausePanel.GetComponent<PausePanel>().Open(true, true);
    }
    void OnClickAdd()
    {

    }
    /// <summary>
    /// For example, a count of 3 becomes 2 and item 0 is used, while a count of 0 opens the shop
    /// instead. OnClickProp2 does the same with item 1.
    /// </summary>
    void OnClickProp1()
    {
        int cardNumber = PlayerPrefs.GetInt("prop1");
        if (cardNumber > 0)
        {
            cardNumber--;
            PlayerPrefs.SetInt("prop1", cardNumber);
            GameControl.Instance.UseItem(0);
        }
        else 
        {
            Time.timeScale = 0;
            boostPanel.SetActive(true);
            PlayerPrefs.SetInt("number", 0);//0表示道具1
            boostPanel.GetComponent<BoostPanel>().Open(true, true);
        }
        // Saves either the reduced count or the new "number" value, depending on the branch taken.
        PlayerPrefs.Save();
    }
    void OnClickProp2()
    {
        int cardNumber = PlayerPrefs.GetInt("prop2");
        if (cardNumber > 0)
        {
            cardNumber--;
            PlayerPrefs.SetInt("prop2", cardNumber);
            GameControl.Instance.UseItem(1);
        }
        else 
        {
            Time.timeScale = 0;
            PlayerPrefs.SetInt("number", 1);//1表示道具2
            boostPanel.SetActive(true);
            boostPanel.GetComponent<BoostPanel>().Open(true, true);
        }
        PlayerPrefs.Save();
    }
}
