/*
 * Holds a level's shared state and refreshes its display every frame. That state is the score and
 * a high score stored in PlayerPrefs under HighScoreName, a minutes:seconds survival timer, a day
 * or night switch driven by HasKey, the health slider, and the death and win screens. Other
 * scripts write Score and HasKey and call EndGame, and Update reads them back each frame. The
 * timer runs on a chain of one-second coroutines that ends for good when the player dies or the
 * level is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public GameObject PauseButton;
    public GameObject MobileButtons;

    public GameObject Canvas;
    public GameObject WinCanvas;
    public string HighScoreName = "Easy";
    public string SceneName = "Easy";
    public string MainMenuName;

    float HighScore;
    public float Score;

    public Text HighScoreText;
    public Text HighScoreText2;
    public Text TimeAlive;
    public Text TimeAlive2;
    public Text ScoreText2;
    public Text ScoreText3;
    public Text ScoreText;

    public GameObject NightObjects;
    public GameObject DayObjects;
    public GameObject Enviromant;
    Animator EnvironmentAnim;
    public Slider HealthValue;

    public float TimeUntilStop = 2f;
    bool HasStoppedGame;
    GameObject Player;

    public bool isDay;
    public bool isNight;
    public bool HasKey;
    bool EndedGame;

    float TimeMinutes;
    float TimeSeconds;
    string TimeMinutesString;
    string TimeSecondsString;

    Animator Anim;
    PlayerMovement PlayerScript;
    PauseMenu PauseMenu;

    void Start()
    {
        Anim = Canvas.GetComponent<Animator>();
        PauseButton.SetActive(true);
        WinCanvas.SetActive(false);
        EndedGame = false;
        Score = 0;
        TimeMinutes = 0;
        TimeSeconds = 0;
        // Time.timeScale persists across scene loads, so it is reset here in case the previous
        // scene left time slowed or stopped.
        Time.timeScale = 1f;
        Player = GameObject.Find("Player");
        EnvironmentAnim = Enviromant.GetComponent<Animator>();
        PlayerScript = Player.GetComponent<PlayerMovement>();
        PauseMenu = GetComponent<PauseMenu>();
        StartCoroutine(AddTime());
    }

    // Update is called once per frame
    void Update()
    {
        // Mobile buttons show only during live, unpaused play. After death or a win they stay
        // hidden.
        if(!HasStoppedGame && !EndedGame)
        {
            if(PauseMenu.isPaused)
            {
                MobileButtons.SetActive(false);
            }

            else
            {
                MobileButtons.SetActive(true);
            }
        }

        else
        {
            MobileButtons.SetActive(false);
        }

        // This is read before the comparison below. A new high score is saved this frame, but the
        // displayed high score catches up only on the next frame.
        HighScore = PlayerPrefs.GetFloat(HighScoreName);
        if(HasKey)
        {
            isNight = true;
            isDay = false;
        }

        else
        {
            isDay = true;
            isNight = false;
        }


        HealthValue.value = PlayerScript.Health;

        if(isNight)
        {
            NightObjects.SetActive(true);
            DayObjects.SetActive(false);
            EnvironmentAnim.SetBool("isNight", true);
        }

        if (isDay)
        {
            NightObjects.SetActive(false);
            DayObjects.SetActive(true);
        }

        if(Score > HighScore)
        {
            PlayerPrefs.SetFloat(HighScoreName, Score);
        }

        ScoreText.text = "Score: " + Score.ToString();
        ScoreText2.text = "Final Score: " + Score.ToString();
        ScoreText3.text = "Final Score: " + Score.ToString();
        HighScoreText.text = "High Score: " + HighScore.ToString();
        HighScoreText2.text = "High Score: " + HighScore.ToString();

        if (PlayerScript.isDead)
        {
            PauseButton.SetActive(false);
            Anim.SetBool("isDead", true);
            // R and M are polled on every frame while the player is dead.
            if (Input.GetKeyDown(KeyCode.R))
            {
                Restart();
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                MainMenu();
            }
        }

        // Seconds rise by one each second, and this check runs every frame before the text is
        // built. So 60 is turned into 0 plus one minute and is never displayed.
        if(TimeSeconds >= 60)
        {
            TimeMinutes += 1;
            TimeSeconds = 0;
        }

        // Zero-padding keeps two-digit fields, so 2 minutes 7 seconds shows as 02:07. Past 99
        // minutes, the minutes field grows to three digits.
        if(TimeSeconds < 10)
        {
            TimeSecondsString = "0" + TimeSeconds.ToString();
        }

        else
        {
            TimeSecondsString = TimeSeconds.ToString();
        }

        if(TimeMinutes < 10)
        {
            TimeMinutesString = "0" + TimeMinutes.ToString();
        }

        else
        {
            TimeMinutesString = TimeMinutes.ToString();
        }


        TimeAlive.text = "Time Alive: " + TimeMinutesString + ":" + TimeSecondsString;
        TimeAlive2.text = "Time: " + TimeMinutesString + ":" + TimeSecondsString;
        

        if (!HasStoppedGame)
        {
            if(PlayerScript.isDead)
            {
                HasStoppedGame = true;
            }
        }
    }

    IEnumerator AddTime()
    {
        yield return new WaitForSeconds(1f);
        ReturnTime();
    }

    void ReturnTime()
    {
        // Not rescheduling is what stops the clock; once the player dies or the game ends, nothing
        // restarts the chain.
        if (!PlayerScript.isDead && !EndedGame)
        {
            TimeSeconds += 1;
            StartCoroutine(AddTime());
        }
    }

    public void EndGame()
    {
        // The guard makes repeated calls harmless, such as Gate calling this on every physics step
        // while the player stays in its trigger on mobile. The 300 bonus is added only once.
        if (!EndedGame)
        {
            PauseButton.SetActive(false);
            Anim.SetBool("HasWon", true);
            Score += 300;
            EndedGame = true;
            WinCanvas.SetActive(true);
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneName);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(MainMenuName);
    }

}
