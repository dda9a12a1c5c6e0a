/*
 * Pause menu that GamePanel opens with time frozen. Back and close resume time, replay reloads
 * scene 1 after the panel finishes closing, and the music button toggles the shared "SoundManager"
 * volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : PanelCore 
{
    public Image BackBtn;
    public Image ReplayBtn;
    public Image MusicBtn;
    public Image MoreBtn;

    protected override void OnAwake()
    {
        (ActiveButton(BackBtn) as MyButton).click = (my) => { OnClickBack(); };
        (ActiveButton(ReplayBtn) as MyButton).click = (my) => { OnClickReplay(); };
        (ActiveButton(MusicBtn) as MyButton).click = (my) => { OnClickMusic(); };
        (ActiveButton(MoreBtn) as MyButton).click = (my) => { OnClickMore(); };
    }

    protected override void OnClose()
    {
        Time.timeScale = 1;
    }
    void OnClickBack()
    {
        Time.timeScale = 1;
        ClosePanel();
    }
    void OnClickReplay()
    {
        Time.timeScale = 1;
        ClosePanel();
        // This assignment replaces any other close handler, and ToStart removes itself after
        // running.
        CloseComplete = ToStart;
    }
    void ToStart()
    {
        GameControl.gamestate = GameState.Playing;
        Application.LoadLevel(1);
        CloseComplete -= ToStart;
    }
    void OnClickMusic()
    {
        // The same inverted "music" key as Open_Panel: 1 means muted.
        AudioSource musicManager = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        // The toggle follows the stored key, not the current volume. For example, a stored 0 sets
        // volume 0 and stores 1.
        if (PlayerPrefs.GetInt("music") == 0)
        {
            musicManager.volume = 0;
            PlayerPrefs.SetInt("music", 1);
        }
        else
        {
            musicManager.volume = 1;
            PlayerPrefs.SetInt("music", 0);
        }
        PlayerPrefs.Save();
    }
    void OnClickMore()
    {
        AndroidManager.ShowMoreGamesAds();
    }
}
