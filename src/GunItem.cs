/*
 * Weapon entry keyed by its GameObject name. Awake creates the "<name>unlock" preference on first
 * load, set to 1 for pistol and shotgun and 0 for other names. InstanceMe reads the "<name>lv"
 * preference and fills des, ammoAdd and ammoSpecialAdd for the current upgrade level. Prices,
 * sprites, levelMax and the Gunshop reference are plain fields that this class only holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunItem : MonoBehaviour {

    public List<int> priceUpgrade;
    public List<Sprite> imgWP;
    public string des;
    public int levelMax;

    public int priceUnlock;
    public int numberMe;
    public int ammoAdd;
    public int ammoSpecialAdd;
    public GunShop Gunshop;
    void Awake(){
        // The HasKey check keeps an unlock that was already saved from being reset on later loads.
        if(!PlayerPrefs.HasKey(gameObject.name + "unlock")){
            if(gameObject.name=="pistol" || gameObject.name=="shotgun"){
                PlayerPrefs.SetInt(gameObject.name + "unlock",1);
            }else{
                PlayerPrefs.SetInt(gameObject.name + "unlock",0);
            }
        }
    }
	
	void Update () {
	}

    /// <summary>
    /// Reads the level on each call, so the result follows the latest upgrade. A name outside the
    /// switch changes nothing, and a locked gun gets only a description while its ammo fields keep
    /// their earlier values. For example, assaultgun at level 2 hits default and adds 20 ammo and 2
    /// specials.
    /// </summary>
    public void InstanceMe() {
        switch (gameObject.name) {
            case "pistol":
                // Levels other than 0 and 1 leave the pistol's fields unchanged.
                switch (PlayerPrefs.GetInt(gameObject.name + "lv")) {
                    case 0:
                        ammoAdd = 0; ammoSpecialAdd = 0; des = "Decrease the reload time";
                        break;
                    case 1:
                        ammoAdd = 0; ammoSpecialAdd = 0; des = "Max - Cannot upgrade anymore";
                        break;
                }
                break;
            case "shotgun":
                // Level 4 is the shotgun's last level; 1 to 3 and any other value fall to default
                // and add 5 ammo.
                switch (PlayerPrefs.GetInt(gameObject.name + "lv")) {
                    case 0:
                        ammoAdd = 0; ammoSpecialAdd = 0; des = "More bullet, more power";
                        break;
                    case 4:
                        ammoAdd = 0; ammoSpecialAdd = 0; des = "Max - Cannot upgrade anymore";
                        break;
                    default:
                        ammoAdd = 5; ammoSpecialAdd = 0; des = "Add 5 Ammo";
                        break;
                }
                break;
            case "assaultgun":
                if (PlayerPrefs.GetInt(gameObject.name + "unlock") == 1) {
                    switch (PlayerPrefs.GetInt(gameObject.name + "lv")) {
                        case 0:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Thêm lựu đạn :)";
                            break;
                        case 4:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Max - Cannot upgrade anymore";
                            break;
                        case 1:
                            ammoAdd = 10; ammoSpecialAdd = 2; des = "Add 10 Ammo + 2 Grenade";
                            break;
                        default:
                            ammoAdd = 20; ammoSpecialAdd = 2; des = "Add 20 Ammo + 2 Grenade";
                            break;
                    }
                } else {
                    des = "Shoot the eniems until empty of ammo";
                }
                break;
            case "poisongun":
                if (PlayerPrefs.GetInt(gameObject.name + "unlock") == 1) {
                    // Level 0 describes the first upgrade, level 4 is the cap, and levels in
                    // between add 5 ammo and 2 specials.
                    switch (PlayerPrefs.GetInt(gameObject.name + "lv")) {
                        case 0:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Thêm poision beast :)";
                            break;
                        case 4:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Max - Cannot upgrade anymore";
                            break;
                        default:
                            ammoAdd = 5; ammoSpecialAdd = 2; des = "Add 5 Ammo + 2 Poision Beast";
                            break;
                    }
                } else {
                    des = "Destroyer is coming";
                }
                break;
            case "icegun":
                if (PlayerPrefs.GetInt(gameObject.name + "unlock") == 1) {
                    switch (PlayerPrefs.GetInt(gameObject.name + "lv")) {
                        case 0:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Thêm Ice Grenade :)";
                            break;
                        case 4:
                            ammoAdd = 0; ammoSpecialAdd = 0; des = "Max - Cannot upgrade anymore";
                            break;
                        default:
                            ammoAdd = 5; ammoSpecialAdd = 2; des = "Add 5 Ammo + 2 Ice Grenade";
                            break;
                    }
                } else {
                    des = "Freezers everything in your way";
                }
                break;
        }
    }
}
