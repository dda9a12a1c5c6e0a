/*
 * Button handlers for the in-game menus. Each UIPanel counts as open when its alpha is 1, pausing
 * sets the time scale to 0 and resuming sets it back to 1.
 */
using UnityEngine;

public class PlayingMenuControl : MonoBehaviour {

	public UIPanel PauseMenuPanel;
	public UIPanel GameOverMenuPanel;
    public UIPanel ShopMenuPanel;
    public GameObject Blend;
    public GameObject ShopKeeper;

	public void MenuDown()
	{
		// The menu button toggles pause, but it quits the application when the game-over or shop
		// panel is showing.
		if (PauseMenuPanel.alpha == 1f)
		{
			PauseMenuPanel.alpha = 0f;
			Blend.SetActive(false);
			GameControl.gamestate = GameState.Playing;
			Time.timeScale = 1;
		}
		else if(GameOverMenuPanel.alpha==1f || ShopMenuPanel.alpha==1f)
		{
			QuitDown();
		}
		else
		{
			PauseMenuPanel.alpha = 1f;
			Blend.SetActive(true);
			GameControl.gamestate = GameState.Menu;
			Time.timeScale = 0;
		}
	}

    public void PlayDown()
    {
        PauseMenuPanel.alpha = 0;
        Blend.SetActive(false);
        GameControl.gamestate = GameState.Playing;
        Time.timeScale = 1;
    }

	public void ReplayDown()
	{
        // Reloads scene index 1 and also resets gamestate and the time scale, because both are
        // static or global and persist across the load.
        Application.LoadLevel(1);
		GameControl.gamestate = GameState.Playing;
		Time.timeScale = 1;
	}
	public void QuitDown()
	{
		Application.Quit();
	}

    public void ShopBtnDown()
    {
        GameOverMenuPanel.alpha = 0;
        GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UIPanel>().alpha = 0;
        GameObject.FindGameObjectWithTag("BestScore").GetComponent<UIPanel>().alpha = 0;
        ShopMenuPanel.alpha = 1f;
        ShopMenuPanel.gameObject.GetComponent<ShopControl>().StartShow();
    }
    public void ShopQuitDown()
    {
        // Leaving the shop saves coins, since purchases change only the static Money.
        PlayerPrefs.SetInt("Money",GameControl.Money);
        ShopMenuPanel.alpha = 0;
        ShopKeeper.SetActive(false);
        GameOverMenuPanel.alpha = 1f;
        GameObject.FindGameObjectWithTag("CurrentScore").GetComponent<UIPanel>().alpha = 1f;
        GameObject.FindGameObjectWithTag("BestScore").GetComponent<UIPanel>().alpha = 1f;
    }
}
