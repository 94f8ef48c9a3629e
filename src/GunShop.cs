/*
 * Drives a weapon shop panel that pages through a list of guns, shows the state of the current
 * gun, and spends saved gold to unlock or level it up. All progress lives in PlayerPrefs, under
 * keys built from the gun's name (name+"unlock", name+"lv") and under shared keys such as "gold"
 * and "listgun". Display redraws the panel for the static index. ChangeWP moves that index with
 * wraparound, and UpgradeOrUnlockWP saves purchases; each then calls Display and plays the click
 * sound. Purchases read their price back from priceText, so Display must already have run for the
 * current index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunShop : MonoBehaviour
{
    /// <summary>
    /// Position in gunItems of the gun on screen. It is static, so it is shared across instances,
    /// and Start resets it to 0.
    /// </summary>
    public static int index;
    public GameObject goldImg;
    public List<GunItem> gunItems;
    public Sprite locksp, upgradesp;
    public Image wpImg,lockorupgradeImg;
    public Text wpdesText, priceText;
    public Text levelNextWP, levelCurrentWP;
	// Use this for initialization
	void Start ()
    {
        index = 0;
        Display();
    }
	// Update is called once per frame
	void Update () 
    {

    }
    /// <summary>
    /// Reads the current gun's saved unlock flag and level and sets the artwork, price, icons and
    /// level labels to match. Keys that were never saved read as 0, which counts as locked and
    /// level 0.
    /// </summary>
    void Display()
    {
        gunItems[index].InstanceMe();
        wpdesText.text = gunItems[index].des;
        // A saved level of 0 shows the first artwork and any higher level shows the second, so
        // imgWP needs at least two sprites.
        if ( PlayerPrefs.GetInt(gunItems[index].name + "lv") == 0)
        {
            wpImg.sprite = gunItems[index].imgWP[0];
        }
        else
        {
            wpImg.sprite = gunItems[index].imgWP[1];
        }
        if (PlayerPrefs.GetInt(gunItems[index].name + "unlock") == 1)
        {
            // Below levelMax the price is priceUpgrade[lv], so that array needs at least levelMax
            // entries. At levelMax the price reads MAX and the gold icon, upgrade icon and
            // next-level label are hidden.
            if (PlayerPrefs.GetInt(gunItems[index].name + "lv") < gunItems[index].levelMax)
            {
                priceText.text = gunItems[index].priceUpgrade[PlayerPrefs.GetInt(gunItems[index].name + "lv")].ToString();
                goldImg.SetActive(true);
                lockorupgradeImg.gameObject.SetActive(true);
                levelNextWP.gameObject.SetActive(true);
               
            }
            else
            {
                levelNextWP.gameObject.SetActive(false);
                priceText.text = "MAX";
                goldImg.SetActive(false);
                lockorupgradeImg.gameObject.SetActive(false);
            }
            lockorupgradeImg.sprite = upgradesp;
            wpImg.color = Color.white;
            levelCurrentWP.gameObject.SetActive(true);
            // Labels are 1-based: a saved level of 0 shows LEVEL:1 as current and LEVEL:2 as next.
            levelNextWP.text = "LEVEL:"+(PlayerPrefs.GetInt(gunItems[index].name + "lv")+2);
        }
        else
        {
            // A locked gun shows lv+1 as its next level, which is the level it has once unlocked;
            // its current-level label is hidden and its image is grayed.
            levelNextWP.text = "LEVEL:" + (PlayerPrefs.GetInt(gunItems[index].name + "lv")+1);
            levelCurrentWP.gameObject.SetActive(false);
            lockorupgradeImg.sprite = locksp;
            priceText.text = gunItems[index].priceUnlock.ToString();
            wpImg.color = Color.gray;
            goldImg.SetActive(true);
            lockorupgradeImg.gameObject.SetActive(true);
            levelNextWP.gameObject.SetActive(true);
        }
        levelCurrentWP.text = "LEVEL:" + (PlayerPrefs.GetInt(gunItems[index].name + "lv")+1);
    }
    public void ChangeWP(bool next)
    {
        if (next)
        {
            // The index wraps at both ends. With four guns, next from index 3 goes to 0 and
            // previous from 0 goes to 3.
            if (index < gunItems.Count-1)
            {
                index++;
            }
            else if (index == gunItems.Count-1)
            {
                index = 0;
            }
        }
        else
        {
            if (index > 0)
            {
                index--;
            }
            else if (index == 0)
            {
                index = gunItems.Count-1;
            }
        }
        Display();
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void UpgradeOrUnlockWP()
    {
        if (PlayerPrefs.GetInt(gunItems[index].name + "unlock") == 1)
        {
            if (PlayerPrefs.GetInt(gunItems[index].name + "lv") < gunItems[index].levelMax)
            {
                // The cost is parsed from the label that Display wrote. Without enough gold
                // nothing is saved, but the panel still redraws and the click still plays.
                if (PlayerPrefs.GetInt("gold")>= int.Parse(priceText.text))
                {
                    // An upgrade also grants ammo: ammoAdd goes to this gun's own bullet count,
                    // and ammoSpecialAdd goes to a shared stock chosen by gun name. Other names
                    // get no special ammo.
                    PlayerPrefs.SetInt("numberbullet" + gunItems[index].name, PlayerPrefs.GetInt("numberbullet" + gunItems[index].name) + gunItems[index].ammoAdd);
                    switch (gunItems[index].name)
                    {
                        case "assaultgun":
                            PlayerPrefs.SetInt("numbergrenade",PlayerPrefs.GetInt("numbergrenade")+gunItems[index].ammoSpecialAdd);
                            break;
                        case "poisongun":
                            PlayerPrefs.SetInt("timepoisionbeast", PlayerPrefs.GetInt("timepoisionbeast") + gunItems[index].ammoSpecialAdd);
                            break;
                        case "icegun":
                            PlayerPrefs.SetInt("numbericegrenade", PlayerPrefs.GetInt("numbericegrenade") + gunItems[index].ammoSpecialAdd);
                            break;
                        default:
                            break;
                    }
                    PlayerPrefs.SetInt(gunItems[index].name + "lv", PlayerPrefs.GetInt(gunItems[index].name + "lv") + 1);
                    // Gold is taken after the level rises but before Display rewrites priceText,
                    // so the amount subtracted is still the price of the level just bought.
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - int.Parse(priceText.text));
                }
                
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("gold") >= int.Parse(priceText.text))
            {
                PlayerPrefs.SetInt(gunItems[index].name + "unlock", 1);
                // Appends the gun's number to the "@"-separated owned list and raises the owned
                // count. For example, "1@2" becomes "1@2@3" for numberMe 3.
                PlayerPrefs.SetString("listgun", PlayerPrefs.GetString("listgun")+"@"+gunItems[index].numberMe);
                PlayerPrefs.SetInt("numberofgun", PlayerPrefs.GetInt("numberofgun")+1);
                PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - int.Parse(priceText.text));
            }
        }
        Display();
        SoundController.PlaySound(soundGame.btnclick);
    }
    public void ExitShop()
    {
        // Returns to the start menu through the MenuController instance, so that controller's
        // Awake must already have run.
        MenuController.mc.ShopPanel.SetActive(false);
        SoundController.PlaySound(soundGame.btnclick);
        MenuController.mc.StartPanel.SetActive(true);
    }
}
