/*
 * Runs the options screen. Each frame, the sliders set the overall listener volume and the music
 * source's volume. Static fields keep the slider values between scenes, and Start uses them to
 * restore the sliders. Quality buttons set a fullscreen resolution and its label, and ResMenu
 * toggles the dropdown that Update shows or hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    /// <summary>
    /// These are static so the values outlive this component when a scene reloads. A value of 1 is
    /// full volume.
    /// </summary>
    public static float MasterVolume = 1;
    public static float MusicVolume = 1;

    public Text ResText;
    public GameObject ExpandableMenu;
    private GameObject Music;
    public Slider MusicSlider;
    public Slider GameSounds;
    private bool OpenResMenu;
    private AudioSource MusicClip;

    // Use this for initialization
    void Start()
    {
        // This needs an object tagged "Music" that has an AudioSource.
        Music = GameObject.FindGameObjectWithTag("Music");
        OpenResMenu = false;
        GameSounds.value = MasterVolume;
        MusicSlider.value = MusicVolume;
        MusicClip = Music.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        // The label changes only on an exact text match. Otherwise it keeps whatever a button last
        // wrote.
        if (Screen.currentResolution.ToString() == "1920 x 1080")
        {
            ResText.text = ("High"); 
        }



        if (OpenResMenu == true)
        {
            ExpandableMenu.SetActive(true);
        }

        if (OpenResMenu == false)
        {
            ExpandableMenu.SetActive(false);
        }


        AudioListener.volume = GameSounds.value;
        MusicClip.volume = MusicSlider.value;

        // The statics are written back only after the level has run for 0.1 s, so the first frames
        // leave the stored volumes unchanged.
        if(Time.timeSinceLevelLoad > 0.1f)
        {
            MasterVolume = GameSounds.value;
        }

        if (Time.timeSinceLevelLoad > 0.1f)
        {
            MusicVolume = MusicSlider.value;
        }


    }

    public void ResMenu()
    {
        OpenResMenu = !OpenResMenu;
    }

    public void ExtremeQuality()
    {
        Screen.SetResolution(3840, 2160, true);
        ResText.text = ("Extreme Quality");
    }

    public void HighQuality()
    {
        Screen.SetResolution(1920, 1080, true);
        ResText.text = ("High Quality");
    }

    public void GoodQuality()
    {
        Screen.SetResolution(1600, 900, true);
        ResText.text = ("Good Quality");
    }

    public void OkQuality()
    {
        Screen.SetResolution(1280, 720, true);
        ResText.text = ("Ok Quality");
    }

    public void BadQuality()
    {
        Screen.SetResolution(1024, 576, true);
        ResText.text = ("Bad Quality");
    }

}
