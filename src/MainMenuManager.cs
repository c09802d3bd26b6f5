/*
 * Drives a main menu of five panels, with exactly one visible at a time, plus buttons that load a
 * difficulty scene by name, open external pages or quit. Each public method is meant as a UI
 * button target. Every panel method sets all five panels explicitly, so any of them can be called
 * from any state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public string EasyName;
    public string MediumName = "Medium";
    public string HardName = "Hard";
    public string ExtremeName = "Extreme";

    public GameObject MainButtons;
    public GameObject OptionsMenu;
    public GameObject CreditsMenu;

    public GameObject Controls;
    public GameObject PlaySelect;

    // Start is called before the first frame update
    void Start()
    {
        MainButtonsVoid();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Also runs at Start, so the menu always opens on the main buttons however the panels were
    /// left active in the scene.
    /// </summary>
    public void MainButtonsVoid()
    {
        MainButtons.SetActive(true);
        OptionsMenu.SetActive(false);
        CreditsMenu.SetActive(false);
        Controls.SetActive(false);
        PlaySelect.SetActive(false);
    }

    public void Quit()
    {
        // Has no effect when running inside the Unity editor.
        Application.Quit();
    }

    public void Easy()
    {
        // Each scene name must match a scene included in the build settings, or loading fails.
        SceneManager.LoadScene(EasyName);
    }

    public void Medium()
    {
        SceneManager.LoadScene(MediumName);
    }

    public void Hard()
    {
        SceneManager.LoadScene(HardName);
    }

    public void Extreme()
    {
        SceneManager.LoadScene(ExtremeName);
    }


    public void Options()
    {
        MainButtons.SetActive(false);
        OptionsMenu.SetActive(true);
        CreditsMenu.SetActive(false);
        Controls.SetActive(false);
        PlaySelect.SetActive(false);
    }

    public void Credits()
    {
        MainButtons.SetActive(false);
        OptionsMenu.SetActive(false);
        CreditsMenu.SetActive(true);
        Controls.SetActive(false);
        PlaySelect.SetActive(false);
    }

    public void Controls1()
    {
        MainButtons.SetActive(false);
        OptionsMenu.SetActive(false);
        CreditsMenu.SetActive(false);
        Controls.SetActive(true);
        PlaySelect.SetActive(false);
    }

    public void PlaySelect1()
    {
        MainButtons.SetActive(false);
        OptionsMenu.SetActive(false);
        CreditsMenu.SetActive(false);
        Controls.SetActive(false);
        PlaySelect.SetActive(true);
    }

    public void OpenMusicLink()
    {
        // Opens the credited page in the system's default handler.
        Application.OpenURL("https://music.example/artist");
    }

    public void OpenFontLink()
    {
        Application.OpenURL("https://www.dafont.com/gaffer-type.font");
    }

}
