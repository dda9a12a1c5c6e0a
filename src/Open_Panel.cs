/*
 * Title screen that restores the mute setting, wires the play, more-games and sound buttons, and
 * loads scene 1 on play. The "music" key is inverted: 0, which is also the value when unset, means
 * sound on, and 1 means muted. The "no" object is the muted indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Open_Panel : PanelCore 
{
    public Image PlayBtn;
    public Image MoreBtn;
    public Image SoundBtn;
    public GameObject has;
    public GameObject no;
    private bool IsSound;
    public AudioSource musicManager;
    string firstTime;
    int days;
    protected override void OnAwake()
    {
        AndroidManager.Create();
        // A scene object named "SoundManager" with an AudioSource must exist, because
        // GameObject.Find returns null otherwise and the next call throws.
        musicManager = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("music") == 0)
        {
            IsSound = true;
        }
        else
        {
            IsSound = false;
        }
        if (IsSound)
        {
            musicManager.volume = 1;
            no.SetActive(false);
        }
        else {
            musicManager.volume = 0;
            no.SetActive(true);
        }
        (ActiveButton(PlayBtn) as MyButton).click = (my) => { OnClickPlay(); };
        (ActiveButton(MoreBtn) as MyButton).click = (my) => { OnClickMore(); };
        (ActiveButton(SoundBtn) as MyButton).click = (my) => { OnClickMusic(); };
    }
    public override void InitData()
    {
    }
    void OnClickPlay()
    {
        Application.LoadLevel(1);
    }
    void OnClickMore()
    {
        AndroidManager.ShowMoreGamesAds();
    }
    void OnClickMusic()
    {
        // The state is flipped first and then saved, so the stored key always matches the volume
        // just set.
        IsSound = !IsSound;
        if (!IsSound)
        {
            musicManager.volume = 0;
            PlayerPrefs.SetInt("music", 1);
            no.SetActive(true);
        }
        else
        {
            musicManager.volume = 1;
            PlayerPrefs.SetInt("music", 0);
            no.SetActive(false);
        }
        PlayerPrefs.Save();
    }
}
