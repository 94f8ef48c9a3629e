/*
 * Runs the main menu. It seeds default save data on first launch, applies the saved sound and
 * music toggles, opens the shop, settings and tutorial panels, and loads the play scene behind a
 * timed progress bar. Awake stores the instance in the static mc so other scripts, such as the
 * shop's exit button, can switch panels. Start either jumps straight to the shop when the static
 * showShop flag is set or shows ads. Update refreshes the gold label every frame and, while the
 * loading panel is open, decides when the prepared scene may activate.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public Text goldText;
    public AsyncOperation async;
    public GameObject ShopPanel,GunPanel,PlayerPanel,SettingPanel,StartPanel, LoadingPanel;
    public static MenuController mc;
    /// <summary>
    /// When true, Start opens the shop immediately and skips the ad roll.
    /// </summary>
    public static bool showShop;
    public Sprite on, off;
    public Image soundImg, musicImg, loadingFill;
    public AudioSource au;
    /// <summary>
    /// Simulated load progress from 0 to 100 that drives the fill bar.
    /// </summary>
    float timeload;
    /// <summary>
    /// Index into tut of the tutorial page now shown.
    /// </summary>
    int nexttut;
    public GameObject huongdan;
    public List<GameObject> tut;
    private float pi = 3.14f;

    void Awake()
    {
        mc = this;
    }
	// Use this for initialization
	void Start () {
        // A missing listgun key marks a first launch. This block seeds starting guns 1 and 2, ammo
        // stocks, character unlocks, gun levels and 1000 gold.
        if (!PlayerPrefs.HasKey("listgun"))
        {
            PlayerPrefs.SetInt("tut", 0);
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetString("listgun", "1@2");
            PlayerPrefs.SetInt("numberofgun",2);
            PlayerPrefs.SetInt("numberbulletshotgun", 10);
            PlayerPrefs.SetInt("numberbulletassaultgun", 50);
            PlayerPrefs.SetInt("numberbulletpoisongun", 15);
            PlayerPrefs.SetInt("numberbulleticegun", 20);
            PlayerPrefs.SetInt("numbergrenade",5);
            PlayerPrefs.SetInt("timepoisionbeast",5);
            PlayerPrefs.SetInt("numbericegrenade", 5);
            PlayerPrefs.SetString("playername", "player1");
            PlayerPrefs.SetInt("player1unlock", 1);
            PlayerPrefs.SetInt("player2unlock", 0);
            PlayerPrefs.SetInt("player3unlock", 0);
            PlayerPrefs.SetInt("player4unlock", 0);
            PlayerPrefs.SetInt("shotgunlv", 0);
            PlayerPrefs.SetInt("pistollv", 0);
            PlayerPrefs.SetInt("assaultgunlv", 0);
            PlayerPrefs.SetInt("poisongunlv", 0);
            PlayerPrefs.SetInt("icegunlv", 0);
            PlayerPrefs.SetInt("gold", 1000);
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            soundImg.sprite = off;
        }
        else
        {
          
            soundImg.sprite = on;
        }
        if (PlayerPrefs.GetInt("music") == 0)
        {
            musicImg.sprite = off;
            au.mute = true;
        }
        else
        {
            au.mute = false;
            musicImg.sprite = on;
        }
        if (showShop)
        {
            ShopBtn();
        }
        else
        {
            // Random.Range(0, 10) yields 0 to 9. Values 0 to 3, 4 in 10, show a full-screen ad and
            // the rest show a banner.
            int ran = Random.Range(0, 10);
            if (ran <= 3)
            {
                AdsController.Instance.HideBanner();
                AdsController.Instance.ShowFull();
            }
            else
            {
                AdsController.Instance.ShowBanner();
            }
        }
    }
    void Update()
    {
        goldText.text = PlayerPrefs.GetInt("gold").ToString();
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
        }
        if (LoadingPanel.activeSelf)
        {
            if (timeload < 100)
            {
                // Grows by 20 per second, so the bar takes about 5 seconds to fill whatever the
                // real load speed.
                timeload += Time.deltaTime*20;
            }
            loadingFill.fillAmount = timeload / 100;
            // With activation held back, Unity's async load stops at 0.9 progress. The scene
            // therefore switches only once it is loaded and the bar is full.
            if (async.progress >= 0.9f&& loadingFill.fillAmount==1)
            {
                async.allowSceneActivation = true;
            }
        }
    }
    public void Play()
    {
        SoundController.PlaySound(soundGame.btnclick);
        // Activation is held off here so the scene does not switch until Update sees both the load
        // and the bar complete.
        async = Application.LoadLevelAsync("play");
        async.allowSceneActivation = false;
        StartPanel.SetActive(false);
        LoadingPanel.SetActive(true);
        AdsController.Instance.ShowBanner();
     }
    public void ShopBtn()
    {
        ShopPanel.SetActive(true);
        GunPanel.SetActive(false);
        StartPanel.SetActive(false);
        PlayerPanel.SetActive(true);
        SoundController.PlaySound(soundGame.btnclick);
        AdsController.Instance.ShowBanner();
    }
    public void ChangeShopPanel(int i)
    {
        // A value of 1 shows the character panel; any other value shows the gun panel.
        if (i == 1)
        {
            PlayerPanel.SetActive(true);
            GunPanel.SetActive(false);
        }
        else
        {
            PlayerPanel.SetActive(false);
            GunPanel.SetActive(true);
        }
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void SettingBtn(bool open)
    {
        if (open)
        {
            SettingPanel.SetActive(true);
        }
        else
        {
            SettingPanel.SetActive(false);
        }
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void HelpBtnOrInfo()
    {
        // Always restarts at the first page and hides every other page.
        huongdan.SetActive(true);
        nexttut = 0;
        tut[nexttut].SetActive(true);
        for (int i = 0; i < tut.Count; i++)
        {
            if (i != nexttut)
            {
                tut[i].SetActive(false);
            }
        }
    }
    public void SoundBtn()
    {
        // Only the saved flag and icon change here; the music toggle below also mutes the menu
        // AudioSource.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound",1);
            soundImg.sprite = on;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            soundImg.sprite = off;
        }
            SoundController.PlaySound(soundGame.btnclick);
    }

    public void MusicBtn()
    {
        if (PlayerPrefs.GetInt("music") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            musicImg.sprite = on;
            au.mute = false;
        }
        else
        {
            PlayerPrefs.SetInt("music", 0);
            musicImg.sprite = off;
            au.mute = true;
        }
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void NextTut()
    {
        // On the last page the tutorial is saved as seen and its panel is closed, while the last
        // page itself stays active under the hidden parent.
        if (nexttut < tut.Count - 1)
        {
            nexttut++;
        }
        else
        {
            PlayerPrefs.SetInt("tut",1);
            huongdan.SetActive(false);
        }
        tut[nexttut].SetActive(true);
        for (int i = 0; i < tut.Count; i++)
        {
            if (i != nexttut)
            {
                tut[i].SetActive(false);
            }
        }
    }
}
