/*
 * Drives the player character: it runs right at a fixed speed, moves between three lanes on
 * vertical swipes, fires pooled projectiles and throwables for the selected gun, and handles
 * damage, pickups and timed lucky-box effects. SwipeTouch turns left-half touches into the up and
 * down flags that Move then plays out, and right-half taps into ShootForDevice, which calls Fire,
 * Splash or the gun changer by the name of the button collider hit. Ammo, throwable counts and gun
 * levels come from PlayerPrefs, and the selected gun comes from ChangeGunController.cgc, which
 * Update and FixedUpdate read each frame to pick skins, muzzle offsets and the fallback to gun 1.
 * specialItem is state shared by firing, damage, rendering and the item timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Awake stores the instance in the static pc, so with more than one instance in a scene pc points
/// at whichever woke last.
/// </summary>
public class PlayerController : MonoBehaviour {
    public Animator effectLuckyBox;
    public GameObject AllGunPos;
    public AudioSource au;
    /// <summary>
    /// sa is the normal skeleton, whose track 0 holds the run or death animation and track 1 the
    /// shot and slash overlays; fireSA is shown in its place while specialItem is 4.
    /// </summary>
    public SkeletonAnimation sa, fireSA;

    /// <summary>
    /// Start sets currentMap to 1 and NextMap to false; nothing else in this class changes either.
    /// </summary>
    public int currentMap;
    public bool NextMap;
    /// <summary>
    /// Active lucky-box effect, 0 for none or 1 to 4 as rolled in OnTriggerEnter2D. Item 2 stops
    /// ammo and throwable counts from dropping, items 3 and 4 make TakeDamage do nothing, and item
    /// 4 also swaps to fireSA and turns both buttons into fireball shots.
    /// </summary>
    public int specialItem;
    /// <summary>
    /// Seconds left on specialItem; FixedUpdate counts it down and resets specialItem to 0 when it
    /// reaches 0.
    /// </summary>
    float timeSpecialItem;

    public float speed;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    /// <summary>
    /// Lane anchors: p1 is reached by going up from lane 2 and becomes lane 3, p2 is lane 2, and p3
    /// is reached by going down from lane 2 and becomes lane 1.
    /// </summary>
    public Transform p1, p2, p3;
    /// <summary>
    /// Current lane from 1 to 3; a swipe up is refused on lane 3 and a swipe down on lane 1.
    /// </summary>
    public int indexPos;
    public static PlayerController pc;

    private GameObject bullet;
    /// <summary>
    /// gunPos[0] is where single shots and fireballs spawn, gunPos[1] where grenades and poison
    /// beasts spawn, and the upgraded shotgun spawns one shell at every entry.
    /// </summary>
    public List<Transform> gunPos;
    /// <summary>
    /// Fire does nothing while this is above 0; FixedUpdate lowers it only during the playnormal
    /// and boss states.
    /// </summary>
    public float timeDelayGun; // khoang thoi gian ban ra 1 vien dan vidu

    public int numberBulletShotGun;
    public int numberBulletAssaultGun;
    public int numberBulletPosionGun;
    public int numberBulletIceGun;

    Vector3 pos;
    RaycastHit2D hit;

    /// <summary>
    /// How many poison beasts one throw spawns; Awake sets it to 3.
    /// </summary>
    int numberPoisionBeastOneTime ;
    public int numberGrenade; // noi thuc
    /// <summary>
    /// Used as a charge count: each poison throw spends one unless specialItem is 2.
    /// </summary>
    public int timePoisionBeast; //  phong ac thu
    public int numberIceGrenade; //  bom dong bang

    /// <summary>
    /// While this is active, Fire and Splash both do nothing; resetSplash hides it again.
    /// </summary>
    public GameObject splash; // chem cua nguoi choi

    public float health; // mau cua nguoi chơi theo số trái tim số ly vidu
    /// <summary>
    /// Set per character in Start; Update clamps health down to it every frame.
    /// </summary>
    public float totalHealth;

    MeshRenderer meshRenderer;
    /// <summary>
    /// Per-renderer overrides used for the hit flash, so the shared material of the skeleton is
    /// left unchanged.
    /// </summary>
    MaterialPropertyBlock block;

    /// <summary>
    /// Layers the button raycast in ShootForDevice can hit.
    /// </summary>
    public LayerMask layerMask;

    /// <summary>
    /// A lane change is in progress while either flag is set; no new swipe is accepted and the
    /// death check in Update waits until it lands.
    /// </summary>
    bool down;
    bool up;

    /// <summary>
    /// Finger ids that own the left half (finId1) and the right half (finId2) of the screen; -1
    /// marks a free slot.
    /// </summary>
    int finId1 = -1;
    int finId2 = -1;
    
    // initialize
    // Function use for get number of guns after buy
    public void SetNumberBullet (){
        // player4 gets 50% more of every stored count, rounded by Mathf.RoundToInt: 10 stored
        // gives 10 + 5 = 15, and 4 gives 4 + 2 = 6. Every other name loads the stored values as
        // they are. The fields are overwritten, not added to, so each call refills them to the
        // stored amounts.
        switch (PlayerPrefs.GetString("playername"))
        { 
            case "player4":
                 numberBulletShotGun = PlayerPrefs.GetInt ("numberbulletshotgun") + Mathf.RoundToInt(PlayerPrefs.GetInt("numberbulletshotgun") / 100f * 50);
                 numberBulletAssaultGun = PlayerPrefs.GetInt ("numberbulletassaultgun") + Mathf.RoundToInt(PlayerPrefs.GetInt("numberbulletassaultgun") / 100f * 50);
                 numberBulletPosionGun = PlayerPrefs.GetInt ("numberbulletpoisongun") + Mathf.RoundToInt(PlayerPrefs.GetInt("numberbulletpoisongun") / 100f * 50);
                 numberBulletIceGun = PlayerPrefs.GetInt ("numberbulleticegun") + Mathf.RoundToInt(PlayerPrefs.GetInt("numberbulleticegun") / 100f * 50);

                 numberGrenade = PlayerPrefs.GetInt ("numbergrenade") + Mathf.RoundToInt(PlayerPrefs.GetInt("numbergrenade") / 100f * 50);
                 timePoisionBeast = PlayerPrefs.GetInt ("timepoisionbeast") + Mathf.RoundToInt(PlayerPrefs.GetInt("timepoisionbeast") / 100f * 50);
                 numberIceGrenade = PlayerPrefs.GetInt ("numbericegrenade") + Mathf.RoundToInt(PlayerPrefs.GetInt("numbericegrenade") / 100f * 50);
                
                break;
               default:
                 numberBulletShotGun = PlayerPrefs.GetInt ("numberbulletshotgun") ;
                 numberBulletAssaultGun = PlayerPrefs.GetInt ("numberbulletassaultgun") ;
                 numberBulletPosionGun = PlayerPrefs.GetInt ("numberbulletpoisongun") ;
                 numberBulletIceGun = PlayerPrefs.GetInt ("numberbulleticegun") ;

                 numberGrenade = PlayerPrefs.GetInt ("numbergrenade");
                 timePoisionBeast = PlayerPrefs.GetInt ("timepoisionbeast");
                 numberIceGrenade = PlayerPrefs.GetInt ("numbericegrenade");
                break;

        }
                
    }


    // chua khoi tao khi script duoc load
    private void Awake()
    {
        numberPoisionBeastOneTime = 3;
        SetNumberBullet ();
        timeDelayGun = 0;
        // Set in Awake rather than Start, so the Start methods of other scene scripts can already
        // use pc.
        pc = this;
        specialItem = 0;
    }

    /// <summary>
    /// Brings the player back after death: refills the counts, sets health to half of totalHealth
    /// (7 gives 3.5, so health can be fractional), clears the cooldown, restarts the looping run
    /// animation and reactivates the object.
    /// </summary>
    public void Reborn() {
        SetNumberBullet ();
        health = totalHealth / 2;
        timeDelayGun = 0;
        sa.loop = true;
        sa.AnimationName = "chay";
        gameObject.SetActive(true);

        // Start and the death branch in Update mute au; it is unmuted here only when the sound
        // setting is 1.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            au.mute = false;
        }
    }

    // khoi tao sau khi script duoc load
    private void Start()
    {
        // The flash writes to the MeshRenderer on the object of sa, so fireSA is never flashed.
        meshRenderer = sa.GetComponent<MeshRenderer>();
        // au stays muted until Reborn or a lane landing turns it back on with the sound setting at
        // 1.
        au.mute = true;
        block = new MaterialPropertyBlock();
        meshRenderer.SetPropertyBlock(block);
        currentMap = 1;
        NextMap = false;
        Input.multiTouchEnabled = true;
        indexPos = 2; // vi tri theo vi tri hien tai player 1,2,3 vidu

        	// A name without a case keeps the health and totalHealth values set in the inspector.
        	switch (PlayerPrefs.GetString("playername"))
        	{

                case "player1":
                    health = totalHealth = 5;
                    break;
                case "player2":
                    health = totalHealth = 4;
                    break;
                case "player3":
                    health = totalHealth = 4;
                    break;
                case "player4":
                    health = totalHealth = 7;
                    break;


        }
    }

    // player bị dame, hoặc mọi kiếu nào dùng function này
    public void TakeDamage(float damage) {
        // specialItem 3 or 4 makes the player immune: no health loss, no flash and no hit sound.
        if (specialItem != 3 && specialItem != 4)
        {
            switch (PlayerPrefs.GetString("playername"))
            {

                case "player2":
                    // player2 takes 20% less damage: a hit of 1 removes 0.8 health.
                    health -= damage - damage * 20f / 100;
                    break;
                default:
                    health -= damage;
                    break;

            }
            StartCoroutine(FlashRoutine());
            SoundController.PlaySound(soundGame.hit);
        }
    }

    
    /// <summary>
    /// Flashes the skeleton for 10 rounds of 3 frames, 30 frames in all, by switching the
    /// _FillAlpha shader property between 1 and 0 under a white _FillColor. Each hit starts its own
    /// coroutine, so hits close together run their flashes side by side.
    /// </summary>
    private IEnumerator FlashRoutine() {
        int fillAlpha = Shader.PropertyToID("_FillAlpha");
		int fillColor = Shader.PropertyToID("_FillColor");

        for (int i = 0; i < 10; i++)
        {
            block.SetFloat(fillAlpha, 1f);
            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);
            yield return null;

            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);
            yield return null;

            block.SetFloat(fillAlpha, 0f);
            meshRenderer.SetPropertyBlock(block);
            yield return null;
        }
    }


    // reset splash
    private IEnumerator resetSplash ()
    {
        // Waits for the current entry on track 0 of sa, not the slash entry that SetAnim put on
        // track 1, before hiding splash.
        yield return new WaitForSpineAnimationComplete(sa.state.GetCurrent(0));
        splash.SetActive (false);
    }


    // delay
     private IEnumerator delayofShotGunLv1() {
        // Second shell of the level 0 shotgun, fired 0.1 s after the first; it reads gunPos[0]
        // only now, so it leaves from wherever the muzzle is at that moment.
        yield return new WaitForSeconds (0.1f);
        bullet = ObjectPoolerManager.Instance.shotgunbulletPooler.GetPooledObject();
        bullet.transform.position = gunPos [0].position;
        bullet.transform.rotation = gunPos [0].rotation;
        bullet.SetActive(true);
    }

    // dùng bình gas
    public void Splash()
    {
        // The second button: for guns 3 to 5 whose level is above 0 it throws that gun's item from
        // gunPos[1]; guns 1 and 2, any locked gun and any other gun value slash instead.
        if (!splash.activeSelf) {
            switch (ChangeGunController.cgc.currentGun)
            {
                case 3:
                    if (PlayerPrefs.GetInt ("assaultgunlv") > 0) {
                        // With the gun unlocked but no grenades left nothing happens at all; the
                        // slash is only the fallback for a locked gun.
                        if (numberGrenade > 0)
                        {
                            if (specialItem != 2)
                            {
                                numberGrenade--;
                            }

                            GameObject grenade = ObjectPoolerManager.Instance.grenadePooler.GetPooledObject();
                            grenade.transform.position = gunPos[1].position;
                            grenade.transform.rotation = gunPos[1].rotation;
                            grenade.SetActive(true);

                            SetAnim("ban sung");
                            SoundController.PlaySound(soundGame.grenade);
                        }
                        
                    } else {
                        splash.SetActive (true);
                        SetAnim("chem");
                        StartCoroutine(resetSplash ());

                        SoundController.PlaySound(soundGame.knife);
                    }
                    break;
                case 4:
                    if (PlayerPrefs.GetInt ("poisongunlv") > 0) {
                        if (timePoisionBeast > 0)
                        {
                            // Spawns numberPoisionBeastOneTime beasts at one point and hands each
                            // its index i and the throw point through SetIndex; one throw costs
                            // one charge however many spawn.
                            for (int i = 0; i < numberPoisionBeastOneTime; i++)
                            {
                                GameObject poisonbeast = ObjectPoolerManager.Instance.poisionbeastPooler.GetPooledObject();
                                poisonbeast.transform.position = gunPos[1].position;
                                poisonbeast.transform.rotation = gunPos[1].rotation;
                                poisonbeast.SetActive(true);
                                poisonbeast.GetComponent<Poisionbeast>().SetIndex(i, gunPos[1]);
                            }
                            
                            if (specialItem != 2)
                            {
                                timePoisionBeast--;
                            }

                            SetAnim("ban sung");
                            SoundController.PlaySound(soundGame.acid);
                        }
                    } else {
                        splash.SetActive (true);
                        SetAnim("chem");
                        StartCoroutine(resetSplash ());

                        SoundController.PlaySound(soundGame.knife);
                    }
                    break;
                case 5:
                    if (PlayerPrefs.GetInt ("icegunlv") > 0) {
                        if (numberIceGrenade > 0)
                        { 
                            GameObject icegrenade = ObjectPoolerManager.Instance.icegrenadePooler.GetPooledObject();
                            icegrenade.transform.position = gunPos[1].position;
                            icegrenade.transform.rotation = gunPos[1].rotation;
                            icegrenade.SetActive(true);
                            
                            if (specialItem != 2)
                            {
                                numberIceGrenade--;
                            }

                            SetAnim("ban sung");
                            SoundController.PlaySound(soundGame.freeze);
                        }
                    } else {
                        splash.SetActive (true);
                        SetAnim("chem");
                        StartCoroutine(resetSplash ());

                        SoundController.PlaySound(soundGame.knife);
                    }
                    break;
                default:
                    // Gun 1, gun 2 and any other gun value always slash.
                    splash.SetActive (true);
                    SetAnim("chem");
                    StartCoroutine(resetSplash ());

                    SoundController.PlaySound(soundGame.knife);
                    break;
            }
        }
    }

    // ban sung
    public void Fire()
    {
        // Every gun but the pistol needs ammo, and each counted shot costs one round unless
        // specialItem is 2.
        if (!splash.activeSelf && timeDelayGun <= 0)
        {
            switch (ChangeGunController.cgc.currentGun)
            {
                case 1:
                    bullet = ObjectPoolerManager.Instance.pistolbulletPooler.GetPooledObject();
                    bullet.transform.position = gunPos [0].position;
                    bullet.transform.rotation = gunPos [0].rotation;
                    bullet.SetActive(true);

                    // Pistol level 0 waits 2 s and level 1 waits 1 s; higher levels set no delay,
                    // so the pistol can fire on every call.
                    if (PlayerPrefs.GetInt ("pistollv") == 0) {
                        timeDelayGun = 2f;
                    }
                    if (PlayerPrefs.GetInt ("pistollv") == 1) {
                        timeDelayGun = 1f;
                    }


                    SetAnim("ban sung");
                    SoundController.PlaySound(soundGame.pistol);
                    break;
                case 2:
                    if (numberBulletShotGun > 0)
                    {
                        // Level 0 fires two shells from gunPos[0], the second 0.1 s later through
                        // delayofShotGunLv1, for a single round.
                        if (PlayerPrefs.GetInt ("shotgunlv") == 0) {
                            bullet = ObjectPoolerManager.Instance.shotgunbulletPooler.GetPooledObject();
                            bullet.transform.position = gunPos [0].position;
                            bullet.transform.rotation = gunPos [0].rotation;
                            bullet.SetActive(true);

                            StartCoroutine(delayofShotGunLv1());
                            if (specialItem != 2)
                            {
                                numberBulletShotGun--;
                            }
                            timeDelayGun = 2f;
                        } else {
                            // Upgraded shotgun: one shell from each gunPos entry, all for a single
                            // round.
                            for (int i = 0; i < gunPos.Count; i++)
                            {
                                bullet = ObjectPoolerManager.Instance.shotgunbulletPooler.GetPooledObject();
                                bullet.transform.position = gunPos [i].position;
                                bullet.transform.rotation = gunPos [i].rotation;
                                bullet.SetActive(true);
                            }

                            timeDelayGun = 2f;
                            if (specialItem != 2)
                            {
                                numberBulletShotGun--;
                            }
                        }
                        
                        SetAnim("ban sung");
                        SoundController.PlaySound(soundGame.shotgun);
                    }
                    break;
                case 3:
                    // The assault gun sets no cooldown, so its rate is bounded only by how often
                    // Fire is called.
                    if (numberBulletAssaultGun > 0)
                    {
                        bullet = ObjectPoolerManager.Instance.assaultbulletPooler.GetPooledObject();
                        bullet.transform.position = gunPos [0].position;
                        bullet.transform.rotation = gunPos [0].rotation;
                        bullet.SetActive(true);

                        if (specialItem != 2)
                        {
                            numberBulletAssaultGun--;
                        }

                       
                        SetAnim("ban sung");
                        SoundController.PlaySound(soundGame.assault);
                    }
                    break;
                case 4:
                    if (numberBulletPosionGun > 0)
                    {
                        bullet = ObjectPoolerManager.Instance.poisionbulletPooler.GetPooledObject();
                        bullet.transform.position = gunPos [0].position;
                        bullet.transform.rotation = gunPos [0].rotation;
                        bullet.SetActive(true);

                        timeDelayGun = 2f;
                        if (specialItem != 2)
                        {
                            numberBulletPosionGun--;
                        }

                        SetAnim("ban sung");
                        SoundController.PlaySound(soundGame.acid);
                    }
                    break;
                case 5:
                    if (numberBulletIceGun > 0)
                    {
                        bullet = ObjectPoolerManager.Instance.icebulletPooler.GetPooledObject();
                        bullet.transform.position = gunPos [0].position;
                        bullet.transform.rotation = gunPos [0].rotation;
                        bullet.SetActive(true);
                        
                        timeDelayGun = 2f;
                        if (specialItem != 2)
                        {
                            numberBulletIceGun--;
                        }

                        SetAnim("ban sung");
                        SoundController.PlaySound(soundGame.freeze);
                    }
                    break;
            }   
        }
    }

    // player di het mau hay bị mẻ
    IEnumerator Dead()
    {
        // Waits for the death animation on track 0 to end, then hides the player; deactivating
        // also stops Update and every coroutine running on this object.
        yield return new WaitForSpineAnimationComplete(sa.state.GetCurrent(0));
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Converts the touch to world space and raycasts with a zero direction, which only finds
    /// colliders overlapping that point, then acts by the hit collider's name.
    /// </summary>
    public void ShootForDevice(Vector2 touchPosition) {
        pos = Camera.main.ScreenToWorldPoint (touchPosition);
        hit = Physics2D.Raycast (pos, Vector2.zero, 100, layerMask);
        if (hit.collider != null && hit.collider.name == "Fire") {
            // While specialItem is 4 the Fire button shoots a fireball instead; it checks
            // timeDelayGun but never sets it, so fireballs are limited only by taps.
            if (specialItem != 4)
            {
                Fire();
            } else if (timeDelayGun <= 0) 
            {
                bullet = ObjectPoolerManager.Instance.fireBallPooler.GetPooledObject();
                bullet.transform.position = gunPos [0].position;
                bullet.transform.rotation = gunPos [0].rotation;
                bullet.SetActive(true);

                SetAnim("ban sung");
                SoundController.PlaySound(soundGame.pistol);
            }
        }
		// The names are checked one by one, but one collider has one name, so a tap triggers at
		// most one action.
		if (hit.collider != null && hit.collider.name == "ChangeGun") {
			ChangeGunController.cgc.ChangeGun ();
		}
		if (hit.collider != null && hit.collider.name == "Splash") {
            if (specialItem != 4)
            {
                Splash ();
            } else if (timeDelayGun <= 0) 
            {
                bullet = ObjectPoolerManager.Instance.fireBallPooler.GetPooledObject();
                bullet.transform.position = gunPos [0].position;
                bullet.transform.rotation = gunPos [0].rotation;
                bullet.SetActive(true);

                SetAnim("ban sung");
                SoundController.PlaySound(soundGame.pistol);
            }
		}
    }

    // Anim Spine --------- Animation da duoc dat bi Event -> neu muon thi thay doi ho tao
    private void SetAnim (string _name){
        // Plays _name once on track 1, above the running animation on track 0, with no mix so it
        // shows at once.
        var _track = sa.AnimationState.SetAnimation(1, _name, false);

        _track.AttachmentThreshold = 0.5f;
        _track.MixDuration = 0;

        // Queues an empty animation that fades track 1 out over 0.5 s so track 0 shows again; a
        // new SetAnimation call drops this queued entry.
        var empty = sa.AnimationState.AddEmptyAnimation(1, 0.5f, .1f);
        empty.AttachmentThreshold = 1f;
    }


    // luon update
    private void Update()
    {
        // The Animator state played is the item number as text, so items 1 to 3 show the lucky-box
        // effect, while item 4 uses the fireSA swap below.
        if (specialItem == 0 || specialItem == 4)
        {
            effectLuckyBox.gameObject.SetActive(false);
        }
        else
        {
            effectLuckyBox.Play(specialItem.ToString());
            effectLuckyBox.gameObject.SetActive(true);
        }

        // doi quan sang hinh ngom
        if (specialItem == 4)
        {
            fireSA.gameObject.SetActive(true);
            sa.gameObject.SetActive(false);
        }
        else
        {
            fireSA.gameObject.SetActive(false);
            sa.gameObject.SetActive(true);
        }
        // fireSA plays one animation during the addbonus state, which a lucky box pickup sets, and
        // the other at all other times.
        if (GameController.gs == GameController.GameState.addbonus)
        {
            fireSA.AnimationName = "nguoi lua";
        }
        else
        {
            fireSA.AnimationName = "nguoi lua2";
        }

        // new player die
        if (health <=0 && !up && !down)
        {
            // This branch runs every frame while health is at or below 0 and starts another Dead
            // coroutine each time; the first to finish deactivates the object, which ends the
            // rest. Only a running character switches to the death animation, which plays once
            // since loop is off.
            au.mute = true;
            sa.loop = false;
            if(sa.AnimationName == "chay")
            {
                sa.AnimationName = "chet";
            }
            StartCoroutine (Dead());
        }

        
        // Clamps overshoot from health pickups: 5 of 5 plus a pickup gives 6, set back to 5 here.
        if(health >= totalHealth) {
            health = totalHealth;
        }

        // Picks the skin and the AllGunPos offset for the selected gun; a level above 0 picks the
        // upgraded skin, while pistol and poison keep one offset for both levels.
        switch (ChangeGunController.cgc.currentGun)
        {
            case 1:
                AllGunPos.transform.localPosition = new Vector2(1.3f, 1.75f);
                if (PlayerPrefs.GetInt ("pistollv") > 0) {
                    sa.skeleton.SetSkin("pistol1");
                } else {
                    sa.skeleton.SetSkin("Pistol");
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt ("shotgunlv") > 0) {
                    sa.skeleton.SetSkin("shotgun");
                    AllGunPos.transform.localPosition = new Vector2(2.5f, 1.8f);
                } else {
                    sa.skeleton.SetSkin("shotgun1");
                    AllGunPos.transform.localPosition = new Vector2(2.2f, 1.9f);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt ("assaultgunlv") > 0) {
                    sa.skeleton.SetSkin("assault rifle");
                    AllGunPos.transform.localPosition = new Vector2(2.3f, 1.75f);
                } else {
                    sa.skeleton.SetSkin("assault rifle1");
                    AllGunPos.transform.localPosition = new Vector2(2.4f, 1.75f);
                }
                break;
            case 4:
                AllGunPos.transform.localPosition = new Vector2(2.3f, 1.75f);
                if (PlayerPrefs.GetInt ("poisongunlv") > 0) {
                    sa.skeleton.SetSkin("Poison");
                } else {
                    sa.skeleton.SetSkin("Poison1");
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt ("icegunlv") > 0) {
                    sa.skeleton.SetSkin("Ice");
                    AllGunPos.transform.localPosition = new Vector2(1.95f, 1.8f);
                } else {
                    sa.skeleton.SetSkin("Ice1");
                    AllGunPos.transform.localPosition = new Vector2(2.1f, 1.8f);
                }
                break;
            default:
                break;
            
        }
    }

    // update corridinator with camera or object other
    private void FixedUpdate()
    {
        // Item expiry, forward running, cooldown and the out-of-ammo switch all pause outside the
        // playnormal and boss states.
        if (GameController.gs == GameController.GameState.playnormal || GameController.gs == GameController.GameState.boss)
        {
            // User Key
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Each Space press adds one to the kill count.
                GameController.gc.countkillenemy ++;
            }
            // het thoi gian su dung hieu ung
            if (specialItem != 0)
            {
                // Inside FixedUpdate Time.deltaTime is the fixed step, so a 5 s item ends after
                // 250 steps of 0.02 s.
                timeSpecialItem -= Time.deltaTime;
                if (timeSpecialItem <= 0)
                {
                    specialItem = 0;
                }
            }

            

            // di chuyen
            if (health > 0) 
            {
                // Runs right at speed units per second while alive, in any lane and during lane
                // changes.
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }

            // giam dan thoi gian ban
            if (timeDelayGun > 0) {
                timeDelayGun -= Time.deltaTime;
            }
            
           
                // While the selected gun has no ammo, ChangeGunController.cgc.indexGun is set to 1
                // on every step; gun 1 has no ammo count.
                if (ChangeGunController.cgc.currentGun == 2) {
                    if (numberBulletShotGun <=0){
                        ChangeGunController.cgc.indexGun = 1;
                    }
                } else if (ChangeGunController.cgc.currentGun == 3) {
                    if (numberBulletAssaultGun <=0){
                        ChangeGunController.cgc.indexGun = 1;
                    }
                } else if (ChangeGunController.cgc.currentGun == 4) {
                    if (numberBulletPosionGun <=0){
                        ChangeGunController.cgc.indexGun = 1;
                    }
                } else if (ChangeGunController.cgc.currentGun == 5) {
                    if (numberBulletIceGun <=0){
                        ChangeGunController.cgc.indexGun = 1;
                    }
                }
            
        }
    }

    /// <summary>
    /// Mouse form of the left-half swipe: press and release are only recorded while the pointer is
    /// on the left half, so a drag that ends on the right half is dropped. It must run every frame,
    /// since GetMouseButtonDown and GetMouseButtonUp are true only on their own frame.
    /// </summary>
    public void Swipe ()
    {
        // new moblie swipe
        if ( Input.mousePosition.x <= Screen.width / 2 ) {
            if ( Input.GetMouseButtonDown(0) ) {
                firstPressPos = new Vector2 ( Input.mousePosition.x, Input.mousePosition.y );
            }
            if ( Input.GetMouseButtonUp(0) ) {
                secondPressPos = new Vector2 ( Input.mousePosition.x, Input.mousePosition.y );
                currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                // After normalizing, an x between -0.5 and 0.5 means within 30 degrees of
                // vertical: a drag of (30, 100) becomes (0.29, 0.96) and goes up, while (100, 50)
                // becomes (0.89, 0.45) and is ignored. A drag of zero length normalizes to zero
                // and matches neither test.
                currentSwipe.Normalize();

                if ( currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f &&
                !up && !down && indexPos != 3) {
                    // au stays muted during the lane change and comes back through
                    // delayturnonsound after landing.
                    up = true;
                    au.mute = true;
                }
                if ( currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f &&
                !up && !down && indexPos != 1) {
                    down = true;
                    au.mute = true;
                }
            }
            	
        }
    }

    /// <summary>
    /// Unmutes au 0.2 s after a landing; only started when the sound setting is 1.
    /// </summary>
    private IEnumerator delayturnonsound() {
        yield return new WaitForSeconds(0.2f);
        au.mute = false;
    }

    /// <summary>
    /// Moves toward the target lane's height at 20 units per second and must be called every frame
    /// until the flag clears. The exact equality checks work because MoveTowards returns the target
    /// itself once it is within one step. x stays as it is, so forward running goes on during the
    /// move.
    /// </summary>
    public void Move()
    {
        if (up) {

            if (indexPos == 2) {

                transform.position = Vector2.MoveTowards ( 
                    transform.position, new Vector2 (transform.position.x, p1.position.y), Time.deltaTime * 20f);

                if (transform.position.y == p1.position.y) {
                    indexPos = 3;
                    up = false;
                    SoundController.PlaySound(soundGame.landing);
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(delayturnonsound());
                    }
                }
            } else if (indexPos == 1) {

                transform.position = Vector2.MoveTowards ( 
                    transform.position, new Vector2 (transform.position.x, p2.position.y), Time.deltaTime * 20f);

                if (transform.position.y == p2.position.y) {
                    indexPos = 2;
                    up = false;
                    SoundController.PlaySound(soundGame.landing);
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(delayturnonsound());
                    }
                }
            }

        }
        if (down) {
            // Down from lane 3 lands on p2 and from lane 2 on p3; lane 1 never gets here since a
            // swipe down is refused there.
            if (indexPos == 3) {

                transform.position = Vector2.MoveTowards ( 
                    transform.position, new Vector2 (transform.position.x, p2.position.y), Time.deltaTime * 20f);

                if (transform.position.y == p2.position.y) {
                    down = false;
                    indexPos = 2;
                    SoundController.PlaySound(soundGame.landing);
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(delayturnonsound());
                    }
                }
            } else if (indexPos == 2) {

                transform.position = Vector2.MoveTowards ( 
                    transform.position, new Vector2 (transform.position.x, p3.position.y), Time.deltaTime * 20f);

                if (transform.position.y == p3.position.y) {
                    down = false;
                    indexPos = 1;
                    SoundController.PlaySound(soundGame.landing);
                    if (PlayerPrefs.GetInt("sound") == 1)
                    {
                        StartCoroutine(delayturnonsound());
                    }
                }
            }
        }

    }

    /// <summary>
    /// Tracks one finger per screen half by fingerId. The left finger swipes between lanes, and the
    /// right finger presses buttons once when it touches down. A slot is freed again when its
    /// finger lifts or the system cancels it. A second finger on a busy half is ignored.
    /// </summary>
    public void SwipeTouch()
    {
        if(Input.touchCount > 0 ) {
            foreach (Touch touch in Input.touches) {
                // The left slot only records where its finger started; the right slot acts at
                // once, so a finger held on the right half fires a single time.
                if ( touch.phase == TouchPhase.Began && touch.position.x <= Screen.width / 2 && finId1 == -1) {
                    finId1 = touch.fingerId;
                    firstPressPos = new Vector2 ( touch.position.x, touch.position.y );
                }

                if (touch.phase == TouchPhase.Began && touch.position.x > Screen.width / 2 && finId2 == -1) 
                {
                    finId2 = touch.fingerId;
                    ShootForDevice(touch.position);
                }

                // The swipe runs from touch-down to lift-off of the left finger and uses the same
                // 30 degree vertical test and lane limits as Swipe.
                if ( touch.phase == TouchPhase.Ended) {
                    if (touch.fingerId == finId1) 
                    {
                        finId1 = -1;
                        secondPressPos = new Vector2 ( touch.position.x, touch.position.y );
                        currentSwipe = new Vector2 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                        currentSwipe.Normalize();
                        if ( currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f &&
                        !up && !down && indexPos != 3) {
                            up = true;
                            au.mute = true;
                        }
                        if ( currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f &&
                        !up && !down && indexPos != 1) {
                            down = true;
                            au.mute = true;
                        }
                    } else if (touch.fingerId == finId2) {
                        finId2 = -1;
                    }
                }

                // A canceled left finger gives up its slot without producing a swipe.
                if (touch.phase == TouchPhase.Canceled) {
                    if (touch.fingerId == finId1) {
                        finId1 = -1;
                    } else if (touch.fingerId == finId2) {
                        finId2 = -1;
                    }
                }

               

            }
        } 
    }

    // Collider mac vao vat khac
    void OnTriggerEnter2D(Collider2D hit)
	{
		// Reacts by the object name of the other collider; pooled gold and bombs are matched with
		// the (Clone) suffix Unity adds to instantiated copies.
		if (hit.name == "splashenemy") {
			hit.gameObject.SetActive (false);
            TakeDamage(1f);
		}
		else if (hit.name == "health") {
			// Adds one heart with no cap here; Update clamps it to totalHealth on the next frame.
			health ++;
			hit.gameObject.SetActive (false);
		}
		else if (hit.name == "goldPrefab(Clone)") {
			GameController.gc.AddGold(1);
			hit.gameObject.SetActive (false);
		}  else if (hit.name == "ammo") {
			// Ammo boxes reload the stored counts rather than adding to the current ones.
			SetNumberBullet ();
			hit.gameObject.SetActive (false);
		} 
        else if (hit.name == "luckybox")
        {
            // A box picked up while an item is active gives no new item, but the tier report, the
            // hiding and the addbonus state below still happen.
            if (specialItem == 0)
            {
                // Random.Range with ints excludes 10, so roll is 0–9. Chances: 1 is 30% for 5 s,
                // 2 is 20% for 5 s, 3 is 30% for 8 s, and 4 is 20% for 8 s.
                var roll = Random.Range(0, 10);
                if (roll >= 0 && roll <= 2)
                {
                    specialItem = 1;
                    timeSpecialItem = 5;
                }
                if (roll >= 3 && roll <= 4)
                {
                    specialItem = 2;
                    timeSpecialItem = 5;
                }
                if (roll >= 5 && roll <= 7)
                {
                    specialItem = 3;
                    timeSpecialItem = 8;
                }
                if (roll >= 8 && roll <= 9)
                {
                    specialItem = 4;
                    timeSpecialItem = 8;
                    // Item 4 clears the cooldown so the first fireball is ready at once.
                    timeDelayGun = 0;
                }

                GameObject boxEffect = ObjectPoolerManager.Instance.boxEffectPooler.GetPooledObject();
                boxEffect.transform.position = hit.transform.position;
                boxEffect.SetActive(true);
            }

            // Reports the box's height tier to GameController: y of at least 1.5 sends 2.26, y
            // from -0.5 up to 1.5 sends 0.6, and y below -0.5 sends -1.2; a box at y = 0 sends
            // 0.6.
            if (hit.transform.position.y >= 1.5f)
            {
                print("tang tren");
                GameController.gc.ActiveLuckyBoxName(2.26f);
            }
            else if (hit.transform.position.y < 1.5f && hit.transform.position.y >= -0.5f)
            {
                print("tang giua");
                GameController.gc.ActiveLuckyBoxName(0.6f);
            }
            else if (hit.transform.position.y < -0.5f)
            {
                print("tang duoi");
                GameController.gc.ActiveLuckyBoxName(-1.2f);
            }
            
            hit.gameObject.SetActive(false);
            // Leaving the playnormal state stops FixedUpdate's movement, cooldown and item timer
            // until the state changes again.
            GameController.gs = GameController.GameState.addbonus;
        }
        else if (hit.name == "boom(Clone)")
        {
            // Bombs hurt, vanish and leave a pooled explosion with sound; saws and spear traps
            // only hurt and stay active.
            TakeDamage(1);
            hit.gameObject.SetActive(false);
            GameObject exploJetpack = ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
            exploJetpack.transform.position = hit.transform.position;
            exploJetpack.SetActive(true);
            SoundController.PlaySound(soundGame.explo);
        }
        else if (hit.name == "saw")
        {
            TakeDamage(1);
        }
        else if (hit.name == "speartrap")
        {
            TakeDamage(1);
        }
	}
}
