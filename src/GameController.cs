/*
 * Runs one play session. Awake spawns the chosen player, and the static GameState then moves from
 * begin through playnormal, boss, pause, gameover and win. Each Update ticks the combo timer and
 * turns time spent in playnormal into distance, score and per-map progress. It also calls
 * SpawnBoss and SpawnShieldOrJetPack, forwards input and movement to PlayerController.pc, and
 * shows the result panel once the player object goes inactive. Button handlers and the coroutines
 * resetState, Reborn and Win also write gs, and the attackboss flag decides whether a return lands
 * in boss or playnormal. Start publishes this instance through the static gc field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    /// <summary>
    /// In this class only playnormal advances distance and spawns enemies, playnormal and boss
    /// accept input, and addbonus is left by a 2 s resetState that Update starts.
    /// </summary>
    public enum GameState{
		begin,
        addbonus,
        playnormal,
        boss,
        pause,
        gameover,
        win
    }

    public GameObject huongdan;
    public List<GameObject> tut;
    public BossController boss1;
    public BossController boss2;
    public BossController boss3;
    public BossController boss4;
    public BossController boss5;
    public Sprite magnetsp,shieldsp,supersp,unlimitsp;
    public SpriteRenderer displayMission,luckkyBoxNameEffect,bossName;
    public List<Sprite> missSp,bossNameSp;
    public Image bouderhealthBoss,progressFill1,progressFill2,progressFill3,progressFill4,healthBossFill;
    public GameObject bouderProgress,warning,PausePannel,ResultPanel, newscore,WinPanel;
    public int countkillenemy;
    public List<GameObject> bgs;
    public List<BossController> listBos;
    public Transform p2;
    public int reborn;
    public Text scoreText,goldText,comboText,scoreTextResult,goldTextResult;
    /// <summary>
    /// distance keeps growing for the score tiers, distanceSpawnBoss drops to 0 when a boss fight
    /// starts, and each progress counter fills only its own map's bar.
    /// </summary>
    private float distance, distanceSpawnBoss, distanceDisplayProgress1,distanceDisplayProgress2,distanceDisplayProgress3,distanceDisplayProgress4;
    /// <summary>
    /// Counts down only in playnormal; each time it reaches 0 one distance unit is added, so there
    /// are five units per second.
    /// </summary>
    private float timeUpDistance = 0.2f;
    /// <summary>
    /// Delay between entering the boss state and the boss appearing; it is restored to 2 after each
    /// spawn.
    /// </summary>
    private float timedelaySpawnBoss = 2f;
    private float timeWaitSpawnShieldSoldier = 2f;
    public int score;
    public static GameController gc;
    public int combo;
    /// <summary>
    /// Seconds left before combo drops to 0; every AddScore sets it back to 3.
    /// </summary>
    private float timeCombo;
    private int gold;
    public Image fillHealth;

    /// <summary>
    /// Once true, SpawnBoss stops spawning and instead waits for listBos to empty.
    /// </summary>
    public bool spawnedboss;

    /// <summary>
    /// Set when a boss fight starts; resetState, Reborn and the pause Resume read it to return to
    /// boss rather than playnormal.
    /// </summary>
    public bool attackboss;

    public Sprite on, off;
    public Image soundImg, musicImg;
    public AudioSource au;
    public static GameState gs;
    private int nexttut;
    /// <summary>
    /// SpawnJetPack sets this to 1; while it is not 0, the map 1 boss condition fails and no
    /// further jet pack spawns.
    /// </summary>
    public int countJetPack;
    private bool isSpawnShield;
    /// <summary>
    /// Holds the resetState started for the current addbonus spell so only one runs; Update clears
    /// it once gs leaves addbonus.
    /// </summary>
    private Coroutine bonusReset;
    /// <summary>
    /// Places the banner at x 9 and the given y, and picks the sprite from specialItem values 1 to
    /// 4; any other value keeps the previous sprite. While gs is addbonus, Update slides it toward
    /// x 0.
    /// </summary>
    public void ActiveLuckyBoxName(float labelY){
        luckkyBoxNameEffect.transform.localPosition = new Vector2(9, labelY);
        if(PlayerController.pc.specialItem == 1){//magnet
            luckkyBoxNameEffect.sprite = magnetsp;
        }

        if(PlayerController.pc.specialItem == 2){//unlimit
            luckkyBoxNameEffect.sprite = unlimitsp;
        }

        if(PlayerController.pc.specialItem == 3){//shield
            luckkyBoxNameEffect.sprite = shieldsp;
        }

        if(PlayerController.pc.specialItem == 4){//ultimatedamge
            luckkyBoxNameEffect.sprite = supersp;
        }

        luckkyBoxNameEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets counters, enters begin, and loads the player prefab named by the "playername"
    /// preference from Resources at p2. The mission banner stays hidden until the tutorial is
    /// finished.
    /// </summary>
    void Awake(){
        reborn = 0;
        distance = 0; 
        distanceSpawnBoss = 0;
        distanceDisplayProgress1 = distanceDisplayProgress2 = distanceDisplayProgress3 = distanceDisplayProgress4 = 0;
        gs = GameState.begin;
        GameObject player = Instantiate(Resources.Load<GameObject>("Prefab/Player/" + PlayerPrefs.GetString("playername")));
        player.transform.position = p2.position;
        spawnedboss = false;

        bouderProgress.gameObject.SetActive(true);

        if(PlayerPrefs.GetInt("tut")==0){
            displayMission.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Advances one tutorial page; on the last page it records "tut" as 1, hides the tutorial,
    /// shows the mission, and leaves begin after 0.05 s. With three pages, calls from index 0 show
    /// page 1, then page 2, and the third call keeps index 2 and finishes. The loop then leaves
    /// only the current page visible.
    /// </summary>
    public void NextTut(){
        if(nexttut<tut.Count-1){
            nexttut++;
        }else{
            PlayerPrefs.SetInt("tut",1);
            huongdan.SetActive(false);
            displayMission.gameObject.SetActive(true);
            StartCoroutine(resetState(0.05f));
        }

        tut[nexttut].SetActive(true);
        for(int i = 0; i <tut.Count;i++){
            if(i != nexttut){
                tut[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// When the tutorial was already finished, begin ends after 0.1 s; otherwise it lasts until
    /// NextTut reaches its last page.
    /// </summary>
    void Start () {
        attackboss = false;
        gc = this;
        combo = 0;
        gold = 0;

        if(PlayerPrefs.GetInt("tut")== 1){
            huongdan.SetActive(false);
            StartCoroutine(resetState(0.1f));
        }

        // Only the sprite is set here; player audio is unmuted later by resetState when the
        // preference is 1.
        if(PlayerPrefs.GetInt("sound")== 0){
            soundImg.sprite = off;
        }else{
            soundImg.sprite = on;
        }

        // au is the music source, and its mute follows the "music" preference.
        if(PlayerPrefs.GetInt("music")== 0){
            musicImg.sprite = off;
            au.mute = true;
        }else{
            au.mute = false;
            musicImg.sprite = on;
        }

        AdsController.Instance.ShowBanner();
    }


    /// <summary>
    /// Adds to the gold shown for this run and at once to the saved total.
    /// </summary>
    public void AddGold(int _gold){
        gold += _gold;
        PlayerPrefs.SetInt("gold",PlayerPrefs.GetInt("gold") + _gold);
    }

    /// <summary>
    /// combo is raised before the check, so from 0 the first call already multiplies by 1. For
    /// example, three calls of 10 within 3 s add 10, 20 and 30.
    /// </summary>
    public void AddScore(int _scoreAdd){
        combo++;
        timeCombo = 3f;
        if(combo >=1){
            comboText.gameObject.SetActive(true);
            comboText.text = "COMBO: X" + combo;
            score += _scoreAdd * combo;
        }else{
            score += _scoreAdd;
        }
    }

    /// <summary>
    /// Returns to boss or playnormal depending on attackboss, unless the hero died while it waited;
    /// also used to end the lucky-box banner after addbonus.
    /// </summary>
    IEnumerator resetState(float time){
        yield return new WaitForSeconds(time);
        // Both branches set sa.timeScale back to 1 and unmute player audio only when the sound
        // preference is 1.
        if(gs != GameState.gameover && !attackboss){
            gs = GameState.playnormal;
            PlayerController.pc.sa.timeScale = 1f;
            if(PlayerPrefs.GetInt("sound")==1){
                PlayerController.pc.au.mute = false;
            }
        }else if(gs != GameState.gameover){
            gs = GameState.boss;
            PlayerController.pc.sa.timeScale = 1f;
            if(PlayerPrefs.GetInt("sound")==1){
                PlayerController.pc.au.mute = false;
            }
        }

        // The lucky-box banner is hidden whichever branch ran.
        if(luckkyBoxNameEffect.gameObject.activeSelf){
            luckkyBoxNameEffect.gameObject.SetActive(false);
        }
    }
	void Update () {
        // A combo lapses 3 s after the last AddScore, and its timer is restored to 3 for the next
        // one.
        if(combo >= 1){
            timeCombo-= Time.deltaTime;
            if(timeCombo <=0f){
                combo = 0;
                timeCombo = 3f;
                comboText.gameObject.SetActive(false);
            }
        }

        scoreText.text = score.ToString();
        goldText.text = gold.ToString();

        if(gs == GameState.playnormal){
            timeUpDistance -= Time.deltaTime;
        }

        // One distance tick adds 1 to both counters and to the current map's progress. Each bar
        // divides by the same value as that map's boss threshold in SpawnBoss, so it reads full
        // when the boss comes. For example, 500 ticks on map 2 give a fill of 0.5.
        if(PlayerController.pc.health > 0 && timeUpDistance<=0 && gs == GameState.playnormal){
            distanceSpawnBoss +=1;
            distance +=1;

            if(PlayerController.pc.currentMap ==1){
                distanceDisplayProgress1 += 1;
                progressFill1.fillAmount = distanceDisplayProgress1 / 500f;
            }else if(PlayerController.pc.currentMap ==2){
                distanceDisplayProgress2 += 1;
                progressFill2.fillAmount = distanceDisplayProgress2 / 1000f;
            }else if(PlayerController.pc.currentMap ==3){
                distanceDisplayProgress3 += 1;
                progressFill3.fillAmount = distanceDisplayProgress3 / 2000f;
            }else if(PlayerController.pc.currentMap ==4){
                distanceDisplayProgress4 += 1;
                progressFill4.fillAmount = distanceDisplayProgress4 / 2500f;
            }
            
            //Add score
            if(distance < 300){
                score += 1;
            }else if(distance >=300 && distance <600){
                score += 2;
            }else if(distance >=600 && distance < 1000){
                score += 4;
            }else if(distance >=1000 && distance < 1500){
                score += 8;
            }else if(distance >= 1500){
                score += 16;
            }
            
            // Setting the timer back rather than adding to it means a long frame still yields only
            // one tick.
            timeUpDistance = 0.2f;
        }

        // Both spawn checks run every frame and do nothing unless gs fits them.
        SpawnBoss();
        SpawnShieldOrJetPack();
        fillHealth.fillAmount = PlayerController.pc.health / PlayerController.pc.totalHealth;
        // WebGL builds use Swipe and others use SwipeTouch, only in playnormal or boss and while
        // health is above 0; Move below runs in every state.
        if(Application.platform == RuntimePlatform.WebGLPlayer){
            if(gs == GameState.playnormal || gs == GameState.boss){
                if(PlayerController.pc.health > 0){
                    PlayerController.pc.Swipe();
                }
            }
        }else{
            if(gs == GameState.playnormal || gs == GameState.boss){
                if(PlayerController.pc.health > 0){
                    PlayerController.pc.SwipeTouch();
                }
            }
        }
        
        PlayerController.pc.Move();
        // Slides the banner toward x 0 at 15 units per second while keeping its y.
        if(gs == GameState.addbonus){
            luckkyBoxNameEffect.transform.localPosition = Vector3.MoveTowards(luckkyBoxNameEffect.transform.localPosition, new Vector3(0,luckkyBoxNameEffect.transform.localPosition.y,5), Time.deltaTime * 15f);
            // One 2 s coroutine a bonus ends the state.
            if(bonusReset == null){
                bonusReset = StartCoroutine(resetState(2));
            }
        }else{
            bonusReset = null;
        }

        // Maps 1 to 4 take missSp entries 0 to 3.
        if(displayMission.gameObject.activeSelf){
            displayMission.sprite = missSp[PlayerController.pc.currentMap-1];
            displayMission.transform.localPosition = Vector3.MoveTowards(displayMission.transform.localPosition, new Vector3(0,0,5), Time.deltaTime * 15f);
        }

        if(bossName.gameObject.activeSelf){
            bossName.transform.localPosition = Vector3.MoveTowards(bossName.transform.localPosition, new Vector3(0,0,5), Time.deltaTime * 15f);
        }

        // An inactive player object ends the run, except that the prefab named player3 gets one
        // revive.
        if(!PlayerController.pc.gameObject.activeSelf){
            if(PlayerPrefs.GetString("playername") == "player3"){
                // While reborn is 0, gs goes to gameover so input and distance stop, and Reborn
                // brings the player back after 2 s.
                if(reborn == 0){//cho hồi sinh
                    // The gs check starts one Reborn while the player waits.
                    if(gs != GameState.gameover){
                        gs = GameState.gameover;
                        StartCoroutine(Reborn(2f));
                    }
                }else{//Khong cho hồi sinh
                        // The panel and best score are refreshed every frame while the player
                        // stays inactive; the gs check below makes the ad roll and the switch to
                        // gameover happen once.
                        ResultPanel.SetActive(true);
                        scoreTextResult.text = "" + score;
                        goldTextResult.text = "" + gold;
                        if(score > PlayerPrefs.GetInt("bestscore")){
                            PlayerPrefs.SetInt("bestscore",score);
                            newscore.SetActive(true);
                        }

                        if(gs != GameState.gameover){
                            // Random.Range with ints gives 0 to 9, so rd of 3 or less shows a
                            // full-screen ad 4 times in 10.
                            int rd = Random.Range(0,10);
                            if(rd <=3){
                                AdsController.Instance.HideBanner();
                                AdsController.Instance.ShowFull();
                            }
                            gs = GameState.gameover;
                        }
                }
            }else{
                //end game
                ResultPanel.SetActive(true);
                scoreTextResult.text = "" + score;
                goldTextResult.text = "" + gold;
                if(score > PlayerPrefs.GetInt("bestscore")){
                    PlayerPrefs.SetInt("bestscore",score);
                    newscore.SetActive(true);
                }

                // Same single ad roll and switch to gameover as in the player3 branch.
                if(gs != GameState.gameover){
                    int rd = Random.Range(0,10);
                    if(rd <=3){
                        AdsController.Instance.HideBanner();
                        AdsController.Instance.ShowFull();
                    }

                    gs = GameState.gameover;
                }
            }
        }

        // On maps 1 to 3 the bar shows the first listed boss's health ratio.
        if(listBos.Count > 0){
            if(PlayerController.pc.currentMap != 4){//not map 4
                healthBossFill.fillAmount = listBos[0].health / listBos[0].totalhealth;
            }else{//map 4
                // On map 4 the bar shows the combined health of the bosses still in listBos over a
                // fixed 220.
                float healthBosses = 0;
                foreach(BossController boss in listBos){
                    healthBosses += boss.health;
                }
                // For example, bosses at 60 and 50 health give 110 / 220 = 0.5.
                healthBossFill.fillAmount = healthBosses / 220;
            }
        }
	}

    /// <summary>
    /// Revives the player after the delay and sets reborn to 1, so the next death goes straight to
    /// the result panel. It then returns to boss or playnormal according to attackboss.
    /// </summary>
    IEnumerator Reborn(float time){
        yield return new WaitForSeconds(time);
        PlayerController.pc.Reborn();
        reborn = 1;//dong cua reborn
        if(attackboss){
            gs = GameState.boss;
        }else{
            gs = GameState.playnormal;
        }
    }

    /// <summary>
    /// Acts only on WebGL, in playnormal or boss, with health above 0. With specialItem 4 it
    /// launches a pooled fire ball from gunPos[0] instead of calling Fire.
    /// </summary>
    public void ShootBtn(){

        if(Application.platform == RuntimePlatform.WebGLPlayer){
            if(gs == GameState.playnormal || gs == GameState.boss){
                if(PlayerController.pc.health > 0){
                    if(PlayerController.pc.specialItem != 4){
                    PlayerController.pc.Fire();
                    }else{//super pistol
                    GameObject fireBall = ObjectPoolerManager.Instance.fireBallPooler.GetPooledObject();
                    fireBall.transform.position = PlayerController.pc.gunPos[0].position;
                    fireBall.transform.rotation = PlayerController.pc.gunPos[0].rotation;
                    fireBall.SetActive(true);
                    SoundController.PlaySound(soundGame.pistol);
                    }
                }
           
            }
        }
    }

    /// <summary>
    /// Same platform, state and health guards as ShootBtn.
    /// </summary>
    public void ChangeGunBtn(){
        if(Application.platform == RuntimePlatform.WebGLPlayer){
            if(gs == GameState.playnormal || gs == GameState.boss){
                if(PlayerController.pc.health > 0){
                    ChangeGunController.cgc.ChangeGun();
                }
            }
        }
    }

    /// <summary>
    /// Same guards as ShootBtn; it calls Splash, or fires the pooled fire ball when specialItem is
    /// 4.
    /// </summary>
    public void SplashBtn(){
        if(Application.platform == RuntimePlatform.WebGLPlayer){
        if(gs == GameState.playnormal || gs == GameState.boss){
            if(PlayerController.pc.health > 0){
                if(PlayerController.pc.specialItem != 4){
                PlayerController.pc.Splash();
                }else{//super pistol
                GameObject fireBall = ObjectPoolerManager.Instance.fireBallPooler.GetPooledObject();
                fireBall.transform.position = PlayerController.pc.gunPos[0].position;
                fireBall.transform.rotation = PlayerController.pc.gunPos[0].rotation;
                fireBall.SetActive(true);
                SoundController.PlaySound(soundGame.pistol);
                }
            }
        
        }
        }
    }

    public void SpawnBoss(){
        if(gs == GameState.playnormal){
            // Boss thresholds are 500, 1000, 2000 and 2500 ticks for maps 1 to 4, which is 100,
            // 200, 400 and 500 s of playnormal. Map 1 also requires countJetPack to be 0.
            if(
                (countJetPack == 0 && 
                PlayerController.pc.currentMap == 1 && 
                distanceSpawnBoss >= 500) || 
                (PlayerController.pc.currentMap == 2 && 
                distanceSpawnBoss >= 1000f) || 
                (PlayerController.pc.currentMap == 3 
                && distanceSpawnBoss >= 2000) || 
                (PlayerController.pc.currentMap == 4 
                && distanceSpawnBoss >= 2500)
                ){
                    gs = GameState.boss;
                    distanceSpawnBoss = 0;
                    attackboss = true;
            }
        }

        if(gs == GameState.boss){
            if(!spawnedboss){
                // After 2 s in the boss state, the boss is placed 20 units ahead of the player at
                // its own height. Map 4 places both boss4 and boss5 at that spot.
                timedelaySpawnBoss -= Time.deltaTime;
                if(timedelaySpawnBoss <= 0){
                    if(PlayerController.pc.currentMap == 1){
                        boss1.transform.position = new Vector2(PlayerController.pc.transform.position.x + 20, boss1.transform.position.y);
                        boss1.gameObject.SetActive(true);
                        listBos.Add(boss1);
                    }else if(PlayerController.pc.currentMap == 2){
                        boss2.transform.position = new Vector2(PlayerController.pc.transform.position.x + 20, boss2.transform.position.y);
                        boss2.gameObject.SetActive(true);
                        listBos.Add(boss2);
                    }else if(PlayerController.pc.currentMap == 3){
                        boss3.transform.position = new Vector2(PlayerController.pc.transform.position.x + 20, boss3.transform.position.y);
                        boss3.gameObject.SetActive(true);
                        listBos.Add(boss3);
                    }else if(PlayerController.pc.currentMap == 4){
                        boss4.transform.position = new Vector2(PlayerController.pc.transform.position.x + 20, boss4.transform.position.y);
                        boss4.gameObject.SetActive(true);
                        listBos.Add(boss4);
                        boss5.transform.position = new Vector2(PlayerController.pc.transform.position.x + 20, boss5.transform.position.y);
                        boss5.gameObject.SetActive(true);
                        listBos.Add(boss5);
                    }
                    // spawnedboss makes this a single spawn, and the boss name and health bar take
                    // the place of the progress bar.
                    timedelaySpawnBoss = 2f;
                    spawnedboss = true;
                    bossName.sprite = bossNameSp[PlayerController.pc.currentMap-1];
                    bossName.gameObject.SetActive(true);
                    bouderhealthBoss.gameObject.SetActive(true);
                    bouderProgress.SetActive(false);
                }
            }else{
                // After the spawn, an empty listBos sets NextMap on the player, and on map 4 it
                // starts Win.
                if(listBos.Count == 0){
                    PlayerController.pc.NextMap = true;
                    if(PlayerController.pc.currentMap == 4){
                        StartCoroutine(Win());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits 1 s, then switches to win and shows the win panel.
    /// </summary>
    IEnumerator Win(){
        yield return new WaitForSeconds(1f);
        gs = GameState.win;
        WinPanel.SetActive(true);
    }

    /// <summary>
    /// Puts a pooled soldier 15 + 6·i units ahead, so i = 1 lands 21 units ahead. Its row is
    /// mirrored: indexPos 1 uses p3, 2 uses p2 and 3 uses p1.
    /// </summary>
    void SpawnShield(int i){
        GameObject soldier = ObjectPoolerManager.Instance.enemy4Pooler.GetPooledObject();
        if(PlayerController.pc.indexPos == 1){
            soldier.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15 + i * 6, PlayerController.pc.p3.transform.position.y);
        }else if(PlayerController.pc.indexPos == 2){
            soldier.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15 + i * 6, PlayerController.pc.p2.transform.position.y);
        }else if(PlayerController.pc.indexPos == 3){
            soldier.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15 + i * 6, PlayerController.pc.p1.transform.position.y);
        }
        soldier.SetActive(true);
    }

    /// <summary>
    /// Called each frame while a wave is pending: for 2 s it shows the warning 10 units ahead, then
    /// spawns. rd runs from 0 to 10, so two soldiers come 5 times in 11 and one soldier otherwise.
    /// Afterwards the flag clears and the timer goes back to 2.
    /// </summary>
    void SpawnShieldSoldier(){
        timeWaitSpawnShieldSoldier -= Time.deltaTime;
        if(timeWaitSpawnShieldSoldier <=0f){
            int rd = Random.Range(0,11);
            if(rd <= 4){//so luong shield solider spawn cung luc
                for(int i = 0; i < 2; i++){//spawn shield solider
                    SpawnShield(i);
                }
            }else{
                    SpawnShield(0);
            }
            timeWaitSpawnShieldSoldier = 2f;
            warning.SetActive(false);
            isSpawnShield = false;
        }else{
            warning.SetActive(true);
            warning.transform.position = new Vector2(PlayerController.pc.transform.position.x + 10, PlayerController.pc.transform.position.y + 0.5f);
        }
    }

    /// <summary>
    /// Uses the same mirrored rows as SpawnShield, 15 units ahead, and sets countJetPack to 1.
    /// </summary>
    void SpawnJetPack(){
        GameObject jetPack = ObjectPoolerManager.Instance.enemy7Pooler.GetPooledObject();
         if(PlayerController.pc.indexPos == 1){
            jetPack.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15, PlayerController.pc.p3.transform.position.y);
        }else if(PlayerController.pc.indexPos == 2){
            jetPack.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15, PlayerController.pc.p2.transform.position.y);
        }else if(PlayerController.pc.indexPos == 3){
            jetPack.transform.position = new Vector2(PlayerController.pc.transform.position.x + 15, PlayerController.pc.p1.transform.position.y);
        }
        jetPack.SetActive(true);
        countJetPack = 1;//dong jetPack
    }

    /// <summary>
    /// Every 10 kills in playnormal, a shield wave is queued. On maps after 1, half the time a jet
    /// pack spawns instead, unless one already has; then a shield wave is queued. Resetting
    /// countkillenemy to 0 drops any kills above 10.
    /// </summary>
    public void SpawnShieldOrJetPack(){
        if(gs == GameState.playnormal){
            if(countkillenemy >= 10){//Spawn sau khi kill 10 giac dia
                if(PlayerController.pc.currentMap == 1){
                    if(!isSpawnShield){
                        isSpawnShield = true;
                    }
                }else if(PlayerController.pc.currentMap > 1){
                    int rd = Random.Range(0,2);
                    if(rd == 0){
                        if(!isSpawnShield){
                            isSpawnShield = true;
                        }
                    }else{//spawn jetpack
                        if(countJetPack == 0){
                            SpawnJetPack();
                        }else{//khong spawn jetpack va spawn shield
                            if(!isSpawnShield){
                                isSpawnShield = true;
                            }
                        }
                    }
                }
                countkillenemy = 0;
            }

            // A pending wave runs its warning timer only in playnormal, so the timer stands still
            // during boss fights and pauses.
            if(isSpawnShield){
                SpawnShieldSoldier();
            }

        }
    }

    /// <summary>
    /// Works only from boss or playnormal; it mutes player audio, stops sa and fireSA by setting
    /// their timeScale to 0, and rolls the same 4 in 10 ad.
    /// </summary>
    public void Pause(){
        if(gs == GameState.boss || gs == GameState.playnormal){
            PausePannel.SetActive(true);
            gs= GameState.pause;
            PlayerController.pc.au.mute = true;
            PlayerController.pc.sa.timeScale = 0f;
            PlayerController.pc.fireSA.timeScale = 0f;
            SoundController.PlaySound(soundGame.btnclick);
            int rd = Random.Range(0,10);
            if(rd <=3){
                AdsController.Instance.HideBanner();
                AdsController.Instance.ShowFull();
            }
        }
    }

    /// <summary>
    /// 1 restores both timeScales and the banner, then returns to boss or playnormal by attackboss.
    /// 2 reloads "play". 3 and 4 load "menu" and set showShop to false or true. The click sound
    /// plays for every value.
    /// </summary>
    public void BtnInPause(int i){
        switch(i){

            case 1://1.Resume
                PausePannel.SetActive(false);
                if(PlayerPrefs.GetInt("sound")==1){
                    PlayerController.pc.au.mute = false;
                }
                PlayerController.pc.sa.timeScale = 1f;
                PlayerController.pc.fireSA.timeScale = 1f;
                AdsController.Instance.ShowBanner();
                if(attackboss){
                    gs = GameState.boss;
                }else{
                    gs = GameState.playnormal;
                }
            break;

            case 2://2.Replay
                SceneManager.LoadScene("play");
            break;

            case 3://3.Home
                SceneManager.LoadScene("menu");
                MenuController.showShop = false;
            break;

            case 4://4.Shop
                SceneManager.LoadScene("menu");
                MenuController.showShop = true;
            break;

        }
        SoundController.PlaySound(soundGame.btnclick);
    }

    /// <summary>
    /// Turning sound off mutes player audio at once; turning it on changes only the preference and
    /// sprite, and player audio is unmuted later by Resume or resetState.
    /// </summary>
    public void SoundBtn(){
        if(PlayerPrefs.GetInt("sound")==0){
            PlayerPrefs.SetInt("sound",1);
            soundImg.sprite = on;
        }else{
            PlayerPrefs.SetInt("sound",0);
            soundImg.sprite = off;
            PlayerController.pc.au.mute = true;
        }
        SoundController.PlaySound(soundGame.btnclick);
    }

    /// <summary>
    /// Flips the "music" preference and mutes or unmutes au to match.
    /// </summary>
    public void MusicBtn(){
        if(PlayerPrefs.GetInt("music")==0){
            PlayerPrefs.SetInt("music",1);
            musicImg.sprite = on;
            au.mute = false;
        }else{
            PlayerPrefs.SetInt("music",0);
            musicImg.sprite = off;
            au.mute = true;
        }
        SoundController.PlaySound(soundGame.btnclick);
    }

}
