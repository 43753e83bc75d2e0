/*
 * Controls the player hero. Start gathers scene UI, cameras and the shared stats object myCalc,
 * spawn places the hero and runs the level-entry steps, and Update runs every frame. Update passes
 * input through checkEscape and checkClick, which set LastAction, runDestination and runTo.
 * initDeplacement then drives the NavMeshAgent, and the rest of Update casts, swings, loots or
 * opens shops once the callBackSpells cooldown is over. Buffs and debuffs live in myCalc, with
 * their timers and icons kept here. Damage arrives through public methods and dialog answers
 * return through checkRetour, while currentState gates input: playerState.m_Active allows it, -2 a
 * window, -10 death, 1 to 9 a shop, 11 a scene change.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// Start fetches the NavMeshAgent with GetComponent, and spawn, Update and the teleport paths
/// toggle it without a null check, so both components stay required here.
/// </summary>
[RequireComponent (typeof (NavMeshAgent))]
[RequireComponent (typeof (CapsuleCollider))]
public class characterControl : MonoBehaviour
{
	
	/// <summary>
	/// Releases references to scene objects, sprites and every clip in heroSounds when the hero is
	/// destroyed.
	/// </summary>
	private void OnDestroy()
	{
		Attacked = null;
        LastTarget = null;
		CibleToHurt = null;
        for( int i = 0; i < heroSounds.Length; i++ )
        {
            if( heroSounds[i] )
            {
                heroSounds[i] = null;
            }
        }
		HUDprefab = null;
		
		BOOST_32 = null;
		BOOST_33 = null;
		BOOST_34 = null;
		BOOST_35 = null;
		BOOST_36 = null;
		
		DEBUF_1 = null;
		DEBUF_2 = null;
		DEBUF_3 = null;
		
	}
	
	public float tempx;
	public float tempy;
	/// <summary>
	/// Point measured from when checking reach: Update stores its squared distance to LastTarget in
	/// lastDistance and treats anything under 2.9 as in range.
	/// </summary>
	public Transform distanceReference;
	public int SPELL1;
	public int SPELL2;
	public int SPELL3;
	public NavMeshAgent navigationAgent;
	private Vector3 CurrentLocation ;
	private Vector3 DifferenceLocation ;
	private Ray ray ;
	private Ray testray ;
	private RaycastHit[] hits;
	private RaycastHit[] testhit;
	private string hitObjectName;
    /// <summary>
    /// 1 asks initDeplacement to send the agent to runDestination this frame. checkClick resets it
    /// to 0 at its start, so a walk order lasts only the frame it was set in, while the agent keeps
    /// its destination afterwards.
    /// </summary>
    private int runTo = 0;
	private Vector3 runDestination;
	/// <summary>
	/// True when this frame's mouse press or touch landed outside the UI; only then does checkClick
	/// cast the world ray.
	/// </summary>
	private bool clicked = false;
	/// <summary>
	/// Keeps speakEnterLevel to a single voice line for this component's lifetime.
	/// </summary>
	private bool talked = false;
	/// <summary>
	/// Animation weights rebuilt every Update: idle stays 1, walk becomes 1 when the hero moved
	/// since last frame, and run becomes 5 when moving fast or in town.
	/// </summary>
	private float idle;
	private float walk;
	private float run;
	private Camera GUICamera;
    /// <summary>
    /// Index into interactCam for click rays. Nothing in this class changes it from 0, so clicks
    /// are cast from the main camera.
    /// </summary>
    private int ActiveCamera = 0;
    /// <summary>
    /// 1 while switchState has parked the main camera at an interaction camera's pose; showMarket,
    /// showMaster and showEnchant set it back to 0. While it is 1, the follow camera in Update
    /// stops and checkEscape will not close the interaction.
    /// </summary>
    private int cameraZoom = 0;
    private Transform CameraPos;
	/// <summary>
	/// Follow-camera preset read from PlayerPrefs: 0 normal, 1 farther and higher, -1 closer. Any
	/// other value leaves the camera where it is.
	/// </summary>
	public int CONFIG_CAMERA;
    /// <summary>
    /// Pending action, kept across frames until done: 0 none; 1 to 5, 8 and 9 open the matching
    /// shop through switchState; 6 attack or cast attackSpell; 7 use a book, chest or loot drop at
    /// LastTarget.
    /// </summary>
    public int LastAction = 0;
	public int attackMode = -1;
    /// <summary>
    /// Selected skill: 0 only picks targets, 11 to 17 melee strikes, 21 to 27 missile spells, 31 to
    /// 37 rituals on the hero, 41 to 47 elemental spells. The range decides walking, targeting and
    /// which branch of Update fires.
    /// </summary>
    public int attackSpell = 11;
	public float playTime = 0.0f;
	/// <summary>
	/// Shop states reuse the shop's LastAction code (1 to 9), and checkEscape's currentState &gt; 0
	/// test relies on that when closing them.
	/// </summary>
	public int currentState = -1;
	/// <summary>
	/// changeLevel writes SP_GIVEUP (11) into currentState, so every check for playerState.m_Active
	/// fails while the scene unloads.
	/// </summary>
	public enum STATE { SP_GIVEUP = 11 }
    /// <summary>
    /// Action chosen during the current checkClick, reset to 0 each frame. When a click produced no
    /// action it clears LastAction, and an attack chosen earlier in the same click blocks loot
    /// pickup and floor walking.
    /// </summary>
    private int ThisLastAction = 0;
    public Transform LastTarget;
    /// <summary>
    /// Squared distance, so the 2.9 threshold in Update is a reach of about 1.70 units.
    /// </summary>
    private float lastDistance;
    /// <summary>
    /// Set to 1 by externalSpell. The next checkClick reads it, skips mouse and touch for that
    /// frame and clears it.
    /// </summary>
    private int externalRunTo = 0;
    /// <summary>
    /// Main camera pose saved by Start and switchState and restored by the show coroutines after an
    /// interaction view.
    /// </summary>
    private Vector3 camOldPos;
    private Vector3 camOldRotation;
    /// <summary>
    /// Slot 0 is the main camera. Slots 1 to 5, 8 and 9 hold the cameras whose poses switchState
    /// copies onto slot 0 for the shop with that LastAction code; slots 6 and 7 are never filled
    /// here.
    /// </summary>
    public Camera[] interactCam = new Camera[10];
	/// <summary>
	/// Countdown timers, decremented in Update only while above 0. Starting at -0.1 lets the &lt; 0
	/// checks in alertNomana, InventoryFull and the joystick code pass before the timers are first
	/// armed.
	/// </summary>
	private float clickCallback = -0.1f; 
	private float callBackSpeak = -0.1f;
    private float callbackAlert = -0.1f;
    private float callbackInvFull = -0.1f;
	private float callbackJoystick = -0.1f;
    /// <summary>
    /// Attack and spell cooldown, set to 2 - aniSpeed after each strike or cast. Update's action
    /// block waits until it reaches 0, and checkClick refuses new ranged targets while it runs.
    /// </summary>
    public float callBackSpells = -0.1f; 
    /// <summary>
    /// Shared stats and UI object found in Start. It holds HP, MP, gold, XP, spell levels, buffs
    /// and windows, and nearly every method here reads or writes it.
    /// </summary>
    private calculatrice myCalc;
    private ShowXP xpBar;
    private targetArea TargetArea;
    /// <summary>
    /// Current target object and its monster component. They are set outside this class; here they
    /// are read for aiming and cleared on death or when a ritual finds a target not named monster.
    /// </summary>
    public GameObject Attacked;
    public monster CibleToHurt;
    /// <summary>
    /// Request from OpenOptions or the controller's button 1. checkEscape handles it like the
    /// Escape key and clears it, but only after spawn.
    /// </summary>
    public bool ExternalOpenOptions = false;
    public attackCollider myAttackCollider;

    public GameObject HUDprefab;
    /// <summary>
    /// Floating-text component of the HUD prefab instance created in Start, used for damage, heal,
    /// gold and alert messages.
    /// </summary>
    public HUDText mText;
    public Transform HUDTarget;
	private KGFMapSystem minimap;

    private selectSpell mainAttackButton;
	
    /// <summary>
    /// Icons for the five boosts: changeBoost and timedBoost enable them and cancelBoost hides
    /// them.
    /// </summary>
    public UISprite BOOST_32;
    public UISprite BOOST_33;
    public UISprite BOOST_34;
    public UISprite BOOST_35;
    public UISprite BOOST_36;
    /// <summary>
    /// Seconds left for each boost. Update counts them down and, once one is 0 or less while the
    /// matching myCalc flag is still set, calls cancelBoost, which writes -1.
    /// </summary>
    public float BoostTimer_32;
    public float BoostTimer_33;
    public float BoostTimer_34;
    public float BoostTimer_35;
    public float BoostTimer_36;
    /// <summary>
    /// Seconds left for poison (1), burning (2) and stun (3). Update calls cancelDebuf when one
    /// runs out while its myCalc flag is set.
    /// </summary>
    public float DebufTimer_1;
    public float DebufTimer_2;
    public float DebufTimer_3;
	public UISprite DEBUF_1;
    public UISprite DEBUF_2;
    public UISprite DEBUF_3;
    /// <summary>
    /// Indexed by PlaySound. For player genders 1 and 2, indices below 25 are shifted by 76, so the
    /// array must hold both sets.
    /// </summary>
    public AudioClip[] heroSounds;
    public AudioSource soundEffectsSource;

    private GameObject missile;
    public JoystickCircle joystickCircle;
    public JoystickCircleForWeb joystickSingle;
    /// <summary>
    /// Control mode from CONFIG_CONTROL: 1 moves the hero with the on-screen joystick, 0 lets floor
    /// clicks set a walk target.
    /// </summary>
    public int Joymode;
    /// <summary>
    /// True when the OS string contains Windows. It selects joystickSingle over joystickCircle and
    /// decides which joystick object Start destroys.
    /// </summary>
    private bool isWindows;
    private CharacterController charControler;
    private Vector3 movement;
    /// <summary>
    /// Spawn point given to spawn; checkRetour moves the hero back to it after death.
    /// </summary>
    private Transform initialSpawn;
    /// <summary>
    /// spawned is set near the end of spawn and zoned at the start of changeLevel. While either
    /// blocks, Update stops right after polling the controller, and checkEscape ignores input
    /// before spawn.
    /// </summary>
    private bool spawned = false;
    private bool zoned = false;
    public Animation toAnimate;
    private Moga_ControllerManager mogaControllerManager;
    private GameObject mogaControllerObject;
    /// <summary>
    /// Refreshed by TestMoga every 3 seconds. While it is true, Update reads the controller sticks
    /// and skips the touch joystick branch.
    /// </summary>
    public bool isConnectedMoga = false;
    /// <summary>
    /// One-frame pulses: Update clears them all, then sets those whose controller buttons were
    /// released this frame, so readers see each press for a single frame.
    /// </summary>
    public bool joyspell0 = false;
    public bool joyspell1 = false;
    public bool joyspell2 = false;
    public bool joyspell3 = false;
    public bool joypotion1 = false;
    public bool joypotion2 = false;
    public bool joyswitchTarget = false;

    /// <summary>
    /// Looks up every scene object the hero uses by name. GameObject.Find returns null for a
    /// missing or inactive object, so the scene that spawns the hero must contain them.
    /// </summary>
    void Start ()
	{
        mogaControllerObject = GameObject.Find("MogaControllerManager");
        mogaControllerManager = mogaControllerObject.GetComponent<Moga_ControllerManager>();
		// Polls the controller connection 0.2 seconds after start and then every 3 seconds.
		InvokeRepeating ("TestMoga", 0.2f, 3.0f);

        GUICamera = GameObject.Find("GUICamera").GetComponent<Camera>();
        // Several paths here pause with Time.timeScale = 0. Resetting it lets this scene's motion
        // and WaitForSeconds coroutines run.
        Time.timeScale = 1;

        // Timers start at 0, so any boost or debuff flag still set in myCalc is cancelled on the
        // first Update after spawn.
        BoostTimer_32 = 0.0f;
        BoostTimer_33 = 0.0f;
        BoostTimer_34 = 0.0f;
        BoostTimer_35 = 0.0f;
        BoostTimer_36 = 0.0f; 
        DebufTimer_1 = 0.0f;
        DebufTimer_2 = 0.0f; 
        DebufTimer_3 = 0.0f;
		
		mainAttackButton=GameObject.Find("SPELLCAST0").GetComponent<selectSpell>();

		Joymode = PlayerPrefs.GetInt("CONFIG_CONTROL");
        // Both joysticks are looked up before one of them is destroyed below, so one of these
        // references points at a destroyed object; Update picks the live one through isWindows.
        joystickSingle = GameObject.Find("JoystickWeb").GetComponent<JoystickCircleForWeb>();
		joystickCircle=GameObject.Find("JoystickTouch").GetComponent<JoystickCircle>();

        // Creates the floating-text HUD under HUDRoot and makes it follow HUDTarget; mText is what
        // the gain, alert and damage methods write to.
        GameObject myhud=NGUITools.AddChild(HUDRoot.go, HUDprefab);
        mText = myhud.GetComponentInChildren<HUDText>();
        myhud.GetComponent<UIFollowTarget>().target = HUDTarget;
        charControler = GetComponent<CharacterController>();

		// Windows keeps the JoystickWeb control and removes JoystickTouch; every other OS does the
		// reverse.
		if(SystemInfo.operatingSystem.Contains("Windows")){
		isWindows=true;
		GameObject unusedJoystick=GameObject.Find("JoystickTouch");
		Destroy(unusedJoystick);
		}else{
		isWindows=false;
		GameObject unusedJoystick=GameObject.Find("JoystickWeb");
		Destroy(unusedJoystick);
		}
		
		

        myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
        TargetArea = GameObject.Find("TargetArea").GetComponent<targetArea>();
        soundEffectsSource = GameObject.Find("AUDIO_EFFECTS").GetComponent<AudioSource>();
        xpBar = GameObject.Find("XPBar").GetComponent<ShowXP>();
		navigationAgent = GetComponent<NavMeshAgent> ();
		CurrentLocation = transform.position;
        // Each interaction camera is optional and is filled only if found. switchState repeats the
        // same lookup when a slot it needs is empty.
        GameObject camera = GameObject.Find("CAMERA_MAIN");
        CameraPos = camera.transform;
		if(camera) { interactCam[0] = camera.GetComponent("Camera") as Camera; }
        // This starting rotation is what the show coroutines restore on the main camera after each
        // interaction view.
        camOldRotation = interactCam[0].transform.eulerAngles;
		camera = GameObject.Find("STASH_CAMERA");
		if(camera) { interactCam[1] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("ARMORER_CAMERA");
		if(camera) { interactCam[2] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("POTIONS_CAMERA");
		if(camera) { interactCam[3] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("RANDOM_CAMERA");
		if(camera) { interactCam[4] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("SORCERER_CAMERA");
		if(camera) { interactCam[5] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("ARENA_CAMERA");
		if(camera) { interactCam[8] = camera.GetComponent("Camera") as Camera; }
		camera = GameObject.Find("ENCHANT_CAMERA");
		if(camera) { interactCam[9] = camera.GetComponent("Camera") as Camera; }
		CONFIG_CAMERA = PlayerPrefs.GetInt("CONFIG_CAMERA");
		
        BOOST_32 = GameObject.Find("BOOST_32").GetComponent<UISprite>();
        BOOST_33 = GameObject.Find("BOOST_33").GetComponent<UISprite>();
        BOOST_34 = GameObject.Find("BOOST_34").GetComponent<UISprite>();
        BOOST_35 = GameObject.Find("BOOST_35").GetComponent<UISprite>();
        BOOST_36 = GameObject.Find("BOOST_36").GetComponent<UISprite>();

        DEBUF_1 = GameObject.Find("DEBUF_1").GetComponent<UISprite>();
        DEBUF_2 = GameObject.Find("DEBUF_2").GetComponent<UISprite>();
        DEBUF_3 = GameObject.Find("DEBUF_3").GetComponent<UISprite>();
		
		minimap = GameObject.Find("KGFMapSystem").GetComponent<KGFMapSystem>();
	}
 
	/// <summary>
	/// Places the hero at SpawnPoint and runs the level-entry steps. It uses myCalc, minimap and
	/// the cameras found in Start, so it has to run after Start, and Update and checkEscape do
	/// nothing until it sets spawned.
	/// </summary>
	public void spawn(Transform SpawnPoint)
	{
		// Layers order the clips: idle on layer 0, walk and run on 1, and strikes, casts, strafe
		// and death on 2, so a playing layer-2 clip overrides locomotion. Locomotion loops; the
		// rest play once and stop.
		toAnimate["idleSword"].layer = 0;
		toAnimate["idleSword"].wrapMode = WrapMode.Loop;
		toAnimate["walkSword"].layer = 1;
		toAnimate["walkSword"].wrapMode = WrapMode.Loop;
		toAnimate["runSword"].layer = 1;
		toAnimate["runSword"].wrapMode = WrapMode.Loop;
		toAnimate["swordStrike4"].layer = 2;
		toAnimate["swordStrike4"].wrapMode = WrapMode.Once;
		toAnimate["swordStrike1"].layer = 2;
		toAnimate["swordStrike1"].wrapMode = WrapMode.Once;
		toAnimate["swordStrike2"].layer = 2;
		toAnimate["swordStrike2"].wrapMode = WrapMode.Once;
		toAnimate["swordStrike3"].layer = 2;
		toAnimate["swordStrike3"].wrapMode = WrapMode.Once;
		toAnimate["strafeLeftSword"].layer = 2;
		toAnimate["strafeLeftSword"].wrapMode = WrapMode.Once;
		toAnimate["spell_cast_1"].layer = 2;
		toAnimate["spell_cast_1"].wrapMode = WrapMode.Once;
		toAnimate["spell_cast_2"].layer = 2;
		toAnimate["spell_cast_2"].wrapMode = WrapMode.Once;
		toAnimate["spell_cast_3"].layer = 2;
		toAnimate["spell_cast_3"].wrapMode = WrapMode.Once;
		toAnimate["die1"].layer = 2;
		toAnimate["die1"].wrapMode = WrapMode.Once;

		toAnimate["walkSword"].speed = 1.6f;
		toAnimate["runSword"].speed = 1.6f;
		
		
		toAnimate.Play("idleSword");
		myCalc.staticPanel(false);
        initialSpawn = SpawnPoint;
		
		// The agent is disabled while the transform is moved and re-enabled afterwards, so it
		// starts from the spawn point rather than the old position.
		navigationAgent.enabled = false;
		if (SpawnPoint != null)
		{
			transform.position = SpawnPoint.position;
		}
        // Outside the town (level 0) and the arena, the level is saved under key _36 and the
        // children of the arena, teleport, upgrade and merchant panels are destroyed.
        if (myCalc.CurrentLevel != 0 && !myCalc.arena)
        {
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
            myCalc.voidSavePlayer();

            Transform uplayer = GameObject.Find("UIArena").transform;
            foreach (Transform child in uplayer)
            {
                Destroy(child.gameObject);
            }
            uplayer = GameObject.Find("UITeleport").transform;
            foreach (Transform child in uplayer)
            {
                Destroy(child.gameObject);
            }
            uplayer = GameObject.Find("UIUpgrade").transform;
            foreach (Transform child in uplayer)
            {
                Destroy(child.gameObject);
            }
            uplayer = GameObject.Find("UIMerchant").transform;
            foreach (Transform child in uplayer)
            {
                Destroy(child.gameObject);
            }
        }
		navigationAgent.enabled = true;
        // From here input is accepted.
        currentState = playerState.m_Active;

       

        StartCoroutine(speakEnterLevel());

        // The first camera height is a fixed 5.25, while Update's follow presets add the hero's
        // height.
        CameraPos.position = new Vector3(transform.position.x + 1.5f, 5.25f, transform.position.z - 2.2f);

        spawned = true;
        if (myCalc.CurrentLevel == 0)
        {
            myCalc.showStory(0);
        }

        // The review prompt appears only in town, once the character is past level 1 and REVIEWED
        // is still 0. Its answer arrives at checkRetour 4 or 5.
        if (myCalc.CurrentLevel == 0 && PlayerPrefs.GetInt("REVIEWED") == 0 && myCalc.PlayerLevel>1)
        {
            StartCoroutine(reviewGame());
        }

		if (myCalc.activeMap == 1)
		{
			minimap.SetMinimapEnabled(false);
		}
        xpBar.UpdateXP();

        // The daily reward check runs on every spawn and may pause the game by setting timeScale
        // to 0.
        StartCoroutine(checkReward());
        if (myCalc.CurrentLevel > 0)
        {
            // Dungeon levels get an entering banner.
            StartCoroutine(showDungeon(myCalc.CurrentLevel));
        }

		// UIStory far to the left means no story is on screen, so the main window is shown
		// instead.
		if (GameObject.Find("UIStory").transform.localPosition.x < -500)
		{
			myCalc.hideWindow("all");
			myCalc.showWindow("main");
		}

        // Tutorial arrows appear only for a new character on level 1 (player level 1, XP under
        // 100); otherwise they are destroyed at once.
        if (myCalc.CurrentLevel == 1 && myCalc.PlayerLevel==1 && myCalc.PlayerXP<100)
        {
            StartCoroutine(showhelp());
        }
        else
        {
            destroyHelp();
        }


    }

    /// <summary>
    /// Shows the skills arrow at 1 second, removes it at 6 and shows the target arrow until 11.
    /// These waits use scaled time, so a pause stretches them.
    /// </summary>
    IEnumerator showhelp()
    {
        yield return new WaitForSeconds(1f);
        GameObject.Find("ArrowSkills").transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(5f);
        Destroy(GameObject.Find("ArrowSkills"));
        GameObject.Find("ArrowTarget").transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(5f);
        Destroy(GameObject.Find("ArrowTarget"));
    }

    void destroyHelp()
    {
        Destroy(GameObject.Find("ArrowSkills"));
        Destroy(GameObject.Find("ArrowTarget"));
    }

    /// <summary>
    /// Daily login reward. After a 2-second wait it compares the current time in seconds with the
    /// last claim time in DATA000 and the streak day in DATA001 (0 to 4 stored). A claim is due
    /// once a full day has passed, and a gap of more than two days restarts the streak at day 1.
    /// </summary>
    IEnumerator checkReward()
    {
        yield return new WaitForSeconds(2f);
        float aday = 60f * 60f * 24f;
        // DateTime ticks are 100-nanosecond units, so subtracting the fixed offset and dividing by
        // 10,000,000 gives whole seconds.
        float nowaday = (System.DateTime.Now.Ticks - 621355968000000000) / 10000000;
        float lastday = PlayerPrefs.GetFloat("DATA000");

        int lastnum = PlayerPrefs.GetInt("DATA001");
        // Example: a last claim 50 hours ago is 180000 seconds, more than 172800, so the streak
        // resets. A claim 30 hours ago (108000) keeps the streak and, being past 86400, allows
        // today's claim.
        if (nowaday - (aday * 2f) > lastday)
        {
            lastnum = 0;
        }

        // A stored value above 4 also restarts the streak.
        if(lastnum>4)
            lastnum = 0;

        // lastnum becomes the streak day, 1 to 5, and only that day's button is enabled.
        if (nowaday >= lastday + aday)
        {
            lastnum++;
            for (int i = 1; i < 6; i++)
            {
                if (i != lastnum)
                {
                    GameObject.Find("RET" + i + "Button").GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    GameObject.Find("RET" + i + "Button").GetComponent<UIButton>().isEnabled = true;
                }
            }
            // Day rewards: day 1 gives 100 gold, day 2 two HP potions, day 3 three MP potions, day
            // 4 1000 gold and day 5 a random prize. RewardHighlight moves over the matching slot.
            if (lastnum == 1)
            {
                myCalc.PlayerGold += 100;
                GameObject.Find("RewardHighlight").transform.localPosition = new Vector3(-255, 50, 0);
            }
            else if (lastnum == 2)
            {
                myCalc.PotionHP += 2;
                GameObject.Find("RewardHighlight").transform.localPosition = new Vector3(-127, 50, 0);
            }
            else if (lastnum == 3)
            {
                myCalc.PotionMP += 3;
                GameObject.Find("RewardHighlight").transform.localPosition = new Vector3(0, 50, 0);
            }
            else if (lastnum == 4)
            {
                myCalc.PlayerGold += 1000;
                GameObject.Find("RewardHighlight").transform.localPosition = new Vector3(127, 50, 0);
            }
            else if (lastnum == 5)
            {
                GameObject.Find("RewardHighlight").transform.localPosition = new Vector3(255, 50, 0);
                // Roll 0 to 999: above 950 gives an item from GenerateAnItem(2), above 850 an item
                // from GenerateAnItem(1), each replaced by 20000 or 10000 gold when
                // GetInventoryRoom returns -1. Above 500 gives five HP and five MP potions, above
                // 200 gives 10000 gold, and anything lower gives 20000 gold.
                int thisReward = Random.Range(0, 1000);
                if (PlayerPrefs.GetInt("SOUNDMODE") == 0)
                    thisReward = Random.Range(0, 950);
                if (thisReward > 950)
                {
                    if (myCalc.GetInventoryRoom() != -1)
                    {
                        GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_GOLDITEM") + myCalc.GenerateAnItem(2);
                    }
                    else
                    {
                        myCalc.PlayerGold += 20000;
                        GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_20K");
                    }
                }
                else if (thisReward > 850)
                {
                    if (myCalc.GetInventoryRoom() != -1)
                    {
                        GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_BLUEITEM") + myCalc.GenerateAnItem(1);
                    }
                    else
                    {
                        myCalc.PlayerGold += 10000;
                        GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_10K");
                    }
                }
                else if (thisReward > 500)
                {
                    myCalc.PotionHP += 5; myCalc.PotionMP += 5;
                    GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_POTIONS");
                }
                else if (thisReward > 200)
                {
                    myCalc.PlayerGold += 10000;
                    GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_10K");
                }
                else
                {
                    myCalc.PlayerGold += 20000;
                    GameObject.Find("RETDETAIL").GetComponent<UILabel>().text = Localization.instance.Get("REWARD_20K");
                }
            }

            // After day 5 the stored streak wraps to 0, so the next claim is day 1 again.
            if(lastnum>4)
                lastnum = 0;
            // Saves the new streak and claim time, saves the player and shows the reward panel
            // with time paused.
            PlayerPrefs.SetInt("DATA001", lastnum);
            PlayerPrefs.SetFloat("DATA000", nowaday);
            myCalc.voidSavePlayer();
            myCalc.refreshPanels();
            PlayerPrefs.Save();
            myCalc.hideWindow("all");
            GameObject.Find("Retribution").transform.localPosition = new Vector3(0, 0, 0);
            Time.timeScale = 0;
        }
        else
        {
            // When no claim is due, the reward panel is removed.
            Destroy(GameObject.Find("Retribution"));
        }
    }

    /// <summary>
    /// Waits 1 second, pauses time and asks for a review. showConfirmBox gets codes 4 and 5, the
    /// cases checkRetour handles for the review answer.
    /// </summary>
    IEnumerator reviewGame()
    {
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;
        myCalc.staticPanel(false);
        myCalc.showConfirmBox(4, 5, gameObject, Localization.instance.Get("GAME_REVIEW"), Localization.instance.Get("GAME_REVIEW_QUESTION"));
    }

	/// <summary>
	/// Turns the hero toward its horizontal CharacterController velocity. Below 0.1 units per
	/// second it keeps the current facing, so a stopped hero does not snap to a zero vector.
	/// </summary>
	void FaceMovementDirection () {
		Vector3 flatVelocity = charControler.velocity;
		flatVelocity.y = 0;
		if (flatVelocity.magnitude > 0.1) {
			transform.forward = flatVelocity.normalized;
		}
	}
	
	//
	// Update functions

    public void externalHit(int AttackNum, GameObject cible)
    {
        // Applies melee attack AttackNum to cible, the monster the swing reached. The base roll is
        // min + random × (max - min + damagesBoostAmount); min 10, max 20 and no boost gives 10 to
        // 20.
        monster hitMonster = cible.GetComponent<monster>();
        float myRange = (myCalc.PlayerMaxDMG - myCalc.PlayerMinDMG) + myCalc.damagesBoostAmount;
        if (AttackNum == 11)
        {
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            // Strike 11 scales the roll by (50 + 2L)%, L being the spell level. At L 5 that is
            // 60%, so a 10 to 20 roll deals 6 to 12.
            myRange *= (50f + (myCalc.PlayerSpells[11] * 2f)) / 100f;
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
        else if (AttackNum == 12)
        {
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            // Strike 12 scales by 1 + 4(L - 1)%: level 1 deals the plain roll and level 6 adds
            // 20%.
            myRange *= 1f + ((myCalc.PlayerSpells[12] - 1f) * 4f) / 100f;
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
        if (AttackNum == 13)
        {
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            // Strike 13 deals (25 + 2L)% and marks the monster's armor as lowered, with
            // armorlowertime 10L and armoramount 20L. At L 4 that is 33% damage, 40 and 80.
            myRange *= (25f + (myCalc.PlayerSpells[13] * 2f)) / 100f;
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
            hitMonster.isarmorlowered = true;
            hitMonster.armorlowertime = (myCalc.PlayerSpells[13] * 10f);
            hitMonster.armoramount = 20 * myCalc.PlayerSpells[13];
        }
        if (AttackNum == 14)
        {
            // Strike 14 also grants speedBoostAmount 10L through a timed speed boost lasting 12 +
            // L seconds (15 at L 3), then deals (33 + 2L)%.
            myCalc.speedBoostAmount = 10 * myCalc.PlayerSpells[14];
            timedBoost(36, 12 + (1 * myCalc.PlayerSpells[14]));
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            myRange *= (33f + (myCalc.PlayerSpells[14] * 2f)) / 100f;
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
        if (AttackNum == 15)
        {
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            myRange *= (60f + (myCalc.PlayerSpells[15] * 2f)) / 100f;
            // Strike 15 deals (60 + 2L)% and heals the hero by 4L% of that hit, rounded up and
            // capped at PlayerHP. A 30 hit at L 5 heals ceil(6.0) = 6, and gainHp shows the amount
            // before the cap.
            int extraHP = (int)Mathf.Ceil(myRange * ((4f * myCalc.PlayerSpells[15]) / 100f));
            myCalc.CurrentPlayerHP += extraHP;
            gainHp(extraHP);
            if (myCalc.CurrentPlayerHP > myCalc.PlayerHP)
            {
                myCalc.CurrentPlayerHP = myCalc.PlayerHP;
            }
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
        if (AttackNum == 16)
        {
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            myRange *= (50f + (myCalc.PlayerSpells[16] * 2f)) / 100f;
            // Strike 16 deals (50 + 2L)% and, only while MP is below maximum, restores 5L% of that
            // hit as MP, rounded up and then capped at PlayerMP. A 40 hit at L 2 gives ceil(4.0) =
            // 4 MP.
            if (myCalc.CurrentPlayerMP < myCalc.PlayerMP)
            {
                int extraMP = (int)Mathf.Ceil(myRange * ((5f * myCalc.PlayerSpells[16]) / 100f));
                myCalc.CurrentPlayerMP += extraMP;
                gainMp(extraMP);
            }
            if (myCalc.CurrentPlayerMP > myCalc.PlayerMP)
            {
                myCalc.CurrentPlayerMP = myCalc.PlayerMP;
            }
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
        if (AttackNum == 17)
        {
            // Strike 17 stuns the monster with stuntime 2L before dealing (65 + 2L)%.
            hitMonster.istun = true;
            hitMonster.stuntime = (2 * myCalc.PlayerSpells[17]);
            myRange = (Random.value * myRange) + myCalc.PlayerMinDMG;
            myRange *= (65f + (myCalc.PlayerSpells[17] * 2f)) / 100f;
            hitMonster.takeDamages((int)Mathf.Floor(myRange));
        }
    }

    /// <summary>
    /// Queues a skill chosen outside the click flow. Off cooldown, a ritual (31 to 39) becomes
    /// attackSpell and targets the hero; other skills with a target queue an attack at LastTarget,
    /// and without a target they queue a cast in place. Only the ritual branch stores spellNum in
    /// attackSpell. On cooldown, only a melee skill with a target is queued, and TargetArea is
    /// pointed at Attacked. Every call sets externalRunTo for the next checkClick.
    /// </summary>
    public void externalSpell(int spellNum)
    {
        if (callBackSpells <= 0)
        {
            if (spellNum > 30 && spellNum < 40)
            {
                LastAction = 6;
                attackSpell = spellNum;
                LastTarget = transform;
            }
            else if (Attacked && spellNum < 20 && LastTarget)
            {
                LastAction = 6;
                ThisLastAction = LastAction;
                // runDestination takes the target's x and z with the hero's own height, so LookAt
                // and the agent stay level.
                lastDistance = (distanceReference.position - LastTarget.position).sqrMagnitude;
                runDestination = new Vector3(LastTarget.transform.position.x, transform.position.y, LastTarget.transform.position.z);
            }
            else if (Attacked)
            {
                LastAction = 6;
                ThisLastAction = LastAction;
                if (LastTarget && LastTarget.gameObject)
                {
                    lastDistance = (distanceReference.position - LastTarget.position).sqrMagnitude;
                    runDestination = new Vector3(LastTarget.transform.position.x, transform.position.y, LastTarget.transform.position.z);
                }
                else
                {
                    // Without a live LastTarget the distance is set to 0, which counts as in reach
                    // for Update's 2.9 test.
                    lastDistance = 0;
                }
            }
            else if (!Attacked)
            {
                LastAction = 6;
                ThisLastAction = LastAction;
                runDestination = transform.position;
            }
        }
        else
        {
            if (spellNum < 20 && Attacked)
            {
                LastAction = 6;
                TargetArea.SetTarget(Attacked);
                ThisLastAction = LastAction;
                lastDistance = (distanceReference.position - LastTarget.position).sqrMagnitude;
                runDestination = new Vector3(LastTarget.transform.position.x, transform.position.y, LastTarget.transform.position.z);
            }
        }

        externalRunTo = 1;
    }
    /// <summary>
    /// Points TargetArea at a new target; takeDamages uses it to turn toward a monster that hits
    /// while a barrel is targeted.
    /// </summary>
    public void externalSwitchTarget(GameObject target)
    {
        TargetArea.SetTarget(target);
    }
    /// <summary>
    /// Shows the level-up banner for 2 seconds of scaled time.
    /// </summary>
    IEnumerator showLevelUP(int level)
    {
        GameObject.Find("ArenaMessage").GetComponent<UILabel>().text = "[FFD700]Level " + level + " ! ";
        yield return new WaitForSeconds(2f);
        GameObject.Find("ArenaMessage").GetComponent<UILabel>().text = string.Empty;
    }

    /// <summary>
    /// Shows the name of dungeon level 1 to 13 after 0.8 seconds and clears it 3.5 seconds later;
    /// other numbers show only the Entering prefix.
    /// </summary>
    IEnumerator showDungeon(int level)
    {
        string myText = "Entering\n[4169E1]";

        if (level == 1)
        {
            myText += "Hero's landing";
        }
        else if (level == 2)
        {
            myText += "Jail of Perdition";
        }
        else if (level == 3)
        {
            myText += "House of Slaughtering";
        }
        else if (level == 4)
        {
            myText += "Cursed throneroom";
        }
        else if (level == 5)
        {
            myText += "Forgotten entrance";
        }
        else if (level == 6)
        {
            myText += "Worker's Alley";
        }
        else if (level == 7)
        {
            myText += "Road to Old Temple";
        }
        else if (level == 8)
        {
            myText += "Pit to mines of Despair";
        }
        else if (level == 9)
        {
            myText += "Mines entrance";
        }
        else if (level == 10)
        {
            myText += "Abandonned tunnels";
        }
        else if (level == 11)
        {
            myText += "Main excavations";
        }
        else if (level == 12)
        {
            myText += "Price of Greed";
        }
        else if (level == 13)
        {
            myText += "Gate to evil";
        }

        yield return new WaitForSeconds(0.8f);
        GameObject.Find("ArenaMessage").GetComponent<UILabel>().text = myText;

        yield return new WaitForSeconds(3.5f);
        // The banner object is looked up again with a check, as it may be gone by then.
        if(GameObject.Find("ArenaMessage"))
            GameObject.Find("ArenaMessage").GetComponent<UILabel>().text = string.Empty;
    }
    /// <summary>
    /// Sets a request that the next checkEscape handles like the Escape key.
    /// </summary>
    public void OpenOptions()
    {
        ExternalOpenOptions = true;
    }

    /// <summary>
    /// Toggles the options window. From playerState.m_Active it opens options and pauses. From a
    /// shop state, once the interaction camera is done (cameraZoom 0), it closes the shop,
    /// re-enables the joysticks and HUD, unpauses and clears the item selection. In state -2
    /// neither branch runs.
    /// </summary>
    void checkEscape()
    {
        
        if (Moga_Input.GetKeyDown(KeyCode.Escape) || ExternalOpenOptions)
        {
			// Before spawn the request is neither handled nor cleared, so an ExternalOpenOptions
			// set early stays pending until spawn.
			if( !spawned )
			{
				return;
			}
            ExternalOpenOptions = false;

            if (currentState == playerState.m_Active)
            {
                myCalc.hideWindow("all");
                myCalc.showWindow("options");
                // -2 marks a modal window, and checkClick and the action block ignore input while
                // it holds.
                currentState = -2;
                Time.timeScale = 0;
                // With on-screen joystick control, the main camera's GUILayer is turned off while
                // options are open.
                if (PlayerPrefs.GetInt("CONFIG_CONTROL") == 1)
                {
                    GameObject.Find("CAMERA_MAIN").GetComponent<GUILayer>().enabled = false;
                }
				if (myCalc.activeMap == 0)
				{
					minimap.SetMinimapEnabled(true);
				}
            }
            else if (currentState > 0 && cameraZoom == 0)
            {
                // Closing a shop brings back the joysticks and GUILayer, and rebuilds each shop's
                // floating name HUD that switchState destroyed, if its object exists.
                myCalc.staticPanel(false);

                if (PlayerPrefs.GetInt("CONFIG_CONTROL") == 1)
                {
                    if (GameObject.Find("JoystickTouch"))
                        GameObject.Find("JoystickTouch").GetComponent<JoystickCircle>().enabled = true;

                    if (GameObject.Find("JoystickWeb"))
                        GameObject.Find("JoystickWeb").GetComponent<JoystickCircleForWeb>().enabled = true;
                }

                if (PlayerPrefs.GetInt("CONFIG_CONTROL") == 1)
                {
                    GameObject.Find("CAMERA_MAIN").GetComponent<GUILayer>().enabled = true;
                }
                myCalc.hideWindow("all");
                myCalc.showWindow("main");
                if (GameObject.Find("AREA_BACK"))
                    GameObject.Find("AREA_BACK").GetComponent<area_back>().createHUD();
                if (GameObject.Find("SHOP_STASH"))
                    GameObject.Find("SHOP_STASH").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_POTION"))
                    GameObject.Find("SHOP_POTION").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_RANDOM"))
                    GameObject.Find("SHOP_RANDOM").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_SORCERER"))
                    GameObject.Find("SHOP_SORCERER").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_ARMORER"))
                    GameObject.Find("SHOP_ARMORER").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_ARENA"))
                    GameObject.Find("SHOP_ARENA").GetComponent<merchant_name>().createHUD();
                if (GameObject.Find("SHOP_ENCHANT"))
                    GameObject.Find("SHOP_ENCHANT").GetComponent<merchant_name>().createHUD();

                // The HP and MP bars are shown again.
                GameObject.Find("HP_Base").GetComponent<UISprite>().enabled = true;
                GameObject.Find("HP_Current").GetComponent<UISprite>().enabled = true;
                GameObject.Find("MP_Base").GetComponent<UISprite>().enabled = true;
                GameObject.Find("MP_Current").GetComponent<UISprite>().enabled = true;
				
				if (myCalc.activeMap == 0)
				{
					minimap.SetMinimapEnabled(true);
				}
                myCalc.showWindow("main");
                currentState = playerState.m_Active;
                Time.timeScale = 1;
                // The item selection is cleared and both selection highlights are hidden.
                myCalc.activeItemFamily = 0;
                myCalc.activeItem = 0;
                GameObject.Find("INVENTORY_ACTIVE").GetComponent<UISprite>().enabled = false;
                GameObject.Find("MERCHANT_ACTIVE").GetComponent<UISprite>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Turns this frame's input into an action. A queued externalSpell request is applied first;
    /// otherwise a mouse press or a touch that began outside the UI casts a ray from the main
    /// camera. Each hit is then matched by object name and attackSpell range to set LastAction,
    /// LastTarget, runDestination and runTo. It must run before initDeplacement, which consumes
    /// runTo.
    /// </summary>
    void checkClick()
    {
        runTo = 0;
        ThisLastAction = 0;

        // A queued request with a target: melee skills walk toward it unless it is already within
        // 1 unit (squared distance under 1), and anything that does not walk stops the agent.
        if (externalRunTo != 0 && Attacked)
        {
            ThisLastAction = LastAction;
            LastTarget = Attacked.transform;
            if (attackSpell < 20)
            {
                runTo = 1;
            }
            Vector3 distanceMove = LastTarget.position - transform.position;
            if (distanceMove.sqrMagnitude < 1f)
            {
                runTo = 0;
            }
            if (runTo == 0)
            {
                navigationAgent.Stop();
                navigationAgent.ResetPath();
            }
        }
        // For any skill outside 30 to 40, a pending attack without a target is dropped; rituals
        // may stay queued with no target.
        if (attackSpell < 30 || attackSpell > 40)
        {
            if (LastAction == 6 || ThisLastAction == 6)
            {
                if (!Attacked || Attacked == null)
                {
                    LastAction = 0;
                    ThisLastAction = 0;
                }
            }
        }
        clicked = false;
        // Mouse and touch are read only when no external request was queued this frame and the
        // hero is active.
        if (externalRunTo == 0)
        {
            if (currentState == playerState.m_Active)
            {
                
                if (Moga_Input.GetMouseButtonDown(0))
				{
					bool myGUI = false;
                    // A ray from the GUI camera that hits any collider means the press landed on
                    // UI, so it does not reach the world.
                    testray = GUICamera.ScreenPointToRay(Moga_Input.mousePosition);
					testhit = Physics.RaycastAll(testray);
					foreach (RaycastHit hit2 in testhit)
					{
						if (hit2.collider != null)
						{
							myGUI = true;
						}
					}
					
                    if (!myGUI)
                    {
                        clicked = true;
                        ray = interactCam[ActiveCamera].ScreenPointToRay(Moga_Input.mousePosition);
                    }
                }

                // Every touch that began this frame is tested the same way; when several began,
                // the last one outside the UI sets the ray.
                if(Moga_Input.touchCount>0)
				{
                    foreach (Touch theTouch in Moga_Input.touches)
                    {
                        if (theTouch.phase == TouchPhase.Began)
                        {
							bool myGUI2 = false;
                            testray = GUICamera.ScreenPointToRay(theTouch.position);
							testhit = Physics.RaycastAll(testray);
							foreach (RaycastHit hit2 in testhit)
							{
								if (hit2.collider != null)
								{
									myGUI2 = true;
								}
							}
							
                            if (!myGUI2)
                            {
                                clicked = true;
                                ray = interactCam[ActiveCamera].ScreenPointToRay(theTouch.position);
                            }
                        }
                    }
                }


            }
        }
        externalRunTo = 0;
        if (clicked)
        {
            // Every hit along the ray is examined. Physics.RaycastAll does not sort hits by
            // distance, and later matches overwrite earlier ones.
            hits = Physics.RaycastAll(ray);
            foreach (RaycastHit hit in hits)
            {
                hitObjectName = hit.transform.gameObject.name;
                if (currentState == playerState.m_Active)
                {
                    bool Attacking = false;
                    // An object counts as attackable only when its GameObject is named exactly
                    // monster.
                    if (hitObjectName == "monster")
                        Attacking = true;
                    
                    // Clicking the hero with a ritual selected and off cooldown queues the ritual
                    // on the hero itself.
                    if (hitObjectName == "Hero" && callBackSpells <= 0 && attackSpell > 30 && attackSpell < 40)
                    {
                        LastAction = 6;
                        LastTarget = hit.transform;
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        ThisLastAction = LastAction;
                    }
                    else if (Attacking && attackSpell < 21 && attackSpell > 0)
                    {
                        LastAction = 6;
                        TargetArea.SetTarget(hit.transform.gameObject);
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        runTo = 1;
                        ThisLastAction = LastAction;
                    }
                    else if (Attacking && (attackSpell < 31 || attackSpell > 39) && attackSpell > 0)
                    {
                        if (callBackSpells > 0)
                        {
                            LastAction = 0;
                            runTo = 0;
                        }
                        else
                        {
                            LastAction = 6;
                            TargetArea.SetTarget(hit.transform.gameObject);
                            runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                            ThisLastAction = LastAction;
                        }
                    }
                    else if (Attacking && (attackSpell > 30 && attackSpell < 40) && attackSpell > 0)
                    {
                        LastAction = 0;
                        runTo = 0;
                    }
                    else if (Attacking && attackSpell == 0)
                    {
                        LastAction = 0;
                        runTo = 0;
                        TargetArea.SetTarget(hit.transform.gameObject);
                    }
                    else if (hitObjectName == "INTERACT_BOOK")
                    {
                        LastAction = 7;
                        LastTarget = hit.transform;
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        ThisLastAction = LastAction;
                        runTo = 1;
                    }
                    else if (hitObjectName == "INTERACT_CHEST")
                    {
                        LastAction = 7;
                        LastTarget = hit.transform;
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        ThisLastAction = LastAction;
                        runTo = 1;
                    }
                    else if (hitObjectName.Contains( "loot" ) && ThisLastAction != 6)
                    {
                        LastAction = 7;
                        LastTarget = hit.transform;
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        ThisLastAction = LastAction;
                        runTo = 1;
                    }
                    else if (hitObjectName == "floor" && Joymode == 0 && ThisLastAction == 0)
                    {
                        runTo = 1;
                        ThisLastAction = 0;
                        LastAction = 0;
                        runDestination = new Vector3(hit.point.x, transform.position.y, hit.point.z);
                        if (callBackSpells > 0)
                            toAnimate.Stop();
                    }
                }
            }
            // A click that produced no action clears the pending one, so clicking non-actionable
            // ground cancels a queued attack.
            if( ThisLastAction == 0 )
            {
                LastAction = 0;
            }
		}
    }


    /// <summary>
    /// Sends the agent to runDestination when checkClick asked for a walk. Plain moves and
    /// interactions always walk, and attacks walk only with melee skills (below 21).
    /// </summary>
    void initDeplacement()
    {
        if (runTo == 1)
        {
            if (LastAction != 6 || attackSpell < 21)
            {
                transform.LookAt(runDestination);
                if (LastAction == 6)
                {
                    // Attacks stop 0.5 units short of the click point; plain walks and
                    // interactions go all the way.
                    navigationAgent.stoppingDistance = 0.5f;
                }
                else
                {
                    navigationAgent.stoppingDistance = 0f;
                }
                // In town the speed is a flat 5; elsewhere it is 2.9 × aniSpeed, capped at 5. With
                // aniSpeed clamped to 1.45 in Update this gives at most 4.205, and a stun halves
                // it.
                if (myCalc.CurrentLevel == 0 && !myCalc.arena)
                {
                    navigationAgent.speed = 5;
                }
                else
                {
                    navigationAgent.speed = 2.90f * myCalc.aniSpeed;
                    if (navigationAgent.speed > 5.0f)
                        navigationAgent.speed = 5.0f;
                }
                // Setting a destination is skipped while the agent is disabled.
                if (navigationAgent && navigationAgent.enabled)
                {
                    navigationAgent.destination = runDestination;
                }
            }
        }
    }
    /// <summary>
    /// Copies the controller manager's connection state into isConnectedMoga.
    /// </summary>
    private void TestMoga()
    {
        if (mogaControllerManager.isControllerConnected())
        {
            isConnectedMoga = true;
        }
        else
        {
            isConnectedMoga = false;
        }
    }
    
	/// <summary>
	/// Per-frame driver. Order matters: controller buttons are polled even before spawn; then
	/// timers, boosts and debuffs tick, locomotion is blended, checkEscape, checkClick and
	/// initDeplacement turn input into actions, stick movement is applied and the camera follows.
	/// Last, the queued action runs if the cooldown allows.
	/// </summary>
	void Update () 
	{
        // aniSpeed is recomputed from myCalc.gps() every frame before the clamp and stun halving
        // below, so the halving never compounds across frames. A gps() of 100 gives 3.2, which the
        // clamp cuts to 1.45.
        float aniSpeedUpToAgility = 1.2f + ((myCalc.gps() / 100) * 2);
        
        joyspell0 = false;
        joyspell1 = false;
        joyspell2 = false;
        joyspell3 = false;
        joypotion1 = false;
        joypotion2 = false;
        joyswitchTarget = false;
        
        if (myCalc.aniSpeed != aniSpeedUpToAgility)
        {
            myCalc.aniSpeed = aniSpeedUpToAgility;
        }
        
        
        // Controller buttons: 6 to 9 the four spells, 11 and 10 the two potions, 1 options, 0 or
        // 12 switch target, and 2, 5, 3 and 4 the character, backpack, spellbook and quest panels.
        // Keys act on release and only in playerState.m_Active.
        if (isConnectedMoga && currentState == playerState.m_Active)
        {
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button6))
            {
                joyspell0 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button7))
            {
                joyspell1 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button8))
            {
                joyspell2 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button9))
            {
                joyspell3 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button11))
            {
                joypotion1 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button10))
            {
                joypotion2 = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button1))
            {
                ExternalOpenOptions = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button0) || Moga_Input.GetKeyUp(KeyCode.Joystick1Button12))
            {
                joyswitchTarget = true;
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button2))
            {
                GameObject.Find("BUTTON_CHARACTER").GetComponent<openInventory>().activateMe();
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button5))
            {
                GameObject.Find("BUTTON_BACKPACK").GetComponent<openInventory>().activateMe();
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button3))
            {
                GameObject.Find("BUTTON_SPELLBOOK").GetComponent<openInventory>().activateMe();
            }
            if (Moga_Input.GetKeyUp(KeyCode.Joystick1Button4))
            {
                GameObject.Find("BUTTON_QUESTS").GetComponent<openInventory>().activateMe();
            }
        }
		
		// Nothing below runs before spawn or during a level change.
		if( zoned || !spawned )
		{
			return;
		}

        // Each countdown only decreases while positive, so it rests at or slightly below 0 after
        // expiring, and the < 0 and <= 0 checks elsewhere treat it as ready.
        if (callbackInvFull > 0)
            callbackInvFull -= Time.deltaTime;

        if (callBackSpells > 0)
            callBackSpells -= Time.deltaTime;

        if (clickCallback > 0)
            clickCallback -= Time.deltaTime;

        if (callBackSpeak > 0)
            callBackSpeak -= Time.deltaTime;

        if (callbackAlert > 0)
            callbackAlert -= Time.deltaTime;

        if (callbackJoystick > 0)
            callbackJoystick -= Time.deltaTime;

        // A boost ends when its timer is 0 or less and its myCalc flag is still on; cancelBoost
        // clears the flag, so this fires once.
        if (BoostTimer_32 > 0)
        {
            BoostTimer_32 -= Time.deltaTime;
        }
        else
        {
            if (myCalc.BoostArmor)
            {
                cancelBoost(32);
            }
        }
         
        if (BoostTimer_33 > 0)
        {
            BoostTimer_33 -= Time.deltaTime;
        }
        else
        {
            if( myCalc.BoostDamageShield )
            {
                cancelBoost(33);
            }
        }
         
        if (BoostTimer_34 > 0)
        {
            BoostTimer_34 -= Time.deltaTime;
        }
        else
        {
            if( myCalc.BoostDamages )
            {
                cancelBoost(34);
            }
        }

        if (BoostTimer_35 > 0)
        {
            BoostTimer_35 -= Time.deltaTime;
        }
        else
        {
			if( myCalc.BoostManashield )
			{
                cancelBoost(35);
			}
            
        }
		
        if (BoostTimer_36 > 0)
        {
            BoostTimer_36 -= Time.deltaTime;
        }
        else
        {
            if( myCalc.BoostSpeed )
            {
                cancelBoost(36);
            }
            
        }
		// aniSpeed is capped at 1.45 and halved while stunned; movement speed, agent speed and
		// cooldowns all derive from it.
		if( myCalc.aniSpeed > 1.45f )
		{
			myCalc.aniSpeed = 1.45f;
		}
		if( myCalc.isStun )
		{
			myCalc.aniSpeed = myCalc.aniSpeed / 2.0f;
		}

        // Debufs timers

        if (DebufTimer_1 > 0)
        {
            DebufTimer_1 -= Time.deltaTime;
        }
        else if (myCalc.isPoisonned)
        {
            cancelDebuf(1);
        }

        if (DebufTimer_2 > 0)
        {
            DebufTimer_2 -= Time.deltaTime;
        }
        else if (myCalc.isBurning)
        {
            cancelDebuf(2);
        }

        if (DebufTimer_3 > 0)
        {
            DebufTimer_3 -= Time.deltaTime;
        }
        else if (myCalc.isStun)
        {
            cancelDebuf(3);
        }


        // playTime accumulates scaled time while spawned and not changing level.
        playTime += Time.deltaTime;

		idle = 1.0f;
		walk = 0.0f;
		run = 0.0f;
		// Any change in position since last frame counts as walking, whether it came from the
		// agent, the CharacterController or a teleport.
		DifferenceLocation = CurrentLocation - transform.position ;
		if (DifferenceLocation.sqrMagnitude>0.000f)
		{
			walk = 1.0f;
		}
		
		CurrentLocation = transform.position ;
		
		// The run clip takes over above a getPlayerSpeed of 70, and always when moving in town.
		if( walk > 0.0f && myCalc.getPlayerSpeed() > 70 )
		{
			run = 5.0f;
		}
		
		
		if( myCalc.CurrentLevel == 0 && !myCalc.arena)
		{
			if( walk > 0.0f )
			{
				run = 5.0f;
			}
		}

		// Locomotion blending stops once currentState is -10, the death state set by playerDead.
		if( currentState != -10 )
		{
			toAnimate.Blend("idleSword", idle, 0.1f);
			toAnimate.Blend("walkSword", walk, 0.1f);
			toAnimate.Blend("runSword", run, 0.1f);
		}
		
		// Input runs after animation and before stick movement, so a stick push in the same frame
		// overrides a click walk.
		checkEscape ();
		checkClick ();
		initDeplacement();
		
	    if (isConnectedMoga)
        {
            // Dead zone of 0.3 on each axis. The vertical axis drives x and the horizontal axis
            // drives z; the vector is normalised, scaled to 2.9 × aniSpeed units per second and
            // rotated 45 degrees about the vertical axis.
            if (Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical) < -0.3f || Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical) > 0.3f || Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal) < -0.3f || Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal) > 0.3f)
            {
                if (Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical) < -0.3f)
                {
                    movement.x = Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical);
                }
                else if (Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical) > 0.3f)
                {
                    movement.x = Moga_Input.GetAxis(mogaControllerManager.p1AxisVertical);
                }
                if (Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal) < -0.3f)
                {
                    movement.z = Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal);
                }
                else if (Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal) > 0.3f)
                {
                    movement.z = Moga_Input.GetAxis(mogaControllerManager.p1AxisHorizontal);
                }
                movement.y = 0.0f;
                movement.Normalize();
                movement *= 2.90f * myCalc.aniSpeed;
                movement = Quaternion.Euler(0, 45.0f, 0) * movement;
                movement.y = 0.0f;
            }
            else
            {
                movement = Vector3.zero;
            }
            // Stick movement is locked for 0.3 seconds after each cast (callbackJoystick). Moving
            // cancels any agent path and pending click walk, then moves through the
            // CharacterController for this frame. Unlike the touch branch, this one does not check
            // currentState.
            if (movement.sqrMagnitude > 0 && callbackJoystick < 0)
            {
                externalRunTo = 0;
                runTo = 0;
                navigationAgent.enabled = true;
                if (navigationAgent)
                {
                    navigationAgent.Stop();
                    navigationAgent.ResetPath();
                }
                movement *= Time.deltaTime;
                charControler.Move(movement);
                FaceMovementDirection();
            }
        }
        else if( Joymode == 1 && currentState == playerState.m_Active )
		{
            // The on-screen joystick's angle in radians becomes a direction in the camera's frame,
            // with 0 pointing along the camera's forward. Flattening y and normalising keeps full
            // speed despite the camera's downward pitch.
            if (isWindows)
                movement = CameraPos.TransformDirection(new Vector3(Mathf.Sin(joystickSingle.outputAngleRad), 0.0f, Mathf.Cos(joystickSingle.outputAngleRad)));
            else
                movement = CameraPos.TransformDirection(new Vector3(Mathf.Sin(joystickCircle.outputAngleRad), 0.0f, Mathf.Cos(joystickCircle.outputAngleRad)));

			movement.y = 0.0f;
            movement.Normalize();
            float joystickForce = 0;
            if (!isWindows)
                joystickForce = joystickCircle.outputForce;
            else
                joystickForce = joystickSingle.outputForce;
            // The stick's force only acts as an on/off threshold at 0.05; the speed is always 2.9
            // × aniSpeed.
            if (joystickForce > 0.05f)
            {
                if (!isWindows)
                    movement *= 2.90f * myCalc.aniSpeed;
                else
                    movement *= 2.90f * myCalc.aniSpeed;
            }
            else
            {
                movement = Vector3.zero;
            }
            if (movement.sqrMagnitude > 0 && callbackJoystick < 0)
            {
                externalRunTo = 0;
                runTo = 0;
                navigationAgent.enabled = true;
                if (navigationAgent)
                {
                    navigationAgent.Stop();
                    navigationAgent.ResetPath();
                }
                movement *= Time.deltaTime;
                charControler.Move(movement);
                FaceMovementDirection();
            }
		}


        // The camera follows only while no interaction view is up (cameraZoom 0). It keeps its
        // rotation and takes an offset by preset: 0 is (+1.5, +4.95, -2.2), 1 is (+2.5, +6.95,
        // -2.5) and -1 is (+1.25, +3.7, -1.5).
        if (cameraZoom == 0)
        {
			if( CONFIG_CAMERA == 0 )
			{
				CameraPos.position = new Vector3(transform.position.x + 1.5f, 4.95f + transform.position.y, transform.position.z - 2.2f);
			}
			else if( CONFIG_CAMERA == 1 )
			{
            	CameraPos.position = new Vector3(transform.position.x + 2.5f, 6.95f + transform.position.y, transform.position.z - 2.5f);
			}
			else if( CONFIG_CAMERA == -1 )
			{
            	CameraPos.position = new Vector3(transform.position.x + 1.25f,  3.7f + transform.position.y, transform.position.z - 1.5f);
			}
        }

		if( zoned || !spawned )
		{
			return;
		}

        // Runs the queued action. Spells fire at any distance, while shop, melee and loot actions
        // wait until the squared distance is under 2.9; everything waits for callBackSpells to
        // reach 0.
        if (LastAction > 0 && currentState == playerState.m_Active)
        {

            // The distance is refreshed only while LastTarget is alive; otherwise the previous
            // value stays.
            if (LastTarget)
            {
                lastDistance = (distanceReference.position - LastTarget.position).sqrMagnitude;
            }

            if (callBackSpells <= 0)
            {
                if (LastAction == 6 && attackSpell > 20)
                {
                    bool willSpell = false;
                    int mana_used = 0;
                    // Missile spells 21 to 27: each level's MP cost comes from the matching myCalc
                    // sort*_mp method and is paid only if affordable, with the spell's own cast
                    // sound.
                    if (attackSpell > 20 && attackSpell < 30)
                    {
                        bool doSpell = false;
                        if (attackSpell == 21)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort21_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort21_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(35);
                            }
                        }
                        else if (attackSpell == 22)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort22_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort22_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(32);
                            }
                        }
                        else if (attackSpell == 23)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort23_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort23_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(28);
                            }
                        }
                        else if (attackSpell == 24)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort24_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort24_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(28);
                            }
                        }
                        else if (attackSpell == 25)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort25_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort25_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(39);
                            }
                        }
                        else if (attackSpell == 26)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort26_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort26_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(26);
                            }
                        }
                        else if (attackSpell == 27)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort27_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort27_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(27);
                            }
                        }
                        if (doSpell)
                        {
                            // Cooldown is 2 - aniSpeed: 0.8 seconds at aniSpeed 1.2, 0.55 at the
                            // 1.45 cap, and 1.4 when a stun halves 1.2 to 0.6.
                            callBackSpells = 2f - myCalc.aniSpeed;
							callbackJoystick = 0.3f;
                            LastAction = 0;
                            transform.LookAt(runDestination);
                            toAnimate["spell_cast_1"].speed = 1.8f;
                            toAnimate.Stop();
                            toAnimate.Play("spell_cast_1");
                            string missile = string.Empty;
                            string thepool = string.Empty;
                            if (attackSpell == 21)
                            {
                                missile = "1_light_missile";
                            }
                            else if (attackSpell == 22)
                            {
                                missile = "2_acid_bolt";
                            }
                            else if (attackSpell == 23)
                            {
                                missile = "3_arcane_missile";
                            }
                            else if (attackSpell == 24)
                            {
                                missile = "4_insect_swarm";
                            }
                            else if (attackSpell == 25)
                            {
                                missile = "5_chaos_orb";
                            }
                            else if (attackSpell == 26)
                            {
                                missile = "6_holly_missile";
                            }
                            else if (attackSpell == 27)
                            {
                                missile = "7_rainbow_missile";
                            }
                            // Missiles come from the magicLow pool at the hero's feet, aimed 0.3
                            // above the target or along the hero's facing, and receive myCalc and
                            // the spell level.
                            thepool = "magicLow";
                            Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
                            missileSpawn.transform.position = transform.position;
                            if (Attacked)
                            {
                                missileSpawn.LookAt(new Vector3(Attacked.transform.position.x, (Attacked.transform.position.y) + 0.3f, Attacked.transform.position.z));
                            }
                            else
                            {
                                missileSpawn.eulerAngles = transform.eulerAngles;
                            }
                            missileForward missileScript = missileSpawn.GetComponent<missileForward>();
                            missileScript.myCalc = myCalc;
                            missileScript.level = myCalc.PlayerSpells[attackSpell];
                            myCalc.RefreshHPMP();
                        }
                        else
                        {
                            // Without enough MP: a random complaint sound from 6 to 9, a throttled
                            // no-mana message, and the action is dropped.
                            PlaySound(Random.Range(6, 10));
                            alertNomana();
                            LastAction = 0;
                        }
                    }
                    // Elemental spells 41 to 47 follow the missile-spell pattern but play
                    // spell_cast_3 and may spawn several projectiles.
                    if (attackSpell > 40 && attackSpell < 50)
                    {
                        bool doSpell = false;
                        if (attackSpell == 41)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort41_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort41_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(28);
                            }
                        }
                        else if (attackSpell == 42)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort42_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort42_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(27);
                            }
                        }
                        else if (attackSpell == 43)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort43_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort43_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(30);
                            }
                        }
                        else if (attackSpell == 44)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort44_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort44_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(29);
                            }
                        }
                        else if (attackSpell == 45)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort45_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort45_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(27);
                                // Spell 45 stuns and damages the current target at once, with
                                // stuntime ceil(1.2L): 4 at L 3.
                                if (Attacked)
                                {
                                    CibleToHurt.istun = true;
                                    CibleToHurt.stuntime = Mathf.Ceil(myCalc.PlayerSpells[attackSpell] * 1.2f);
                                    CibleToHurt.takeDamages(myCalc.sort45_damages(myCalc.PlayerSpells[attackSpell], 0));
                                }
                            }
                        }
                        else if (attackSpell == 46)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort46_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort46_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(32);
                            }
                        }
                        else if (attackSpell == 47)
                        {
                            if (myCalc.CurrentPlayerMP >= myCalc.sort47_mp(myCalc.PlayerSpells[attackSpell]))
                            {
                                myCalc.CurrentPlayerMP -= myCalc.sort47_mp(myCalc.PlayerSpells[attackSpell]);
                                doSpell = true;
                                PlaySound(28);
                            }
                        }
                        if (doSpell)
                        {
							callbackJoystick = 0.3f;
                            transform.LookAt(runDestination);
                            toAnimate["spell_cast_3"].speed = 1.8f;
                            toAnimate.Stop();
                            toAnimate.Play("spell_cast_3");
                            // Spell 41 fires a second spark 0.5 seconds later through secondSpark.
                            if (attackSpell == 41)
                            {
                                StartCoroutine(secondSpark());
                            }
                            // Spells 41, 43, 46 and 47 send one projectile from the elementalLow
                            // pool, spawned 0.3 above the hero and aimed at runDestination raised
                            // by 0.3.
                            if (attackSpell != 45 && attackSpell != 44 && attackSpell != 42)
                            {
                                string missile = "1_firespark";
                                if (attackSpell == 43)
                                {
                                    missile = "3_fireball";
                                }
                                else if (attackSpell == 46)
                                {
                                    missile = "6_iceball";
                                }
                                else if (attackSpell == 47)
                                {
                                    missile = "7_nature_ball";
                                }
                                string thepool = "elementalLow";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
                                missileSpawn.transform.position = new Vector3(transform.position.x, 0.3f + transform.position.y, transform.position.z);
                                if (Attacked)
                                {
                                    missileSpawn.LookAt(new Vector3(runDestination.x, runDestination.y + 0.3f, runDestination.z));
                                }
                                else
                                {
                                    missileSpawn.eulerAngles = transform.eulerAngles;
                                }
                                missileForward missileScript = missileSpawn.GetComponent<missileForward>();
                                missileScript.myCalc = myCalc;
                                missileScript.level = myCalc.PlayerSpells[attackSpell];
                            }
                            else if (attackSpell == 42)
                            {
                                string missile = "2_lightningbolt";
                                string thepool = "elementalLow";
                                // Lightning bolts by level: 1 below level 5, 2 at 5 to 9, 3 at 10
                                // to 14, 4 at 15 to 19 and 5 from 20 up.
                                int iterations;
                                if (myCalc.PlayerSpells[42] < 5)
                                {
                                    iterations = 1;
                                }
                                else if (myCalc.PlayerSpells[42] < 10)
                                {
                                    iterations = 2;
                                }
                                else if (myCalc.PlayerSpells[42] < 15)
                                {
                                    iterations = 3;
                                }
                                else if (myCalc.PlayerSpells[42] < 20)
                                {
                                    iterations = 4;
                                }
                                else
                                {
                                    iterations = 5;
                                }
                                for (int i = 0; i < iterations; i++)
                                {
                                    Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
                                    missileSpawn.transform.position = new Vector3(transform.position.x, 0.3f + transform.position.y, transform.position.z);
                                    if (Attacked)
                                    {
                                        missileSpawn.LookAt(new Vector3(runDestination.x, runDestination.y + 0.3f, runDestination.z));
                                    }
                                    else
                                    {
                                        missileSpawn.eulerAngles = transform.eulerAngles;
                                    }
                                    // Extra bolts fan out from the aim: the second 20 degrees one
                                    // way, the third 20 the other, then 40 each way.
                                    if (i == 1)
                                    {
                                        missileSpawn.eulerAngles = new Vector3(missileSpawn.eulerAngles.x, missileSpawn.eulerAngles.y - 20, missileSpawn.eulerAngles.z);
                                    }
                                    if (i == 2)
                                    {
                                        missileSpawn.eulerAngles = new Vector3(missileSpawn.eulerAngles.x, missileSpawn.eulerAngles.y + 20, missileSpawn.eulerAngles.z);
                                    }
                                    if (i == 3)
                                    {
                                        missileSpawn.eulerAngles = new Vector3(missileSpawn.eulerAngles.x, missileSpawn.eulerAngles.y - 40, missileSpawn.eulerAngles.z);
                                    }
                                    if (i == 4)
                                    {
                                        missileSpawn.eulerAngles = new Vector3(missileSpawn.eulerAngles.x, missileSpawn.eulerAngles.y + 40, missileSpawn.eulerAngles.z);
                                    }
                                    missileForward missileScript = missileSpawn.GetComponent<missileForward>();
                                    missileScript.myCalc = myCalc;
                                    missileScript.level = myCalc.PlayerSpells[attackSpell];
                                }
                            }
                            else if (attackSpell == 44)
                            {
                                // Spell 44 sends 12 bolts at 30-degree steps of world yaw (0 to
                                // 330), regardless of the target.
                                for (int i = 0; i < 360; i += 30)
                                {
                                    string missile = "4_chaos_bolt";
                                    string thepool = "elementalLow";
                                    Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
                                    missileSpawn.transform.position = new Vector3(transform.position.x, 0.3f + transform.position.y, transform.position.z);
                                    missileSpawn.eulerAngles = new Vector3(0f, i, 0f);
                                    missileForward missileScript = missileSpawn.GetComponent<missileForward>();
                                    missileScript.myCalc = myCalc;
                                    missileScript.level = myCalc.PlayerSpells[attackSpell];
                                }
                            }
                            else
                            {
                                // Spell 45's thunder appears 1.5 above runDestination, and only
                                // when there is a target.
                                if (Attacked)
                                {
                                    string missile = "5_thunder";
                                    string thepool = "elementalLow";
                                    Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
                                    missileSpawn.transform.position = new Vector3(runDestination.x, runDestination.y + 1.5f, runDestination.z);
                                    missileForward missileScript = missileSpawn.GetComponent<missileForward>();
                                    missileScript.myCalc = myCalc;
                                    missileScript.level = myCalc.PlayerSpells[attackSpell];
                                }
                            }
                            // The cooldown is set after spawning; the 0.3-second joystick lock was
                            // set earlier.
                            callBackSpells = 2f - myCalc.aniSpeed;
                            LastAction = 0;

                            myCalc.RefreshHPMP();
                        }
                        else
                        {
                            PlaySound(Random.Range(6, 10));
                            alertNomana();
                            LastAction = 0;
                        }
                    }
                    // Rituals 31 to 37 act on the hero. Each level's MP cost is computed here, and
                    // all but the heal start a boost through changeBoost.
                    if (attackSpell > 30 && attackSpell < 40)
                    {
                        if (attackSpell == 31)
                        {
                            // Heal: cost 3 + 7(L - 1) and heal 10 + 17(L - 1), capped at PlayerHP.
                            // At L 3 it costs 17 MP and heals 44, and gainHp shows the amount
                            // before the cap.
                            mana_used = 3 + ((myCalc.PlayerSpells[31] - 1) * 7);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                int regenHP = 10 + ((myCalc.PlayerSpells[31] - 1) * 17);
                                myCalc.CurrentPlayerHP += regenHP;
                                gainHp(regenHP);
                                if (myCalc.CurrentPlayerHP > myCalc.PlayerHP)
                                {
                                    myCalc.CurrentPlayerHP = myCalc.PlayerHP;
                                }
                                myCalc.refreshPanels();
                                PlaySound(31);
                                string missileFile = "1_healing";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f, transform.position.z);
                                // Zeroing the debuff timers lets the next Update call cancelDebuf
                                // for every active debuff.
                                DebufTimer_1 = 0.0f;
                                DebufTimer_2 = 0.0f;
                                DebufTimer_3 = 0.0f;
                                myCalc.CheckMalus();
                            }
                        }
                        else if (attackSpell == 32)
                        {
                            // Armor: cost 3 + 10(L - 1) and armorBoostAmount 27L; changeBoost
                            // gives 300 + L seconds.
                            mana_used = 3 + ((myCalc.PlayerSpells[32] - 1) * 10);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.armorBoostAmount = 27 * myCalc.PlayerSpells[32];

                                PlaySound(41);
                                string missileFile = "2_armorRitual";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        else if (attackSpell == 33)
                        {
                            // Damage shield: cost 3 + 7(L - 1) and damageShieldAmount 20L.
                            mana_used = 3 + ((myCalc.PlayerSpells[33] - 1) * 7);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.damageShieldAmount = 20 * myCalc.PlayerSpells[33];

                                PlaySound(36);
                                string missileFile = "3_damageShield";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        else if (attackSpell == 34)
                        {
                            // Damage boost: cost 3 + 7(L - 1) and damagesBoostAmount 21L, which
                            // externalHit adds to the damage spread.
                            mana_used = 3 + ((myCalc.PlayerSpells[34] - 1) * 7);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.damagesBoostAmount = 21 * myCalc.PlayerSpells[34];

                                PlaySound(29);
                                string missileFile = "4_damageBoost";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        else if (attackSpell == 35)
                        {
                            // Mana shield: cost 10 + 10(L - 1) and manaShieldAmount 3L;
                            // takeDamages and magicDamages move that percentage of each hit onto
                            // MP. Its effect spawns 1.25 above the hero, the others near the
                            // ground.
                            mana_used = 10 + ((myCalc.PlayerSpells[35] - 1) * 10);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.manaShieldAmount = 3 * myCalc.PlayerSpells[35];

                                PlaySound(35);
                                string missileFile = "5_manashield";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 1.25f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        else if (attackSpell == 36)
                        {
                            // Speed: cost 3 + 8(L - 1) and speedBoostAmount 9L.
                            mana_used = 3 + ((myCalc.PlayerSpells[36] - 1) * 8);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.speedBoostAmount = 9 * myCalc.PlayerSpells[36];

                                PlaySound(26);
                                string missileFile = "6_speedboost";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.06f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        else if (attackSpell == 37)
                        {
                            // Wind: cost 3 + 19(L - 1), speed 12L and damage 24L. changeBoost(37)
                            // turns on both the speed and damage boosts for 200 + L seconds; at L
                            // 2 it costs 22 MP.
                            mana_used = 3 + ((myCalc.PlayerSpells[37] - 1) * 19);
                            if (myCalc.CurrentPlayerMP >= mana_used)
                            {
                                willSpell = true;
                                myCalc.CurrentPlayerMP -= mana_used;

                                myCalc.speedBoostAmount = 12 * myCalc.PlayerSpells[37];
                                myCalc.damagesBoostAmount = 24 * myCalc.PlayerSpells[37];

                                PlaySound(28);
                                string missileFile = "7_windboost";
                                string thepool = "Rituals";
                                Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missileFile, transform);
                                missileSpawn.transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f, transform.position.z);
                                changeBoost(attackSpell);
                            }
                        }
                        // A successful ritual stops the agent, adds the pentagram effect and sets
                        // the cooldown, halved for the heal: 0.4 seconds at aniSpeed 1.2. Every
                        // ritual except the heal also calls runMe on the SPELLCAST0 button's
                        // selectSpell.
                        if (willSpell)
                        {
                            if (attackSpell != 31)
                                mainAttackButton.runMe();
							callbackJoystick = 0.3f;
                            toAnimate["spell_cast_2"].speed = 1.8f;
                            toAnimate.Stop();
                            toAnimate.Play("spell_cast_2");
                            navigationAgent.Stop();
                            navigationAgent.ResetPath();
                            incantation();
                            callBackSpells = 2f - myCalc.aniSpeed;
                            if (attackSpell == 31)
                            {
                                callBackSpells = callBackSpells / 2;
                            }
                            LastAction = 0;
                            myCalc.RefreshHPMP();
                        }
                        else
                        {
                            PlaySound(Random.Range(6, 10));
                            alertNomana();
                            LastAction = 0;
                        }

                        // After any ritual attempt, a target not named monster is dropped along
                        // with the pending action.
                        if (Attacked && Attacked.name != "monster")
                        {
                            LastAction = 0;
                            LastTarget = null;
                            Attacked = null;
                            CibleToHurt = null;
                        }
                    }
                }
				
				// Squared reach of 2.9, about 1.70 units from distanceReference.
				if( lastDistance < 2.9f )
				{
		            if (LastAction > 0)
		            {
		                // Shop codes open their view through switchState.
		                if (LastAction < 6 || LastAction == 8 || LastAction == 9)
		                {
		                    switchState(LastAction);
		                    LastAction = 0;
		                }
		                else if (LastAction == 6 && Attacked)
		                {
		                    // Melee in reach: the agent stops and the skill's MP cost is checked.
		                    // Strikes 11 and 16 are free.
		                    navigationAgent.Stop();
		                    navigationAgent.ResetPath();
		                    externalRunTo = 0;
		                    runTo = 0;
		                    bool willAttack = false;
		                    int manaCost = 0;
		                    if (attackSpell == 11)
		                    {
		                        willAttack = true;
		                    }
		                    else if (attackSpell == 12)
		                    {
		                        // Costs: 12 and 13 take 5 + 3(L - 1), 14 takes 2 + 2(L - 1) and
		                        // grants the 12 + L second speed boost, and 15 takes 5 + 4(L - 1).
		                        // At L 4 that is 14, 14, 8 and 17 MP.
		                        manaCost = 5 + ((myCalc.PlayerSpells[12] - 1) * 3);
		                        if (myCalc.CurrentPlayerMP >= manaCost)
		                        {
		                            myCalc.CurrentPlayerMP -= manaCost;
		                            willAttack = true;
		                        }
		                    }
		                    else if (attackSpell == 13)
		                    {
		                        manaCost = 5 + ((myCalc.PlayerSpells[13] - 1) * 3);
		                        if (myCalc.CurrentPlayerMP >= manaCost)
		                        {
		                            myCalc.CurrentPlayerMP -= manaCost;
		                            willAttack = true;
		                        }
		                    }
		                    else if (attackSpell == 14)
		                    {
		                        manaCost = 2 + ((myCalc.PlayerSpells[14] - 1) * 2);
		                        if (myCalc.CurrentPlayerMP >= manaCost)
		                        {
		                            myCalc.CurrentPlayerMP -= manaCost;
		                            willAttack = true;
		                            myCalc.speedBoostAmount = 10 * myCalc.PlayerSpells[14];
		                            timedBoost(36, 12 + (1 * myCalc.PlayerSpells[14]));
		                        }
		                    }
		                    else if (attackSpell == 15)
		                    {
		                        manaCost = 5 + ((myCalc.PlayerSpells[15] - 1) * 4);
		                        if (myCalc.CurrentPlayerMP >= manaCost)
		                        {
		                            myCalc.CurrentPlayerMP -= manaCost;
		                            willAttack = true;
		                        }
		                    }
		                    else if (attackSpell == 16)
		                    {
		                        manaCost = 0;
		                        willAttack = true;
		                    }
		                    else if (attackSpell == 17)
		                    {
		                        // 10 + 5(L-1): level 1 costs 10, level 2 costs 15 and level 3 costs
		                        // 20.
		                        manaCost = 10 + ((myCalc.PlayerSpells[17] - 1) * 5);
		                        if (myCalc.CurrentPlayerMP >= manaCost)
		                        {
		                            myCalc.CurrentPlayerMP -= manaCost;
		                            willAttack = true;
		                        }
		                    }
		                    // A paid strike arms myAttackCollider with the skill number, turns
		                    // toward LastTarget, blends one of swordStrike1 to 4 at 1.8 speed over
		                    // locomotion, sets the cooldown and plays a swing sound from 14 to 18.
		                    // LastAction stays 6, so the strike repeats whenever the cooldown
		                    // ends, until the target's HP drops below 1 or something clears it.
		                    if (willAttack)
		                    {
								myAttackCollider.degaine(attackSpell);
								
		                        navigationAgent.enabled = false;
		                        transform.LookAt(LastTarget);
		                        navigationAgent.enabled = true;
		                        int randomAnimation = Random.Range(1, 5);
		                        toAnimate["swordStrike" + randomAnimation].speed = 1.8f;
		                        toAnimate.Blend("swordStrike" + randomAnimation, 3f, 0.1f);
		                        callBackSpells = 2f - myCalc.aniSpeed;
		                        PlaySound(Random.Range(14, 19));
                                myCalc.RefreshHPMP();
								if( CibleToHurt && CibleToHurt.HP < 1 )
								{
									LastAction = 0;
								}
		                    }
		                    else
		                    {
		                        PlaySound(Random.Range(6, 10));
		                        alertNomana();
		                        LastAction = 0;
		                    }
		                }
		                else if (LastAction == 7 && LastTarget)
		                {
		                    // Action 7 runs once: books and chests open through chestLoot.Loot,
		                    // and objects with loot in their name through lootDrop.Loot.
		                    // LastTarget then returns to the attack target if there is one.
		                    LastAction = 0;
		                    if (LastTarget.gameObject && LastTarget.gameObject.name == "INTERACT_BOOK")
		                    {
		                        LastTarget.gameObject.GetComponent<chestLoot>().Loot();
		                    }
		                    else if (LastTarget.gameObject && LastTarget.gameObject.name == "INTERACT_CHEST")
		                    {
		                        LastTarget.gameObject.GetComponent<chestLoot>().Loot();
		                    }
		                    else if (LastTarget.gameObject && LastTarget.gameObject.name.Contains( "loot" ) )
		                    {
		                        LastTarget.gameObject.GetComponent<lootDrop>().Loot();
		                    }
		                    if (Attacked)
		                    {
		                        LastTarget = Attacked.transform;
		                    }
		                }
		            }
				}
            }
        }

        // Keeps only yaw, removing any pitch or roll that LookAt toward a point at another height
        // would add.
        transform.localEulerAngles = new Vector3(0.0f, transform.localEulerAngles.y, 0.0f);
		

	}

    /// <summary>
    /// Opens the interaction view for a shop code (1 to 5, 8 or 9). It stores the code in
    /// currentState, hides the shops' floating names, sets the vendor label and greeting, parks the
    /// main camera at that shop's camera pose, and starts the coroutine that shows the window after
    /// a short delay.
    /// </summary>
    void switchState(int actionNumber)
    {
        LastAction = 0;
        myCalc.staticPanel(false);
        // cameraZoom 1 freezes the follow camera until the show coroutine resets it.
        cameraZoom = 1;
        currentState = actionNumber;
        // AREA_BACK and SHOP_RANDOM are looked up with a check; the other shop objects are used
        // without one.
        if (GameObject.Find("AREA_BACK"))
            GameObject.Find("AREA_BACK").GetComponent<area_back>().destroyHUD();
        GameObject.Find("SHOP_STASH").GetComponent<merchant_name>().destroyHUD();
        GameObject.Find("SHOP_POTION").GetComponent<merchant_name>().destroyHUD();
        if (GameObject.Find("SHOP_RANDOM"))
            GameObject.Find("SHOP_RANDOM").GetComponent<merchant_name>().destroyHUD();
        GameObject.Find("SHOP_SORCERER").GetComponent<merchant_name>().destroyHUD();
        GameObject.Find("SHOP_ARMORER").GetComponent<merchant_name>().destroyHUD();
        GameObject.Find("SHOP_ARENA").GetComponent<merchant_name>().destroyHUD();
        GameObject.Find("SHOP_ENCHANT").GetComponent<merchant_name>().destroyHUD();
        // The stash plays sound 53. Vendors 2 to 5 set their name and job labels and play one of
        // two greetings each; Random.Range(45, 47), for example, picks 45 or 46.
        if (currentState == 1)
        {
            PlaySound(53);
        }
        else if (currentState == 2)
        {
            GameObject.Find("MERCHANT_NAME").GetComponent<UILabel>().text = Localization.instance.Get("GAME_MALECHIOR");
            GameObject.Find("MERCHANT_JOB").GetComponent<UILabel>().text = Localization.instance.Get("GAME_MALECHIOR_JOB");
            PlaySound(Random.Range(45, 47));
        }
        else if (currentState == 3)
        {
            GameObject.Find("MERCHANT_NAME").GetComponent<UILabel>().text = Localization.instance.Get("GAME_RAMONIA");
            GameObject.Find("MERCHANT_JOB").GetComponent<UILabel>().text = Localization.instance.Get("GAME_RAMANIA_JOB");
            PlaySound(Random.Range(47, 49));
        }
        else if (currentState == 4)
        {
            GameObject.Find("MERCHANT_NAME").GetComponent<UILabel>().text = Localization.instance.Get("GAME_QUIRT");
            GameObject.Find("MERCHANT_JOB").GetComponent<UILabel>().text = Localization.instance.Get("GAME_QUIRT_JOB");
            PlaySound(Random.Range(49, 51));
        }
        else if (currentState == 5)
        {
            GameObject.Find("MERCHANT_NAME").GetComponent<UILabel>().text = Localization.instance.Get("GAME_SEREMONIA");
            GameObject.Find("MERCHANT_JOB").GetComponent<UILabel>().text = Localization.instance.Get("GAME_SEREMONIA_JOB");
            PlaySound(Random.Range(51, 53));
        }

        // If the camera slot is empty, as after a scene change, all camera lookups are redone.
        if (!interactCam[actionNumber])
        {
            GameObject camera = GameObject.Find("CAMERA_MAIN");
            CameraPos = camera.transform;
            if (camera) { interactCam[0] = camera.GetComponent("Camera") as Camera; }
            camOldRotation = interactCam[0].transform.eulerAngles;
            camera = GameObject.Find("STASH_CAMERA");
            if (camera) { interactCam[1] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("ARMORER_CAMERA");
            if (camera) { interactCam[2] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("POTIONS_CAMERA");
            if (camera) { interactCam[3] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("RANDOM_CAMERA");
            if (camera) { interactCam[4] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("SORCERER_CAMERA");
            if (camera) { interactCam[5] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("ARENA_CAMERA");
            if (camera) { interactCam[8] = camera.GetComponent("Camera") as Camera; }
            camera = GameObject.Find("ENCHANT_CAMERA");
            if (camera) { interactCam[9] = camera.GetComponent("Camera") as Camera; }
            CONFIG_CAMERA = PlayerPrefs.GetInt("CONFIG_CAMERA");
        }
        // The far clip plane is widened to 100 for the view; the show coroutines set it back to
        // 22.
        GameObject.Find("CAMERA_MAIN").GetComponent<Camera>().farClipPlane = 100f;
        // The main camera's position is saved before it is moved. Slot 0 then takes the shop
        // camera's position and rotation plus another culling mask, and the show coroutines
        // restore all three.
        camOldPos = interactCam[0].transform.position;
        interactCam[0].transform.position = interactCam[actionNumber].transform.position;
        interactCam[0].transform.rotation = interactCam[actionNumber].transform.rotation;
        interactCam[0].cullingMask = -1537;
        myCalc.hideWindow("all");
        // Vendors 2 to 7 trigger story page code - 1, plus pages +4 and +8 when the save's _37 or
        // _38 flag is 1.
        if (actionNumber < 8 && actionNumber > 1)
        {
            myCalc.showStory(currentState - 1);
            if (PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_37") == 1 && currentState != 1)
            {
                myCalc.showStory((currentState - 1) + 4);
            }
            if (PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_38") == 1 && currentState != 1)
            {
                myCalc.showStory((currentState - 1) + 8);
            }
        }
        clickCallback = 0.5f;
        // Codes below 8 open a market or the stash, 8 the arena master and 9 the enchanter.
        if (actionNumber < 8)
        {
            StartCoroutine(showMarket(actionNumber));
        }
        else if (actionNumber == 8)
        {
            StartCoroutine(showMaster());
        }
        else if (actionNumber == 9)
        {
            StartCoroutine(showEnchant());
        }
    }
    
    /// <summary>
    /// Starts a ritual boost: sets the myCalc flag, shows the icon and sets the timer to 300 + L
    /// seconds (305 at L 5). Boost 37 reuses the damage (34) and speed (36) boosts with 200 + L
    /// seconds each, so cancelBoost needs no case for it.
    /// </summary>
    void changeBoost(int boost)
    {
        if (boost == 32)
        {
            myCalc.BoostArmor = true;
            BOOST_32.enabled = true;
            BoostTimer_32 = 300 + myCalc.PlayerSpells[boost];
        }
        else if (boost == 33)
        {
            myCalc.BoostDamageShield = true;
            BOOST_33.enabled = true;
            BoostTimer_33 = 300 + myCalc.PlayerSpells[boost];
        }
        else if (boost == 34)
        {
            myCalc.BoostDamages = true;
            BOOST_34.enabled = true;
            BoostTimer_34 = 300 + myCalc.PlayerSpells[boost];
        }
        else if (boost == 35)
        {
            myCalc.BoostManashield = true;
            BOOST_35.enabled = true;
            BoostTimer_35 = 300 + myCalc.PlayerSpells[boost];
        }
        else if (boost == 36)
        {
            myCalc.BoostSpeed = true;
            BOOST_36.enabled = true;
            BoostTimer_36 = 300 + myCalc.PlayerSpells[boost];
        }
        else if (boost == 37)
        {
            myCalc.BoostSpeed = true;
            BOOST_36.enabled = true;
            myCalc.BoostDamages = true;
            BOOST_34.enabled = true;
            BoostTimer_36 = 200 + myCalc.PlayerSpells[boost];
            BoostTimer_34 = 200 + myCalc.PlayerSpells[boost];
        }
    }
    /// <summary>
    /// Same as changeBoost but with an explicit duration. Strike 14 uses it for a 12 + L second
    /// speed boost, which replaces the timer of any longer speed boost still running.
    /// </summary>
    void timedBoost(int boost, float timeboost)
    {
        if (boost == 32)
        {
            myCalc.BoostArmor = true;
            BOOST_32.enabled = true;
            BoostTimer_32 = timeboost;
        }
        else if (boost == 33)
        {
            myCalc.BoostDamageShield = true;
            BOOST_33.enabled = true;
            BoostTimer_33 =timeboost;
        }
        else if (boost == 34)
        {
            myCalc.BoostDamages = true;
            BOOST_34.enabled = true;
            BoostTimer_34 = timeboost;
        }
        else if (boost == 35)
        {
            myCalc.BoostManashield = true;
            BOOST_35.enabled = true;
            BoostTimer_35 = timeboost;
        }
        else if (boost == 36)
        {
            myCalc.BoostSpeed = true;
            BOOST_36.enabled = true;
            BoostTimer_36 = timeboost;
        }
        else if (boost == 37)
        {
            myCalc.BoostSpeed = true;
            BOOST_36.enabled = true;
            myCalc.BoostDamages = true;
            BOOST_34.enabled = true;
            BoostTimer_36 = timeboost;
            BoostTimer_34 = timeboost;
        }
    }
    /// <summary>
    /// Ends a boost. The red message and sound 42 play only when the boost was active; then the
    /// icon hides and the timer goes to -1.
    /// </summary>
    void cancelBoost(int boost)
    {
        if (boost == 32)
        {
			if( myCalc.BoostArmor )
			{
	            mText.Add(Localization.instance.Get("SPELL_32"), Color.red, 0f);
	            PlaySound(42);
			}
            myCalc.BoostArmor = false;
            BOOST_32.enabled = false;
            BoostTimer_32 = -1f;
        }
        else if (boost == 33)
        {
			if( myCalc.BoostDamageShield )
			{
            	myCalc.BoostDamageShield = false;
				PlaySound(42);
				mText.Add(Localization.instance.Get("SPELL_33"), Color.red, 0);
			}
            BOOST_33.enabled = false;
            BoostTimer_33 = -1.0f;
        }
        else if (boost == 34)
        {
			if( myCalc.BoostDamages )
			{
            	myCalc.BoostDamages = false;
				PlaySound(42);
				mText.Add(Localization.instance.Get("SPELL_34"), Color.red, 0f);
			}
            BOOST_34.enabled = false;
            BoostTimer_34 = -1f;
        }
        else if (boost == 35)
        {
			if( myCalc.BoostManashield )
			{
            	myCalc.BoostManashield = false;
				PlaySound(42);
				mText.Add(Localization.instance.Get("SPELL_35"), Color.red, 0);
			}
            BOOST_35.enabled = false;
            BoostTimer_35 = -1f;
        }
        else if (boost == 36)
        {
			if( myCalc.BoostSpeed )
			{
            	myCalc.BoostSpeed = false;
				PlaySound(42);
				mText.Add(Localization.instance.Get("SPELL_36"), Color.red, 0);
			}
            BOOST_36.enabled = false;
            BoostTimer_36 = -1f;
        }
    }
    /// <summary>
    /// Starts a debuff: 1 (poison) and 2 (burning) store degats in myCalc, and 3 (stun) makes
    /// Update halve aniSpeed. The timer runs for timeboost seconds, and a new call replaces the
    /// running timer and amount.
    /// </summary>
    public void timedDebuf(int debuf, float timeboost, int degats)
    {
        if (debuf == 1)
        {
            myCalc.isPoisonned = true;
            myCalc.poisonAmount = degats;
            DEBUF_1.enabled = true;
            DebufTimer_1 = timeboost;
        }
        else if (debuf == 2)
        {
            myCalc.isBurning = true;
            myCalc.burnAmount = degats;
            DEBUF_2.enabled = true;
            DebufTimer_2 = timeboost;
        }
        else if (debuf == 3)
        {
            myCalc.isStun = true;
            DEBUF_3.enabled = true;
            DebufTimer_3 = timeboost;
        }
    }
    /// <summary>
    /// Clears a debuff's flag, amount, icon and timer. Update calls it on expiry and checkRetour on
    /// respawn.
    /// </summary>
    public void cancelDebuf(int debuf)
    {
        if (debuf == 1)
        {
            myCalc.isPoisonned = false;
            myCalc.poisonAmount = 0;
            DEBUF_1.enabled = false;
            DebufTimer_1 = 0.0f;
        }
        else if (debuf == 2)
        {
            myCalc.isBurning = false;
            myCalc.burnAmount = 0;
            DEBUF_2.enabled = false;
            DebufTimer_2 = 0.0f;
        }
        else if (debuf == 3)
        {
            myCalc.isStun = false;
            DEBUF_3.enabled = false;
            DebufTimer_3 = 0.0f;
        }
    }

    /// <summary>
    /// After 0.5 seconds, returns the camera to the follow view and opens the enchant window with
    /// its controls reset: enchant and gem buttons off, the result label empty and the price shown
    /// as --.
    /// </summary>
    IEnumerator showEnchant()
    {
        yield return new WaitForSeconds(0.5f);
        myCalc.hideWindow("all");
        myCalc.staticPanel(false);
        myCalc.refreshPanels();
        GameObject.Find("FALSE_UPGRADE").GetComponent<UISprite>().enabled = false;
        GameObject.Find("ButtonEnchant").GetComponent<UIButton>().isEnabled = false;
        GameObject.Find("UPGRADE_RESULT").GetComponent<UILabel>().text = string.Empty;
        GameObject.Find("GEM_PRICE").GetComponent<UILabel>().text = "--";
        GameObject.Find("GEM_MINUS").GetComponent<UIButton>().isEnabled = false;
        GameObject.Find("GEM_PLUS").GetComponent<UIButton>().isEnabled = false;
        GameObject.Find("CAMERA_MAIN").GetComponent<Camera>().farClipPlane = 22f;
        cameraZoom = 0;
        interactCam[0].cullingMask = -513;
        interactCam[0].transform.position = camOldPos;
        interactCam[0].transform.eulerAngles = camOldRotation;
        myCalc.showWindow("upgrade");
		minimap.SetMinimapEnabled(false);
    }

    /// <summary>
    /// After 2 seconds, returns the camera, opens the arena window with four tier prices and
    /// pauses. Tier t costs floor(PlayerLevel × 1.2 × 50) × t, so at level 10 that is 600, 1200,
    /// 1800 and 2400. goArena charges by the same formula, so the two must change together.
    /// </summary>
    IEnumerator showMaster()
    {
        yield return new WaitForSeconds(2f);
        myCalc.staticPanel(false);
        myCalc.refreshPanels();
        myCalc.hideWindow("main");
        GameObject.Find("CAMERA_MAIN").GetComponent<Camera>().farClipPlane = 22f;
        cameraZoom = 0;
        interactCam[0].cullingMask = -513;
        interactCam[0].transform.position = camOldPos;
        interactCam[0].transform.eulerAngles = camOldRotation;

        int price = (int)Mathf.Floor( myCalc.PlayerLevel * 1.2f * 50f);
        if (myCalc.PlayerGold < price)
        {
            GameObject.Find("LV1Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV1") + "[FF0000] " + price;
            // A tier the player cannot afford shows a red price, and its play button is moved
            // off-screen to x -3000.
            GameObject.Find("LV1Play").transform.localPosition = new Vector3(-3000, -100, 0);
        }
        else
        {
            GameObject.Find("LV1Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV1") + " " + price;
            GameObject.Find("LV1Play").transform.localPosition = new Vector3(138, -100, 0);
        }

        price = ((int)Mathf.Floor(myCalc.PlayerLevel * 1.2f * 50f)) * 2;
        if (myCalc.PlayerGold < price)
        {
            GameObject.Find("LV2Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV2") + "[FF0000] " + price;
            GameObject.Find("LV2Play").transform.localPosition = new Vector3(-3000, -100, 0);
        }
        else
        {
            GameObject.Find("LV2Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV2") + " " + price;
            GameObject.Find("LV2Play").transform.localPosition = new Vector3(138, -100, 0);
        }

        price = ((int)Mathf.Floor(myCalc.PlayerLevel * 1.2f * 50f)) * 3;
        if (myCalc.PlayerGold < price)
        {
            GameObject.Find("LV3Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV3") + "[FF0000] " + price;
            GameObject.Find("LV3Play").transform.localPosition = new Vector3(-3000, -100, 0);
        }
        else
        {
            GameObject.Find("LV3Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV3") + " " + price;
            GameObject.Find("LV3Play").transform.localPosition = new Vector3(138, -100, 0);
        }

        price = ((int)Mathf.Floor(myCalc.PlayerLevel * 1.2f * 50f)) * 4;
        if (myCalc.PlayerGold < price)
        {
            GameObject.Find("LV4Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV4") + "[FF0000] " + price;
            GameObject.Find("LV4Play").transform.localPosition = new Vector3(-3000, -100, 0);
        }
        else
        {
            GameObject.Find("LV4Label").GetComponent<UILabel>().text = Localization.instance.Get("ARENA_LV4") + " " + price;
            GameObject.Find("LV4Play").transform.localPosition = new Vector3(138, -100, 0);
        }

        myCalc.hideWindow("main");

        myCalc.showWindow("arena");
        Time.timeScale = 0;
    }

    /// <summary>
    /// After 0.5 seconds, returns the camera, then opens the stash (state 1) or the merchant window
    /// with only the chosen vendor's list in view and wired to the shared scroll bar. Merchant code
    /// 2 is the weapons list, 3 potions, 4 random and 5 magic.
    /// </summary>
    IEnumerator showMarket(int merchant)
    {
        yield return new WaitForSeconds(0.5f);
        myCalc.hideWindow("all");
        GameObject.Find("CAMERA_MAIN").GetComponent<Camera>().farClipPlane = 22f;
        cameraZoom = 0;
        interactCam[0].cullingMask = -513;
        interactCam[0].transform.position = camOldPos;
        interactCam[0].transform.eulerAngles = camOldRotation;
		minimap.SetMinimapEnabled(false);
        
        if (currentState != 1)
        {
			myCalc.showWindow("merchant");
			GameObject merchant2 = GameObject.Find("_MERCHANT_WEAPONS");
			GameObject merchant3 = GameObject.Find("_MERCHANT_POTIONS");
			GameObject merchant4 = GameObject.Find("_MERCHANT_RANDOM");
			GameObject merchant5 = GameObject.Find("_MERCHANT_MAGIC");
			// All four lists are first moved off-screen and detached from the scroll bar, so only
			// the chosen one ends up attached.
			merchant2.transform.localPosition = new Vector3(-1000, 0, 0);
			merchant3.transform.localPosition = new Vector3(-1000, 0, 0);
			merchant4.transform.localPosition = new Vector3(-1000, 0, 0);
			merchant5.transform.localPosition = new Vector3(-1000, 0, 0);
			merchant2.GetComponent<UIDraggablePanel>().verticalScrollBar = null;
			merchant3.GetComponent<UIDraggablePanel>().verticalScrollBar = null;
			merchant4.GetComponent<UIDraggablePanel>().verticalScrollBar = null;
			merchant5.GetComponent<UIDraggablePanel>().verticalScrollBar = null;
			myCalc.refreshMerchantState();
            if (merchant == 2)
			{
                merchant2.transform.localPosition = new Vector3(-162, 250, -10);
                merchant2.GetComponent<UIDraggablePanel>().verticalScrollBar = GameObject.Find("MerchantScrollBar").GetComponent<UIScrollBar>();
                // Deactivating and reactivating the list reruns its enable logic after the move.
                merchant2.SetActive(false);
                merchant2.SetActive(true);
            }
			else if (merchant == 3)
			{
                merchant3.transform.localPosition = new Vector3(-162, 250, -10);
                merchant3.GetComponent<UIDraggablePanel>().verticalScrollBar = GameObject.Find("MerchantScrollBar").GetComponent<UIScrollBar>();
                merchant3.SetActive(false);
                merchant3.SetActive(true);
            }
			else if (merchant == 4)
			{
                merchant4.transform.localPosition = new Vector3(-162, 250, -10);
                merchant4.GetComponent<UIDraggablePanel>().verticalScrollBar = GameObject.Find("MerchantScrollBar").GetComponent<UIScrollBar>();
                // The random vendor's grid is also repositioned.
                merchant4.GetComponent<UIGrid>().Reposition();
                merchant4.SetActive(false);
                merchant4.SetActive(true);
            }
			else if (merchant == 5)
			{
                merchant5.transform.localPosition = new Vector3(-162, 250, -10);
                merchant5.GetComponent<UIDraggablePanel>().verticalScrollBar = GameObject.Find("MerchantScrollBar").GetComponent<UIScrollBar>();
                merchant5.SetActive(false);
                merchant5.SetActive(true);
            }
        }
        else
        {
			myCalc.showWindow("stash");
        }
        
        if( PlayerPrefs.GetInt("CONFIG_CONTROL")  == 1)
        {
            GameObject.Find("CAMERA_MAIN").GetComponent<GUILayer>().enabled = false;
        }
        // Time stops 0.5 seconds after the window opens, through makePause.
        StartCoroutine(makePause());
    }

    public IEnumerator makePause()
    {
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Refreshes a merchant list and the inventory panel in stages 0.1 seconds apart: grid
    /// reposition, scroll reset, clipping reposition, then the list goes back to its on-screen
    /// spot. The waits use scaled time, so this stalls while time is paused.
    /// </summary>
    public IEnumerator reposClipping(GameObject merchant)
    {
        GameObject invWindow = GameObject.Find("StuffDragPanel"); 
        merchant.GetComponent<UIDraggablePanel>().verticalScrollBar = GameObject.Find("MerchantScrollBar").GetComponent<UIScrollBar>();
        merchant.GetComponent<UIGrid>().repositionNow = true;
        invWindow.GetComponent<UIGrid>().repositionNow = true;
        yield return new WaitForSeconds(0.1f);
        merchant.GetComponent<UIDraggablePanel>().ResetPosition();
        invWindow.GetComponent<UIDraggablePanel>().ResetPosition();
        yield return new WaitForSeconds(0.1f);
        merchant.GetComponent<UIDraggablePanel>().repositionClipping = true;
        invWindow.GetComponent<UIDraggablePanel>().repositionClipping = true;
        yield return new WaitForSeconds(0.1f);
        merchant.transform.localPosition = new Vector3(-162, 250, -10);
    }

    /// <summary>
    /// Attaches the pooled pentagram effect to the hero, just above the ground.
    /// </summary>
    void incantation()
    {
        Transform pentagram = PoolManager.Pools["commonEffect"].Spawn("pentagramRitual");
        pentagram.parent = transform;
        pentagram.localPosition = new Vector3(0f, 0.03f, 0f);
    }

    /// <summary>
    /// Shows the no-mana message at most once per 0.75 seconds; tooManyPotions shares the same
    /// throttle.
    /// </summary>
    public void alertNomana()
    {
        if (callbackAlert < 0)
        {
            mText.Add( Localization.instance.Get( "MSG_NOMANA" ) , Color.blue, 0);
            callbackAlert = 0.75f;
        }
    }
    public void tooManyPotions()
    {
        if (callbackAlert < 0)
        {
            mText.Add(Localization.instance.Get("MSG_TOOMANY_POTIONS"), Color.blue, 0);
            callbackAlert = 0.75f;
        }
    }
    /// <summary>
    /// Adds XP and levels up once XP exceeds getNextLevel for the current level, up to level 41. A
    /// level-up sets XP to 0, dropping any excess, refills HP and MP, grants 4 points and shows the
    /// banner; one call raises at most one level.
    /// </summary>
    public void gainXP(int XP)
    {
        myCalc.PlayerXP += XP;
        if (myCalc.PlayerXP > myCalc.getNextLevel(myCalc.PlayerLevel) && myCalc.PlayerLevel < 41)
        {
            myCalc.PlayerLevel++;
            myCalc.PlayerXP = 0;
            myCalc.CurrentPlayerHP = myCalc.PlayerHP;
            myCalc.CurrentPlayerMP = myCalc.PlayerMP;

            Transform pentagram = PoolManager.Pools["commonEffect"].Spawn("pentagramRitual");
            pentagram.parent = transform;
            pentagram.localPosition = new Vector3(0f, 0.05f, 0f);
			
			myCalc.PlayerAvailablePoints+=4;
            PlaySound(31);
            myCalc.refreshPanels();
            StartCoroutine(showLevelUP(myCalc.PlayerLevel));
        }
        xpBar.UpdateXP();
    }
    /// <summary>
    /// Floating numbers for gains; values under 1 are not shown.
    /// </summary>
    public void gainHp(int hp)
    {
        if (hp < 1)
            return;
        mText.Add(hp, Color.green, 0);
    }
    public void gainMp(int mp)
    {
        if( mp < 1 )
            return;
        mText.Add(mp, Color.blue, 0f);

    }

    public void gainGold(int gold)
    {
        if( gold < 1 )
            return;

        mText.Add(gold + " " + Localization.instance.Get("MSG_GOLD"), Color.yellow, 0);
    }

    public void gainGem()
    {
        mText.Add("Runestone", Color.yellow, 0);
    }

    public void showLoot(string itemName)
    {
        mText.Add(itemName, Color.white, 0);
    }

    /// <summary>
    /// Warns of a full inventory at most once per 2 seconds, with a sound from 6 to 10.
    /// </summary>
    public void InventoryFull()
    {
        if (callbackInvFull < 0)
        {
            callbackInvFull = 2f;
            PlaySound(Random.Range(6, 11));

            mText.Add(Localization.instance.Get("GAME_INVENTORY_FULL"), Color.red, 0);
        }
    }

    /// <summary>
    /// Death sequence. Input stops at once through currentState -10, set before the first wait.
    /// After 1.5 seconds a hardcore save (flag _34 equal to 1) is wiped; otherwise HP and MP are
    /// refilled and a box offers codes 1 and 3, which checkRetour handles as gold or XP loss. In
    /// the arena a close box leads to checkRetour 6 instead.
    /// </summary>
    IEnumerator playerDead()
    {
        myCalc.hideWindow("all");
        toAnimate.Stop("idle");
        toAnimate.Play("die1");
        PlaySound(Random.Range(19, 22));
        
        Attacked = null;
        CibleToHurt = null;
        LastTarget = null;

        // The target marker goes back to its pool.
        PoolManager.Pools["commonEffect"].Despawn(TargetArea.CIBLE);

        currentState = -10;
        navigationAgent.Stop();
        navigationAgent.ResetPath();
        yield return new WaitForSeconds(1.5f);
        if (PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_34") == 1)
        {
            HardCoreDestroy();
            yield break;
        }

        navigationAgent.Stop();
        navigationAgent.ResetPath();
        toAnimate.Stop();
        LastAction = 0;
        ThisLastAction = 0;
        myCalc.CurrentPlayerMP = myCalc.PlayerMP;
        myCalc.CurrentPlayerHP = myCalc.PlayerHP;
        currentState = -10;
        myCalc.staticPanel(false);
        if (!myCalc.arena)
        {
            // Loss percent by PlayerMode: 5 by default, 10 at mode 1 and 15 at mode 2; checkRetour
            // uses the same table.
            int percent = 5;
            if (myCalc.PlayerMode == 1)
                percent = 10;
            else if (myCalc.PlayerMode == 2)
                percent = 15;
            string myLabel = Localization.instance.Get("GAME_GOLD_LOST1") + Localization.instance.Get("GAME_GOLD_LOST2");
            // The %%%PERCENT%%% token in the localized text is replaced with that number.
            myLabel = myLabel.Replace("%%%PERCENT%%%", percent + string.Empty);
            myCalc.showConfirmBox(1, 3, gameObject, Localization.instance.Get("GAME_MONSTER_KILL"), myLabel);
            GameObject.Find("ConfirmButtonYesLabel").GetComponent<UILabel>().text = Localization.instance.Get("LOST_GOLD");
            GameObject.Find("ConfirmButtonNoLabel").GetComponent<UILabel>().text = Localization.instance.Get("LOST_XP");
        }
        else
        {
            myCalc.showCloseBox(6, gameObject, Localization.instance.Get("ARENA_GET_KILLED"), Localization.instance.Get("ARENA_VILLAGE"));
        }
        // Time stays paused until checkRetour resumes it.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Applies a physical hit from monstre while the hero is alive (currentState above -10). The
    /// hit is scaled by PlayerMode, made positive, partly paid from MP under a mana shield, then
    /// taken from HP, which is clamped at 0. Reaching 0 starts playerDead, whose first step sets
    /// -10, so later hits are ignored.
    /// </summary>
    public void takeDamages(int damages, monster monstre)
    {
        if (currentState > -10)
        {
            // If the current target is a barrel, the attacker becomes the target.
            if (CibleToHurt != null && CibleToHurt.monsterName == "Barrel" && monstre )
            {
                this.externalSwitchTarget(monstre.gameObject);
            }

            damages = (int)Mathf.Ceil(damages * (1f + myCalc.PlayerMode / 2));
            if (damages < 0)
            {
                damages = -damages;
            }
            if (this.myCalc.BoostManashield)
            {
                // Mana shield: ceil(damage × amount / 100) goes to MP. A 40 hit with amount 15 (L
                // 5) costs 6 MP and leaves 34 for HP. If MP falls below 1 the shield ends and MP
                // is set to 0, and the full 6 is still removed from the hit.
                int mana_redeemed = (int)Mathf.Ceil(damages * (this.myCalc.manaShieldAmount / 100f));
                this.myCalc.CurrentPlayerMP = this.myCalc.CurrentPlayerMP - mana_redeemed;
                if (this.myCalc.CurrentPlayerMP < 1)
                {
                    this.cancelBoost(35);
                    this.myCalc.CurrentPlayerMP = 0;
                }
                damages -= mana_redeemed;
                if (mana_redeemed != 0)
                {
                    this.mText.Add( (-mana_redeemed), Color.blue, 0f);
                }
            }
            this.myCalc.CurrentPlayerHP = this.myCalc.CurrentPlayerHP - damages;
            if (damages != 0)
            {
                this.mText.Add("-" + damages, Color.red, 0f);
            }
            if (this.myCalc.CurrentPlayerHP < 0)
            {
                this.myCalc.CurrentPlayerHP = 0;
            }
            if (this.myCalc.CurrentPlayerHP > 0)
            {
                this.PlaySound(Random.Range(22, 25));

            }
            else
            {
                this.StartCoroutine(this.playerDead());
            }
        }
        // The HP and MP displays refresh even when the hit was ignored.
        myCalc.RefreshHPMP();
    }

    /// <summary>
    /// Applies a magic hit like takeDamages, but without PlayerMode scaling. When a barrel is
    /// targeted it switches to the next target, and each hit is capped at ceil(PlayerHP / 3), so
    /// with PlayerHP 300 no hit takes more than 100.
    /// </summary>
    public void magicDamages(int damages)
    {
        if (currentState > -10)
        {
            if (CibleToHurt != null && CibleToHurt.monsterName == "Barrel")
            {
                this.TargetArea.nextTarget();
            }
            if (damages < 0)
            {
                damages = -damages;
            }
            if (this.myCalc.BoostManashield)
            {
                int mana_redeemed = (int)Mathf.Ceil(damages * (this.myCalc.manaShieldAmount / 100f));
                this.myCalc.CurrentPlayerMP = this.myCalc.CurrentPlayerMP - mana_redeemed;
                if (this.myCalc.CurrentPlayerMP < 1)
                {
                    this.cancelBoost(35);
                    this.myCalc.CurrentPlayerMP = 0;
                }
                damages -= mana_redeemed;
                this.mText.Add((-mana_redeemed), Color.blue, 0f);
            }
			if( damages > myCalc.PlayerHP / 3.0f)
			{
				damages = (int)Mathf.Ceil(myCalc.PlayerHP / 3.0f);
			}
            this.myCalc.CurrentPlayerHP -= damages;
            this.mText.Add("-" + damages, Color.red, 0f);
            if (this.myCalc.CurrentPlayerHP < 0)
            {
                this.myCalc.CurrentPlayerHP = 0;
            }
            if (this.myCalc.CurrentPlayerHP > 0)
            {
                this.PlaySound(Random.Range(22, 25));
            }
            else
            {
                this.StartCoroutine(this.playerDead());
            }
        }
        myCalc.RefreshHPMP();
    }

    /// <summary>
    /// Handles dialog answers by code. 1 and 3 are the death choices, 2 continues into the last
    /// level, 4 and 5 answer the review prompt, and 6 leaves the arena for town. Any other code
    /// closes the dialog and restores the shop name HUDs.
    /// </summary>
    public void checkRetour(int retour)
    {
        if (retour == 1)
        {
            myCalc.hideWindow("all");
            myCalc.showWindow("main");
            float loseGold = 5;
            if (myCalc.PlayerMode == 1)
                loseGold = 10;
            else if (myCalc.PlayerMode == 2)
                loseGold = 15;
            // Gold loss is 5, 10 or 15 percent by PlayerMode, rounded down, so 1000 gold at mode 0
            // loses 50.
            int goldlost = (int)Mathf.Floor ( myCalc.PlayerGold * (loseGold / 100f) );
            myCalc.PlayerGold = myCalc.PlayerGold - goldlost;
            showLoot("[FF0000]" + Localization.instance.Get("LOST_GOLD") + " -" + goldlost);
            toAnimate.Stop();
            toAnimate.Play("idleSword");
            Time.timeScale = 1;
            myCalc.staticPanel(false);
            xpBar.UpdateXP();
            myCalc.refreshPanels();
            // Respawn: the agent is off while the hero moves to initialSpawn, every boost and
            // debuff is cancelled, then input resumes.
            navigationAgent.enabled = false;
            transform.position = initialSpawn.position;
            cancelBoost(32);
            cancelBoost(33);
            cancelBoost(34);
            cancelBoost(35);
            cancelBoost(36);
            cancelDebuf(1);
            cancelDebuf(2);
            cancelDebuf(3);
            navigationAgent.enabled = true;
            currentState = playerState.m_Active;
            myCalc.staticPanel(true);
            GameObject.Find("FB_Switch").GetComponent<buffbarengine>().showIfNeeded();
        }
        else if (retour == 2)
        {
            myCalc.staticPanel(false);
            myCalc.hideWindow("all");
            // Shows the loader for the next level, saves the current level as _36, raises
            // CurrentLevel up to 13, saves it as _25, then loads the fixed last-level scene.
            myCalc.showLoader(myCalc.CurrentLevel + 1);
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
            if (myCalc.CurrentLevel < 13)
                myCalc.CurrentLevel++;
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
            Time.timeScale = 1;
            StartCoroutine(changeLevel("CHAPTER_4_TYPE_1"));
        }
        else if (retour == 3)
        {
            float losePercent = 5;
            if (myCalc.PlayerMode == 1)
                losePercent = 10;
            else if (myCalc.PlayerMode == 2)
                losePercent = 15;
            // XP loss uses the same percentages, so 2000 XP at mode 0 loses 100.
            int xplost = (int)Mathf.Floor(myCalc.PlayerXP * (losePercent / 100f));
            myCalc.PlayerXP = myCalc.PlayerXP - xplost;
            showLoot("[FF0000]" + Localization.instance.Get("LOST_XP") + " -" + xplost);
            myCalc.hideWindow("all");
            myCalc.showWindow("main");
            toAnimate.Stop();
            toAnimate.Play("idleSword");
            Time.timeScale = 1;
            myCalc.staticPanel(false);
            xpBar.UpdateXP();
            myCalc.refreshPanels();
            navigationAgent.enabled = false;
            transform.position = initialSpawn.position;
            cancelBoost(32);
            cancelBoost(33);
            cancelBoost(34);
            cancelBoost(35);
            cancelBoost(36);
            cancelDebuf(1);
            cancelDebuf(2);
            cancelDebuf(3);
            navigationAgent.enabled = true;
            currentState = playerState.m_Active;
            myCalc.staticPanel(true);
            GameObject.Find("FB_Switch").GetComponent<buffbarengine>().showIfNeeded();
        }
        else if (retour == 4)
        {
            myCalc.hideWindow("all");
            myCalc.showWindow("main");
            Time.timeScale = 1;
            // Opens a store page picked by the support preference (0, 1 or 2) and records that the
            // prompt was answered; other values open nothing.
            if (PlayerPrefs.GetInt("support") == 0)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID");
            }
            else if (PlayerPrefs.GetInt("support") == 1)
            {
                Application.OpenURL("http://www.amazon.com/gp/product/YOUR_PRODUCT_ID");
            }
            else if (PlayerPrefs.GetInt("support") == 2)
            {
                Application.OpenURL("https://itunes.apple.com/us/app/deprofundis-dungeons/idYOUR_APP_ID");
            }
            PlayerPrefs.SetInt("REVIEWED", 1);
        }
        else if (retour == 5)
        {
            // Declining also sets REVIEWED, so spawn no longer offers the prompt.
            myCalc.hideWindow("all");
            myCalc.showWindow("main");
            Time.timeScale = 1;
            PlayerPrefs.SetInt("REVIEWED", 1);
        }
        else if (retour == 6)
        {
            // An arena death returns to the town scene.
            Time.timeScale = 1;
            StartCoroutine(changeLevel("CHAPTER_0_TYPE_0"));
        }
        else
        {
            currentState = playerState.m_Active;
            myCalc.hideWindow("all");
            myCalc.showWindow("main");
            if (GameObject.Find("AREA_BACK"))
                GameObject.Find("AREA_BACK").GetComponent<area_back>().createHUD();
            if (GameObject.Find("SHOP_STASH"))
                GameObject.Find("SHOP_STASH").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_POTION"))
                GameObject.Find("SHOP_POTION").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_RANDOM"))
                GameObject.Find("SHOP_RANDOM").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_SORCERER"))
                GameObject.Find("SHOP_SORCERER").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_ARMORER"))
                GameObject.Find("SHOP_ARMORER").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_ARENA"))
                GameObject.Find("SHOP_ARENA").GetComponent<merchant_name>().createHUD();
            if (GameObject.Find("SHOP_ENCHANT"))
                GameObject.Find("SHOP_ENCHANT").GetComponent<merchant_name>().createHUD();
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Pays for arena tier retour at the showMaster price, saves, and loads the scene
    /// CHAPTER_9_TYPE_ plus the tier.
    /// </summary>
    public void goArena(int retour)
    {
        myCalc.hideWindow("all");
        myCalc.PlayerGold -= (int)Mathf.Floor(myCalc.PlayerLevel * 1.2f * 50f) * retour;
        myCalc.showLoader(-1);
        Time.timeScale = 1;
        myCalc.voidSavePlayer();
        StartCoroutine(changeLevel("CHAPTER_9_TYPE_" + retour));
    }
    /// <summary>
    /// Returns to playerState.m_Active after 0.25 seconds of scaled time.
    /// </summary>
    public void resetWithDelay()
    {
        StartCoroutine(delayReset(-2));
    }

    IEnumerator delayReset(int stateToReset)
    {
        yield return new WaitForSeconds(0.25f);
        currentState = playerState.m_Active;
    }

    /// <summary>
    /// Plays a hero sound. Complaint sounds 6 to 10 and the boost-end sound 42 are skipped while
    /// callBackSpeak is still running, and any sound that plays restarts it at 1.5 seconds. Voice
    /// sounds below 25 take the alternate set for genders 1 and 2, so sound 14 becomes 90.
    /// </summary>
    public void PlaySound(int mySound)
    {
        if ((mySound > 5 && mySound < 11)||(mySound==42))
        {
            if (callBackSpeak > 0)
                return;

        }
        if (mySound < 25)
        {
            if (myCalc.playerGender == 1 || myCalc.playerGender == 2)
                mySound += 76;
        }
        soundEffectsSource.PlayOneShot(heroSounds[mySound]);
        callBackSpeak = 1.5f;
    }

    /// <summary>
    /// Leaves the scene. It runs once through zoned, locks input with SP_GIVEUP, saves, destroys
    /// named scene objects, waits 0.7 seconds in total, unloads unused assets, collects garbage and
    /// loads level. Time is unpaused first so the waits can finish.
    /// </summary>
    public IEnumerator changeLevel(string level)
    {
        Time.timeScale = 1;
        if (zoned == false)
        {
			zoned = true;
			currentState = (int)STATE.SP_GIVEUP;
            navigationAgent.enabled = false;
            myCalc.voidSavePlayer();
            PlayerPrefs.Save();
            
            if (GameObject.Find("Ambiance"))
                Destroy(GameObject.Find("Ambiance"));
    
            if (GameObject.Find("PLAYER_WEAPON"))
                Destroy(GameObject.Find("PLAYER_WEAPON"));
    
            if (GameObject.Find("Map"))
                Destroy(GameObject.Find("Map"));
    
            if (GameObject.Find("Plops"))
                Destroy(GameObject.Find("Plops"));
    
            if (GameObject.Find("AllBarrels"))
                Destroy(GameObject.Find("AllBarrels"));
    
            if (GameObject.Find("Panel"))
                Destroy(GameObject.Find("Panel"), 0.2f);
    
            if (GameObject.Find("Spawner"))
                Destroy(GameObject.Find("Spawner"));
    
            if (GameObject.Find("HUD"))
                Destroy(GameObject.Find("HUD"), 0.2f);
            
            yield return new WaitForSeconds(0.5f);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
			yield return new WaitForSeconds(0.2f);
            Application.LoadLevel(level);
		}
            yield return true;
    }

    /// <summary>
    /// Reacts to trigger volumes by name. Chests and books open, level exits change scene, the back
    /// area opens the teleporter, loot is picked up per the autoloot settings, and shop areas open
    /// their view directly through switchState. Nothing happens during a level change.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if( zoned )
        {
            return;
        }
        if (col.gameObject.name == "INTERACT_CHEST" || col.gameObject.name == "INTERACT_BOOK")
        {
            col.gameObject.GetComponent<chestLoot>().Loot();
        }
        else if (col.gameObject.name == "AREA_LEVELUP")
        {
            // Going up lowers CurrentLevel by one, not below 0. Levels map to scenes: 0 is town; 1
            // to 4, 5 to 8 and 9 to 12 are chapters 1, 2 and 3, each using the saved layout type
            // LEVELS_c_i, with i the level within its chapter; 13 is the fixed chapter 4 scene.
            // Going up from 7 to 6 loads CHAPTER_2_TYPE_ plus LEVELS_2_2.
            myCalc.hideWindow("all");
            myCalc.showLoader(myCalc.CurrentLevel - 1);
            // Key _36 records the level being left and _25 the new current level; every level
            // change here writes the same pair.
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
            if (myCalc.CurrentLevel > 0)
                myCalc.CurrentLevel--;
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
            if (myCalc.CurrentLevel == 0)
            {
                StartCoroutine(changeLevel("CHAPTER_0_TYPE_0"));
            }
            else if (myCalc.CurrentLevel < 5)
            {
                StartCoroutine(changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_" + myCalc.CurrentLevel)));
            }
            else if (myCalc.CurrentLevel < 9)
            {
                StartCoroutine(changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_" + (myCalc.CurrentLevel - 4))));
            }
            else if (myCalc.CurrentLevel < 13)
            {
                StartCoroutine(changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_" + (myCalc.CurrentLevel - 8))));
            }
            else if (myCalc.CurrentLevel == 13)
            {
                StartCoroutine(changeLevel("CHAPTER_4_TYPE_1"));
            }
        }
        else if (col.gameObject.name == "AREA_LEVELDOWN")
        {
            // Going down mirrors this up to level 12. From level 12, a close box asks first, and
            // its answer, checkRetour 2, makes the move.
            if (myCalc.CurrentLevel < 12)
            {
                myCalc.hideWindow("all");
                myCalc.showLoader(myCalc.CurrentLevel + 1);
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
                if (myCalc.CurrentLevel < 13)
                    myCalc.CurrentLevel++;
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
                if (myCalc.CurrentLevel == 0)
                {
                    StartCoroutine(changeLevel("CHAPTER_0_TYPE_0"));
                }
                else if (myCalc.CurrentLevel < 5)
                {
                    StartCoroutine(changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_" + myCalc.CurrentLevel)));
                }
                else if (myCalc.CurrentLevel < 9)
                {
                    StartCoroutine(changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_" + (myCalc.CurrentLevel - 4))));
                }
                else if (myCalc.CurrentLevel < 13)
                {
                    StartCoroutine(changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_" + (myCalc.CurrentLevel - 8))));
                }
                else if (myCalc.CurrentLevel == 13)
                {
                    StartCoroutine(changeLevel("CHAPTER_4_TYPE_1"));
                }
            }
            else if (myCalc.CurrentLevel == 12)
            {
                myCalc.staticPanel(false);
                myCalc.showCloseBox(2, gameObject, Localization.instance.Get("GAME_DAGON_TITLE"), Localization.instance.Get("GAME_DAGON_LABEL"));
            }
        }
        else if (col.gameObject.name == "AREA_LEVEL5")
        {
            // The shortcuts to the first level of chapter 2 (5) and chapter 3 (9) open only once
            // PlayerMaxLevelExplored passes 4 or 8.
            if (myCalc.PlayerMaxLevelExplored > 4)
            {
                myCalc.showLoader(5);
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
                myCalc.CurrentLevel = 5;
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
                StartCoroutine(changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_1")));
            }
        }
        else if (col.gameObject.name == "AREA_LEVEL9")
        {
            if (myCalc.PlayerMaxLevelExplored > 8)
            {
                myCalc.showLoader(9);
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
                myCalc.CurrentLevel = 9;
                PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
                StartCoroutine(changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_1")));
            }
        }
        else if (col.gameObject.name == "AREA_BACK")
        {
            // The back area opens the teleporter window.
            StartCoroutine(ShowTeleporter());
        }
        else if (col.gameObject.name == "AREA_LEVEL0")
        {
            myCalc.showLoader(0);
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", myCalc.CurrentLevel);
            myCalc.CurrentLevel = 0;
            PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", myCalc.CurrentLevel);
            StartCoroutine(changeLevel("CHAPTER_0_TYPE_0"));
        }
        else if (col.gameObject.name == "lootBag")
        {
            // Loot bags are auto-looted by quality: below 1 needs autoloot_common and above 0
            // needs autoloot_rares.
            if (myCalc.autoloot_common == 1 || myCalc.autoloot_rares==1)
            {
                int itemQuality = col.gameObject.GetComponent<lootDrop>().forceQuality;
                if (itemQuality < 1 && myCalc.autoloot_common == 1)
                {
                    col.gameObject.GetComponent<lootDrop>().Loot();
                }
                else if (itemQuality > 0 && myCalc.autoloot_rares == 1)
                {
                    col.gameObject.GetComponent<lootDrop>().Loot();
                }
            }
        }
        else if (col.gameObject.name == "lootScroll" || col.gameObject.name == "lootScroll(Clone)")
        {
            // Scrolls need autoloot_scrolls; gems, gold and potions need autoloot_potions.
            if ( myCalc.autoloot_scrolls == 1)
            {
                col.gameObject.GetComponent<lootDrop>().Loot();
            }
        }
        else if (col.gameObject.name == "lootGem" || col.gameObject.name == "lootGold" || col.gameObject.name == "lootPotionHP" || col.gameObject.name == "lootPotionMana")
        {
            if (myCalc.autoloot_potions == 1)
            {
                col.gameObject.GetComponent<lootDrop>().Loot();
            }

        }
		else if (col.gameObject.name == "SHOP_STASH")
        {
            // Walking into a shop opens it at once, without the reach test in Update.
            LastAction = 1;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_ARMORER")
        {
            LastAction = 2;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_POTION")
        {
            LastAction = 3;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_RANDOM")
        {
            LastAction = 4;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_SORCERER")
        {
            LastAction = 5;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_ENCHANT")
        {
            LastAction = 9;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
        else if (col.gameObject.name == "SHOP_ARENA")
        {
            LastAction = 8;
            ThisLastAction = LastAction;
            switchState(LastAction);
        }
    }

    /// <summary>
    /// Opens the teleporter; it is skipped if a window is already up (-2). Each chapter level
    /// button is enabled only when PlayerMaxLevelExplored reaches that level, and the chapter 2 and
    /// 3 headers unlock at 5 and 9, their level buttons being set only while the header is
    /// unlocked. Then the hero moves next to SPAWNFROM_Potion and time is paused.
    /// </summary>
    public IEnumerator ShowTeleporter()
    {
        if (currentState == -2)
        {
            yield break;
        }
        // Time is unpaused so the 0.2-second wait below can complete.
        Time.timeScale = 1;
        currentState = -2;
        // Locked entries are greyed to 0.45 and open ones set to white.
        Color unlite = new Color(0.45f, 0.45f, 0.45f);
        Color lite = new Color(1f, 1f, 1f);
        if (myCalc.PlayerMaxLevelExplored < 0)
        {
            GameObject.Find("ButtonCh1L1").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh1L1").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh1L1").GetComponent<UIButton>().isEnabled = true;
            GameObject.Find("LabelCh1L1").GetComponent<UILabel>().color = lite;
        }

        if (myCalc.PlayerMaxLevelExplored < 2)
        {
            GameObject.Find("ButtonCh1L2").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh1L2").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh1L2").GetComponent<UIButton>().isEnabled = true;
            GameObject.Find("LabelCh1L2").GetComponent<UILabel>().color = lite;
        }

        if (myCalc.PlayerMaxLevelExplored < 3)
        {
            GameObject.Find("ButtonCh1L3").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh1L3").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh1L3").GetComponent<UIButton>().isEnabled = true;
            GameObject.Find("LabelCh1L3").GetComponent<UILabel>().color = lite;
        }

        if (myCalc.PlayerMaxLevelExplored < 4)
        {
            GameObject.Find("ButtonCh1L4").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh1L4").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh1L4").GetComponent<UIButton>().isEnabled = true;
            GameObject.Find("LabelCh1L4").GetComponent<UILabel>().color = lite;
        }

        if (myCalc.PlayerMaxLevelExplored < 5)
        {
            GameObject.Find("ButtonCh2").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh2").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh2").GetComponent<UIButton>().isEnabled = true;
            if (myCalc.PlayerMaxLevelExplored < 5)
            {
                GameObject.Find("ButtonCh2L1").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh2L1").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh2L1").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh2L1").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 6)
            {
                GameObject.Find("ButtonCh2L2").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh2L2").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh2L2").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh2L2").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 7)
            {
                GameObject.Find("ButtonCh2L3").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh2L3").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh2L3").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh2L3").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 8)
            {
                GameObject.Find("ButtonCh2L4").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh2L4").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh2L4").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh2L4").GetComponent<UILabel>().color = lite;
            }
        }

        if (myCalc.PlayerMaxLevelExplored < 9)
        {
            GameObject.Find("ButtonCh3").GetComponent<UIButton>().isEnabled = false;
            GameObject.Find("LabelCh3").GetComponent<UILabel>().color = unlite;
        }
        else
        {
            GameObject.Find("ButtonCh3").GetComponent<UIButton>().isEnabled = true;
            if (myCalc.PlayerMaxLevelExplored < 9)
            {
                GameObject.Find("ButtonCh3L1").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh3L1").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh3L1").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh3L1").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 10)
            {
                GameObject.Find("ButtonCh3L2").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh3L2").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh3L2").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh3L2").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 11)
            {
                GameObject.Find("ButtonCh3L3").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh3L3").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh3L3").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh3L3").GetComponent<UILabel>().color = lite;
            }

            if (myCalc.PlayerMaxLevelExplored < 12)
            {
                GameObject.Find("ButtonCh3L4").GetComponent<UIButton>().isEnabled = false;
                GameObject.Find("LabelCh3L4").GetComponent<UILabel>().color = unlite;
            }
            else
            {
                GameObject.Find("ButtonCh3L4").GetComponent<UIButton>().isEnabled = true;
                GameObject.Find("LabelCh3L4").GetComponent<UILabel>().color = lite;
            }
        }
        yield return new WaitForSeconds(0.2f);
        myCalc.hideWindow("all");
        myCalc.showWindow("teleport");
        // The agent is off while the hero is moved, and its path is cleared afterwards.
        navigationAgent.enabled = false ;
        transform.position = GameObject.Find("SPAWNFROM_Potion").transform.position;
        navigationAgent.enabled = true ;
        navigationAgent.Stop();
        navigationAgent.ResetPath();
        Time.timeScale = 0;
    }

    public IEnumerator speakEnterLevel()
    {
        yield return new WaitForSeconds(1.5f);
        if (!talked)
        {
            if (myCalc.CurrentLevel == 1)
            {
                PlaySound(0);
            }
            else if (myCalc.CurrentLevel == 5)
            {
                PlaySound(1);
            }
            else if (myCalc.CurrentLevel == 9)
            {
                PlaySound(2);
            }
            else if (myCalc.CurrentLevel == 13)
            {
                PlaySound(3);
            }
            talked = true;
        }            
    }

    /// <summary>
    /// Second projectile of spell 41, 0.5 seconds later. It reads attackSpell and runDestination
    /// when it fires, so a change of skill or target within that time changes what is launched.
    /// </summary>
    IEnumerator secondSpark()
    {
        yield return new WaitForSeconds(0.5f);
        string missile = "1_firespark";
        if (attackSpell == 43)
        {
            missile = "3_fireball";
        }
        else if (attackSpell == 46)
        {
            missile = "6_iceball";
        }
        else if (attackSpell == 47)
        {
            missile = "7_nature_ball";
        }
        string thepool = "elementalLow";
        Transform missileSpawn = (Transform)PoolManager.Pools[thepool].Spawn(missile);
        missileSpawn.transform.position = new Vector3(transform.position.x, 0.3f + transform.position.y, transform.position.z);
        if (Attacked)
        {
            missileSpawn.LookAt(new Vector3(runDestination.x, runDestination.y + 0.3f, runDestination.z));
        }
        else
        {
            missileSpawn.eulerAngles = transform.eulerAngles;
        }
        missileForward missileScript = missileSpawn.GetComponent<missileForward>();
        missileScript.myCalc = myCalc;
        missileScript.level = myCalc.PlayerSpells[attackSpell];
    }

    /// <summary>
    /// Blanks one saved item slot. The keys are SAVE, the character, _CONCRETE_, the emplacement, a
    /// field from 01 to 20 and the slot; fields 04, 18 and 20 are strings and the rest integers.
    /// </summary>
    public void saveEmptyItem(int toDestroy, int emplacement, int slot)
    {
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_01_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_02_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_03_" + slot, 0);
        PlayerPrefs.SetString("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_04_" + slot, string.Empty);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_05_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_06_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_07_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_08_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_09_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_10_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_11_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_12_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_13_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_14_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_15_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_16_" + slot, 0);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_17_" + slot, 0);
        PlayerPrefs.SetString("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_18_" + slot, string.Empty);
        PlayerPrefs.SetInt("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_19_" + slot, 0);
        PlayerPrefs.SetString("SAVE" + toDestroy + "_CONCRETE_" + emplacement + "_20_" + slot, string.Empty);
    }

    /// <summary>
    /// Deletes the character for good after a hardcore death. It locks input, blanks the name, stat
    /// keys 0 to 99 (key 26 as a float), all item slots and the story flags, then saves and returns
    /// to the title scene.
    /// </summary>
    void HardCoreDestroy()
    {
        myCalc.showLoader(-1);
        currentState = playerState.m_Locked;
        navigationAgent.enabled = false;
        if (GameObject.Find("PLAYER_WEAPON"))
            Destroy(GameObject.Find("PLAYER_WEAPON"));
        int whosave = PlayerPrefs.GetInt("LOADCHAR");
        PlayerPrefs.SetString("SAVE" + whosave + "_CHARNAME", string.Empty);
        for (int i = 0; i < 100; i++)
        {
            if (i == 26)
                PlayerPrefs.SetFloat("SAVE" + whosave + "_" + i, 0f);
            else
                PlayerPrefs.SetInt("SAVE" + whosave + "_" + i, 0);
        }
        // Item emplacements wiped: 0 with 19 slots, 1 and 8 with 10 each, and 2 with 37.
        for (int i = 0; i < 19; i++)
        {
            saveEmptyItem(whosave, 0, i);
        }
        for (int i = 0; i < 10; i++)
        {
            saveEmptyItem(whosave, 1, i);
        }
        for (int i = 0; i < 10; i++)
        {
            saveEmptyItem(whosave, 8, i);
        }
        for (int i = 0; i < 37; i++)
        {
            saveEmptyItem(whosave, 2, i);
        }
        // Story flags 0 to 99 for this character.
        for (int i = 0; i < 100; i++)
        {
            PlayerPrefs.SetInt("STORY" + whosave + "_" + i, 0);
        }

        PlayerPrefs.Save();
        Application.LoadLevel("title");
    }
}
