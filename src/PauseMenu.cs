using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns the isPaused flag that PlayerMovement reads each frame. Pausing only drives the Canvas
/// animator and panels. Time.timeScale is set to 1 only before loading another scene.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public string SceneName;
    public string MainMenuName;
    
    public GameObject Canvas;

    //Gameobjects of the Different Menus
    public GameObject OptionsMenuGO;
    public GameObject MainPauseMenuGO;
    public GameObject ControlsGO;

    //Boolean for Pasused
    public bool isPaused;

    //The Animator for the Puased State in the Canvas
    private Animator CanvasAnim;

    // Start is called before the first frame update
    void Start()
    {
        CanvasAnim = Canvas.GetComponent<Animator>();

        //Only the MainPauseMenu is active when u first create the scene
        MainPauseMenuGO.SetActive(true);
        ControlsGO.SetActive(false);
        OptionsMenuGO.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //When u press esc the game would pause and the menu pop up on the screen
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPaused = !isPaused;

           // Every Escape press, whether pausing or resuming, resets to the main pause panel, so
           // the menu always reopens there instead of on Options or Controls.
           BackOptionsMenu();
        }

        //Animation when the game is paused
        if (isPaused == true)
        {
            // The animator bool is rewritten from isPaused every frame, so SwitchPause only needs
            // to flip the field.
            CanvasAnim.SetBool("isPaused", true);
        }
        else
        {
            CanvasAnim.SetBool("isPaused", false);

        }
    }
    public void SwitchPause()
    {
        isPaused = !isPaused;


    }

    //The take you back to the game, also we changes the animation so that you can see the actual game
    public void Resume()
    {
        isPaused = false;
        CanvasAnim.SetBool("isPaused", false);
    }
    //It just reload the game again
    public void Restart()
    {
        // timeScale is static and survives scene loads, so it is restored before reloading.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneName);
    }
    //It gives you the option of changeing some of the settings in the game
    public void Options()
    {
        MainPauseMenuGO.SetActive(false);
        ControlsGO.SetActive(false);
        OptionsMenuGO.SetActive(true);

    }
    //It takes you back to the Main Menu
    public void MainMenu()
    {

        Time.timeScale = 1f;
        SceneManager.LoadScene(MainMenuName);
    }
    
    public void BackOptionsMenu()
    {
        MainPauseMenuGO.SetActive(true);
        ControlsGO.SetActive(false);
        OptionsMenuGO.SetActive(false);
    }
    //It just takes you to the Controls
    public void Controls()
    {
        MainPauseMenuGO.SetActive(false);
        ControlsGO.SetActive(true);
        OptionsMenuGO.SetActive(false);
    }
}
