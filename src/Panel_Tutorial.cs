/*
 * Paged tutorial that shows one page object from TutorialNumber at a time. CurrentNumber is the
 * 1-based page shown in NumberText, and its list index is CurrentNumber - 1. Closing by either
 * route sets timeScale back to 1, ending the pause GamePanel started.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Panel_Tutorial : PanelCore 
{
    public Image OkBtn;
    public Image NextBtn;
    public Image LastBtn;
    public Text NumberText;
    public List<GameObject> TutorialNumber = new List<GameObject>();
    private int CurrentNumber = 1;//当前教程的序号

    protected override void OnAwake()
    {
        (ActiveButton(OkBtn) as MyButton).click = (my) => { OnClickOk(); };
        (ActiveButton(NextBtn) as MyButton).click = (my) => { OnClickNext(); };
        (ActiveButton(LastBtn) as MyButton).click = (my) => { OnClickLast(); };
    }

    protected override void OnClose()
    {
        Time.timeScale = 1;
    }
    void OnClickOk()
    {
        Time.timeScale = 1;
        ClosePanel();
    }
    void OnClickNext()
    {
        // The page stops at the last one. For example, with 3 pages while on page 3, it stays 3,
        // hides index 1 and shows index 2.
        CurrentNumber++;
        if (CurrentNumber > TutorialNumber.Count)
        {
            CurrentNumber = TutorialNumber.Count;
        }
        if (CurrentNumber <= TutorialNumber.Count)
        {
            TutorialNumber[CurrentNumber - 2].SetActive(false);
            TutorialNumber[CurrentNumber - 1].SetActive(true);
            NumberText.text = CurrentNumber.ToString();
        }
    }
    void OnClickLast()
    {
        CurrentNumber--;
        if (CurrentNumber < 1)
        {
            CurrentNumber = 1;
        }
        if (CurrentNumber >= 1)
        {
            // Going back from page 2 hides index 1 and shows index 0. On page 1 it stays at 1 and
            // does the same.
            TutorialNumber[CurrentNumber].SetActive(false);
            TutorialNumber[CurrentNumber - 1].SetActive(true);
            NumberText.text = CurrentNumber.ToString();
        }
    }
}
