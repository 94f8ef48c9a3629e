/*
 * Drives the weapon HUD. It reads owned gun ids from the '@'-separated "listgun" PlayerPrefs
 * string, cycles through them, and redraws sprites, ammo text and the fire-delay fill. Start sets
 * the static cgc and parses the list, and Update calls Display every frame. ChangeGun moves
 * indexGun, clears PlayerController.pc.timeDelayGun and redraws. Upgrade levels above 0 pick the
 * upgraded sprite and swap the knife special for grenades, the poison beast or ice grenades.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ChangeGunController : MonoBehaviour {
	public GameObject infinitebullet;
	public GameObject infinitespecial;
	public static ChangeGunController cgc;
	public int indexGun;
	public Image gunImage,splashImg,btnsplashImg;
	public List<Sprite> pistolSp;
	public List<Sprite> shotgunSp;
	public List<Sprite> assaultgunSp;
	public List<Sprite> poisiongunSp;
	public List<Sprite> icegunSp;
	public Sprite grenadeSp,poisionbeastSp,icegSp,splashSp;
	public Sprite knifeBtnSp,grenadeBtnSp,iceBtnSp,poisionBtnSp;
	private List<int> listGuns = new List<int>();
	public int currentGun;
	public Text numberBulletText,splashText;
	public Image fillFire;
	void Awake(){
	}
	// Use this for initialization
	void Start () {
		cgc = this;
		// For example, "1@3@5" gives listGuns [1, 3, 5]. A non-numeric entry makes int.Parse
		// throw.
		string[] gunIds = PlayerPrefs.GetString("listgun").Trim().Split('@');
		if(gunIds.Length > 0)
		{
			for(int i=0;i<gunIds.Length;i++)
			{
				listGuns.Add(int.Parse(gunIds[i]));
			}
		}

		// indexGun is 1-based, so it equals the position in listGuns plus one.
		indexGun =1;
		fillFire.fillAmount = 0;
		Display ();
	}

	// Update is called once per frame
	void Update () {
		Display ();
	}
	public void Display(){
		// currentGun is read here and only refreshed at the end, so a newly selected gun is drawn
		// on the next call. Ids outside 1–5 draw nothing.
		switch (currentGun) {
		case 1:
			infinitebullet.SetActive(true);
			infinitespecial.SetActive(true);
				splashImg.sprite = splashSp;
			// The divisor is the cooldown span for the level. With timeDelayGun 0.5, level 0 fills
			// 25% and level 1 fills 50%. Other levels keep the previous fill, and pistolSp needs a
			// sprite for each level.
			if(PlayerPrefs.GetInt("pistollv") == 0 )
					fillFire.fillAmount = PlayerController.pc.timeDelayGun/ 2f;
				if(PlayerPrefs.GetInt("pistollv") == 1 )
					fillFire.fillAmount = PlayerController.pc.timeDelayGun/ 1f;
				gunImage.sprite = pistolSp [PlayerPrefs.GetInt("pistollv")];
				btnsplashImg.sprite = knifeBtnSp;
			break;
		case 2:
				numberBulletText.text = PlayerController.pc.numberBulletShotGun.ToString();
				infinitebullet.SetActive(false);
			infinitespecial.SetActive(true);
				fillFire.fillAmount = PlayerController.pc.timeDelayGun/ 2f;
				splashImg.sprite = splashSp;
				if(PlayerPrefs.GetInt("shotgunlv")>0)
				gunImage.sprite = shotgunSp [1];
				else
					gunImage.sprite = shotgunSp [0];
				btnsplashImg.sprite = knifeBtnSp;
			break;
		case 3:
	
				// When upgraded, the special shows the grenade count and both infinite markers are
				// hidden.
				if(PlayerPrefs.GetInt("assaultgunlv")>0){
					splashText.text = ""+ PlayerController.pc.numberGrenade;
					gunImage.sprite = assaultgunSp [1];
					splashImg.sprite = grenadeSp;
					btnsplashImg.sprite = grenadeBtnSp;
					infinitebullet.SetActive(false);
					infinitespecial.SetActive(false);
				}
				else{
					gunImage.sprite = assaultgunSp [0];
					splashImg.sprite = splashSp;
					btnsplashImg.sprite = knifeBtnSp;
					infinitebullet.SetActive(false);
					infinitespecial.SetActive(true);
				
				}
				numberBulletText.text = PlayerController.pc.numberBulletAssaultGun.ToString();
				// The assault gun always shows an empty fill bar.
				fillFire.fillAmount = 0;
			break;
		case 4:
				if(PlayerPrefs.GetInt("poisongunlv")>0){
					splashText.text = ""+ PlayerController.pc.timePoisionBeast;
					gunImage.sprite = poisiongunSp [1];
					splashImg.sprite = poisionbeastSp;
					btnsplashImg.sprite = poisionBtnSp;
					infinitebullet.SetActive(false);
					infinitespecial.SetActive(false);
			}
			else{
					gunImage.sprite = poisiongunSp [0];
					splashImg.sprite = splashSp;
					btnsplashImg.sprite = knifeBtnSp;
					infinitebullet.SetActive(false);
				infinitespecial.SetActive(true);
				}
				numberBulletText.text = PlayerController.pc.numberBulletPosionGun.ToString();
				fillFire.fillAmount = PlayerController.pc.timeDelayGun/ 2f;
			break;
		case 5:
				if(PlayerPrefs.GetInt("icegunlv")>0){
					splashText.text = ""+ PlayerController.pc.numberIceGrenade;
					gunImage.sprite = icegunSp [1];
					splashImg.sprite = icegSp;
					btnsplashImg.sprite = iceBtnSp;	
					infinitebullet.SetActive(false);
					infinitespecial.SetActive(false);
			}
			else{
					gunImage.sprite = icegunSp [0];
					splashImg.sprite = splashSp;
					btnsplashImg.sprite = knifeBtnSp;
					infinitebullet.SetActive(false);
				infinitespecial.SetActive(true);
				}
				numberBulletText.text = PlayerController.pc.numberBulletIceGun.ToString();
				fillFire.fillAmount = PlayerController.pc.timeDelayGun/ 2f;
			break;

		}
			
		// Maps indexGun to an owned id. indexGun 2 with [1, 3, 5] gives 3. numberofgun must not
		// exceed listGuns.Count, or this index is out of range.
		currentGun = listGuns[indexGun - 1];
	}
	public void ChangeGun(){
			// Wraps at the owned count: with numberofgun 3, indexGun goes 1, 2, 3, 1. An index
			// above the count stays put.
			if(indexGun < PlayerPrefs.GetInt("numberofgun")){
				indexGun ++;
			}
			else if(indexGun == PlayerPrefs.GetInt("numberofgun")){
				indexGun = 1;
			}
			// Clearing the delay restarts the fill bar, which is computed from it, after a switch.
			PlayerController.pc.timeDelayGun = 0;
			Display ();
	}

}
