/*
 * Counts down from 60 seconds by calling itself once a second through Invoke and writes minutes
 * and seconds to the text; when the count reaches zero it shows the game over screen.
 */
using System;
using TMPro;
using UnityEngine;

public class TimerScript : MonoBehaviour
{
    public GameManager gm;
    public TextMeshProUGUI timerUI;

    private int countDownStartValue = 60;
    void Start()
    {
        CountDownTimer();
    }

    private void CountDownTimer()
    {
        if (countDownStartValue > 0)
        {
            TimeSpan time = TimeSpan.FromSeconds(countDownStartValue);
            timerUI.text = "Timer : " + time.Minutes + ":" + time.Seconds;
            countDownStartValue--;
            Invoke("CountDownTimer", 1.0f);
        } else {
            Debug.Log("GameOver!");
            gm.GameOverScreen();
        }
    }
}
