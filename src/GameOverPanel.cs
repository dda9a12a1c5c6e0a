/*
 * Game-over panel that opens itself on awake, shows the current and best scores, and saves the
 * best score and the coin count to PlayerPrefs. Replay closes the panel and reloads scene 1 when
 * the close finishes. Store closes the panel and opens the playing menu's shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : PanelCore 
{
    public Image ReplayBtn;
    public Image StoreBtn;

    public Text CurrentScore;
    public Text BestScore;

    protected override void OnAwake()
    {
        Open(true, true);
        (ActiveButton(ReplayBtn) as MyButton).click = (my) => { OnClickReplay(); };
        (ActiveButton(StoreBtn) as MyButton).click = (my) => { OnClickStore(); };
        BestScore.text = "BEST:\n<color=#ffc329>" + GameControl.BestScore.ToString() + "</color>";
        CurrentScore.text = "CURRENT:\n" + GameControl.score.ToString();
        PlayerPrefs.SetInt("Score", GameControl.BestScore);
        PlayerPrefs.SetInt("Money", GameControl.Money);//保存钱的数量
        PlayerPrefs.Save();
    }
    void OnClickReplay()
    {
        Time.timeScale = 1;
        ClosePanel();
        // This assignment replaces any other close handler. ToStart unsubscribes itself after
        // running, so the reload happens only once.
        CloseComplete = ToStart;
    }
    void ToStart()
    {
        GameControl.gamestate = GameState.Playing;
        Application.LoadLevel(1);
        CloseComplete -= ToStart;
    }
    void OnClickStore()
    {
        ClosePanel();
        FindObjectOfType<PlayingMenuControl>().ShopBtnDown();
    }
}
