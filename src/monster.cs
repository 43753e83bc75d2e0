/*
 * Drives one enemy, or one breakable barrel, in a Unity scene. Start scales damage and sets up
 * animation and the NavMeshAgent, then schedules Patrol every few seconds and Damages every half
 * second. Patrol is the decision step: it measures squared distance to the hero and applies status
 * effects, then wanders to one of four waypoints, chases, retreats, strikes in melee or fires
 * pooled missiles, keeping its state in mode (0 wander, 1 chase, 2 in attack range, -1 dead).
 * Update runs each frame: it counts down status and attack timers, blends movement animation,
 * summons extra mobs and sinks the corpse. takeDamages receives every hit and performs death,
 * which leads to Loot, while barrels follow their own path through takeDamages, Update and
 * LootBarrel. Engaged monsters share the attackingMonsters counter on the calculatrice, raised
 * when one engages and lowered when it disengages or dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KGFUtils.Settings;

public enum moodsStates { Patrol, Attack, Flee };

public class monster : MonoBehaviour {

  /// <summary>
  /// Current health. Start copies it into maxHP, so spawners set HP right after Instantiate and
  /// before Start runs, as SpawnMob and LootBarrel do.
  /// </summary>
  public int HP = 1;

  public int maxHP;
  public int damageLow;
  public int damageHi;
  public int speed;
  public int XP = 1;
  public int Level = 1;
  public float attackSpeed = 1f;
  /// <summary>
  /// Seconds until the next melee hit is allowed. Update counts it down while alive, and Patrol
  /// strikes only once it is below zero.
  /// </summary>
  float timerAttack = -0.1f;
  /// <summary>
  /// Seconds a corpse stays in place before Update starts lowering it into the ground.
  /// </summary>
  float deathTime = 5f;

  public int soundType;

  public bool isElite = false;

  public moodsStates AIMood;
  public bool flee = false;

  public bool distanceAttack = false;
  public bool isBoss = false;
  /// <summary>
  /// Whether Patrol uses ranged behaviour right now. It starts as distanceAttack and can flip
  /// either way during combat.
  /// </summary>
  bool distanceSoFar = false;
  /// <summary>
  /// PoolManager pool from which the distanceSpell missiles are spawned, by monsters and by barrels
  /// alike.
  /// </summary>
  public string poolName;
    public GameObject[] distanceSpell;

    /// <summary>
    /// Resource paths of loot prefabs, indexed by the loot number that Loot and LootBarrel roll.
    /// </summary>
    string[] Loots = new string[6];

  public GameObject AIPlayer;

  public bool alive = true;
  NavMeshAgent navigationAgent;

  /// <summary>
  /// 0 wandering, 1 chasing or retreating, 2 within attack reach, -1 dead.
  /// </summary>
  public int mode = 0;

  /// <summary>
  /// Squared distance to the hero, not units. Every range check compares it with sums based on
  /// agrooRange, so agrooRange 25 means 5 units.
  /// </summary>
  float distance;

  /// <summary>
  /// Used as the run blend weight and animator "move" value: 2 while moving, 0 otherwise.
  /// </summary>
  int walk = 0;
  int run = 0;

  Transform thisTransform;

  /// <summary>
  /// Picks which quality roll a loot bag uses. Loot sets it to 2; barrels leave it at 0.
  /// </summary>
  int qualityMax;

  // spawn
  public Transform path1;
  public Transform path2;
  public Transform path3;
  public Transform path4;
  /// <summary>
  /// Seconds before the first summoned mob. Barrels reuse it to time their delay before sinking.
  /// </summary>
  float spawntime = 15; //15 sec
  /// <summary>
  /// Most extra mobs one monster may summon.
  /// </summary>
  int maxSpawn = 10;
  /// <summary>
  /// How many monsters may already hold the shared attacking counter and still let this one engage.
  /// </summary>
  int maxMobs;
  /// <summary>
  /// Consecutive retreats by a ranged monster. After more than three it switches to melee.
  /// </summary>
  int fuites = 0;

  // pv bar of monsters under Sprite/HP
  public ShowHP HPSprite;

  public Transform player;
  public characterControl Hero;
  public calculatrice myCalc;
  public rotatePathMaker rotation;
  public targetArea autoTargeting;

  /// <summary>
  /// Compared against squared distance, so the value acts as a squared radius.
  /// </summary>
  public float agrooRange = 25f;
  bool looted = false;
  /// <summary>
  /// Flee decisions taken in melee. Fleeing is no longer rolled once this reaches 4.
  /// </summary>
  int fleenum = 0;
  public bool isburning = false;
  public bool isslowed = false;
  public bool isweakened = false;
  public bool isarmorlowered = false;
  public bool istun = false;
  /// <summary>
  /// Status timers are in seconds and count down in Update. Each effect flag is cleared on the
  /// first frame after its timer runs out.
  /// </summary>
  public float burntime = 0;
  public float slowtime = 0;
  public float weaktime = 0;
  public float armorlowertime = 0;
  public float stuntime = 0;
  /// <summary>
  /// burnamount is damage per Patrol call. slowamount is the percent of speed kept, weakamount the
  /// percent of missile level kept, and armoramount the percent of extra damage taken.
  /// </summary>
  public int burnamount = 0;
  public int slowamount = 0;
  public int weakamount = 0;
  public int armoramount = 0;
  public monster thisMonster;
  public string monsterName;

  public GameObject[] spawner;

  public Animator charAnimator;
  Vector3 oldPosition;
  Vector3 DifferenceLocation;
  /// <summary>
  /// Becomes false when no Hero object exists. maxMobs then stays at its floor of 1.
  /// </summary>
  bool playerPresent = true;

  HUDText mText;
  public GameObject HUDprefab;
  public Transform target;

  GameObject myHud;  //HUDText

  /// <summary>
  /// Damage summed between Damages calls, so rapid hits show as one number.
  /// </summary>
  int damagesToShow;
  public bool isQual = false;
  /// <summary>
  /// When set, Start skips AI and navigation setup and Update skips the whole per-frame AI block.
  /// </summary>
  public bool gotOwnAI = false;
  Color myGrey = new Color(0.9f, 0.9f, 0.9f, 1.0f);

  /// <summary>
  /// Clears references on destruction. The array slots are nulled, but the arrays themselves are
  /// kept.
  /// </summary>
  private void OnDestroy()
  {
      path1 = null;
      path2 = null;
      path3 = null;
      path4 = null;
      for (int i = 0; i < this.distanceSpell.Length; i++)
      {
          if (this.distanceSpell[i])
          {
              this.distanceSpell[i] = null;
          }
      }

      navigationAgent = null;
      Hero = null;
      myCalc = null;
      rotation = null;
      autoTargeting = null;
      HUDprefab = null;
      target = null;
      thisMonster = null;
      for (int i = 0; i < this.spawner.Length; i++)
      {
          if (this.spawner[i])
          {
              this.spawner[i] = null;
          }
      }
      myHud = null;
  }

  void Start()
  {
    // Both damage bounds lose 20% with truncation: 10 becomes 8 and 3 becomes 2. Spawners have
    // already applied 0.8 with rounding up, so a summoned mob with a base of 100 ends at 80 and
    // then 64.
    damageHi = (int)Mathf.Floor(damageHi * 0.8f);
    damageLow = (int)Mathf.Floor(damageLow * 0.8f);

    myGrey = new Color(0.9f, 0.9f, 0.9f, 1.0f);

    // Effects start inactive, with timers just below zero so Update's countdowns take their else
    // branches.
    isburning = false;
    isslowed = false;
    isweakened = false;
    isarmorlowered = false;
    istun = false;
    burntime = -0.1f;
    slowtime = -0.1f;
    weaktime = -0.1f;
    armorlowertime = -0.1f;
    stuntime = -0.1f;
    burnamount = 0;
    slowamount = 0;
    weakamount = 0;
    armoramount = 0;

    // Falls back to the scene object named Hero. Without one, Patrol uses a distance of 2000 and
    // the monster stays idle.
    if (!player && playerPresent)
    {
      if(GameObject.Find("Hero"))
      player = GameObject.Find("Hero").transform;
      else
      playerPresent = false;
    }

    thisTransform = transform;

    // Barrels skip AI, animation and navigation setup and look up their references by object name,
    // so objects named Calculatrice, Hero and TargetArea must exist.
    if (monsterName != "Barrel")
    {

      if (!gotOwnAI)
      {
        if (charAnimator == null)
        {
          // Layers let attack, hit and die (layer 2) play over run (1) and idle (0). The looping
          // pair is blended in Update; the one-shot clips end on their own.
          animation["idle"].layer = 0;
          animation["idle"].wrapMode = WrapMode.Loop;
          animation["run"].layer = 1;
          animation["run"].wrapMode = WrapMode.Loop;
          animation["attack"].layer = 2;
          animation["attack"].wrapMode = WrapMode.Once;
          animation["attack2"].layer = 2;
          animation["attack2"].wrapMode = WrapMode.Once;
          animation["gethit"].layer = 2;
          animation["gethit"].wrapMode = WrapMode.Once;
          animation["die"].layer = 2;
          animation["die"].wrapMode = WrapMode.Once;
          animation.Play("idle");
        }
        else
        {
          charAnimator.SetFloat("move", 0f);
          charAnimator.SetFloat("dead", 0f);
        }
        // Agent speed is 60% of speed with a floor of 0.9: speed 1 gives 0.6, raised to 0.9.
        // Patrol applies the same rule again whenever the monster is not slowed.
        navigationAgent = ((NavMeshAgent)GetComponent(typeof(NavMeshAgent)));
        navigationAgent.speed = speed * 0.6f;
        if (navigationAgent.speed < 0.9f)
          navigationAgent.speed = 0.9f;

        // maxMobs grows with player level. Above level 10 it is 4; otherwise it is
        // floor(level/2)+1 capped at 3, so level 3 gives 2. Without a hero it stays 0 and is
        // raised to 1.
        if (playerPresent)
        {
          if (myCalc.PlayerLevel > 10)
          {
            maxMobs = 4;
          }
          else
          {
            maxMobs = (int)Mathf.Floor((myCalc.PlayerLevel / 2)) + 1;
            if (maxMobs > 3)
              maxMobs = 3;
          }
        }
        if (maxMobs < 1)
          maxMobs = 1;
        distanceSoFar = distanceAttack;

        // A random first delay of up to 2 seconds spreads the Patrol calls of different monsters.
        // The interval uses integer speed/2, so speed 3 gives 2.9 - 1 = 1.9 seconds.
        InvokeRepeating("Patrol", Random.value * 2, 2.9f - (int)Mathf.Ceil(speed / 2));
        oldPosition = transform.position;
      }
      InvokeRepeating("Damages", 1f, 0.5f);
      // maxHP is fixed here from whatever HP holds at Start. The target health bar uses it.
      maxHP = HP;
    }
    else
    {
      HP = 1;
      maxHP = 1;
      myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
      Hero = GameObject.Find("Hero").GetComponent<characterControl>();
      autoTargeting = GameObject.Find("TargetArea").GetComponent<targetArea>();
      // Level 0 marks the barrel as not yet scaled. Update sets it from the current level on the
      // first frame.
      Level = 0; // affichage barre pv en relatif à level joueur
    }

    // Order matters: both loot methods pick by index, 0 bag, 1 gold, 2 HP potion, 3 mana potion, 4
    // scroll, 5 gem. Slot 5 is filled only outside the arena, and the rolls choose 5 only when not
    // in the arena.
    Loots[0] = "Loots/lootBag";
    Loots[1] = "Loots/lootGold";
    Loots[2] = "Loots/lootPotionHP";
    Loots[3] = "Loots/lootPotionMana";
    Loots[4] = "Loots/lootScroll";
    if (myCalc && !myCalc.arena)
      Loots[5] = "Loots/lootgem";

  }

  /// <summary>
  /// Shows the damage gathered since the last call as one floating text, then clears it. Until
  /// Update creates myHud nothing is shown, but the total is still reset.
  /// </summary>
  void Damages()
  {
    if (damagesToShow < 1)
    {
      return;
    }

    if (damagesToShow > 0 && myHud)
    {
      mText.Add("[FFD700]-" + damagesToShow, myGrey, 0.0f);
    }

    damagesToShow = 0;
  }

  /// <summary>
  /// The main decision step, run on a repeat from Start and once from Update when a stun ends.
  /// </summary>
  void Patrol()
  {

    // A stunned boss breaks free with a 30% chance per call and an elite with 15%. A monster that
    // is both gets both rolls.
    if (istun)
    {
      if (isBoss && Random.Range(0, 100) < 30)
      {
        istun = false;
        stuntime = -0.1f;
        navigationAgent.enabled = true;
      }

      if (isElite && Random.Range(0, 100) < 15)
      {
        istun = false;
        stuntime = -0.1f;
        navigationAgent.enabled = true;
      }
    }

    if (player && thisTransform)
    {
      // Without a hero or transform, 2000 keeps every range check false.
      distance = (thisTransform.position - player.position).sqrMagnitude;
    }
    else
    {
      distance = 2000f;
    }
    // Beyond agrooRange+59 (84 squared, about 9.2 units) nothing else runs, burn ticks included.
    if (distance > agrooRange + 59f)//only when near
    {
      return;
    }
    //-----------Staff status
    //Burn is applied for the tic rate
    if (isburning)
    {
      // Burn deals its amount once per Patrol call, so the real rate depends on the Patrol
      // interval set in Start.
      if (burntime > 0)
      {
        takeDamages(burnamount);
      }
    }

    if (isslowed)
    {
      // Slowed speed is slowamount percent of speed, times PlayerMode/2+1. With slowamount 50,
      // speed 4 and PlayerMode 0 it is 2.
      float newspeed = (slowamount / 100f) * speed;
      navigationAgent.speed = (newspeed) * (myCalc.PlayerMode / 2f + 1);
    }
    else
    {
      navigationAgent.speed = speed * 0.6f;
      if (navigationAgent.speed < 0.9f)
        navigationAgent.speed = 0.9f;
    }
    //-----------Staff status
    if (istun)
    {
      if (charAnimator != null && alive)
      {
        charAnimator.SetFloat("move", 0f);
        charAnimator.SetFloat("attack", 0f);
        charAnimator.SetFloat("hit", 0f);
        charAnimator.SetFloat("dead", 0f);
      }
      else if (alive)
        animation.Play("idle");
      return;
    }
    //-----------death
    if (HP < 1)
    {
      return;
    }
    //-----------------------------
    if (myCalc.attackingMonsters < 0)
      myCalc.attackingMonsters = 0;
    // An engaged monster puts itself back on the shared counter if the counter has dropped to
    // zero.
    if (mode > 0 && myCalc.attackingMonsters < 1)
      myCalc.attackingMonsters++;

    // Engages when within agrooRange+60 (85 squared), not yet engaged, and fewer than maxMobs
    // monsters hold the counter. Each time one of the named bosses engages, its story entry is
    // shown.
    if (distance < agrooRange + 60f && mode < 1 && myCalc.attackingMonsters < maxMobs)
    {
      myCalc.attackingMonsters++;
      mode = 1;

      // Story Quests at Monster detection
      // king 1
      if (monsterName == "King Lefaric")
      {
        myCalc.showStory(13);
      }
      // Gatekeeper 2
      if (monsterName == "The Gatekeeper")
      {
        myCalc.showStory(14);
      }
      // Achamoth 3
      if (monsterName == "Achamoth")
      {
        myCalc.showStory(15);
      }
      // Dagon 4
      if (monsterName == "Dagon")
      {
        myCalc.showStory(16);
      }
    }

    // Wandering picks path1 to path4 with equal odds. A value of exactly 1.0 gives 4, which falls
    // to path4. All four waypoints must be assigned.
    if (mode == 0)
    {
      //goes to a random position

      Transform waypoint;

      int rn = (int)Mathf.Floor(Random.value * 4);

      if (rn == 0)
      {
        waypoint = path1;
      }
      else if (rn == 1)
      {
        waypoint = path2;
      }
      else if (rn == 2)
      {
        waypoint = path3;
      }
      else
      {
        waypoint = path4;
      }
      transform.LookAt(waypoint);
      navigationAgent.enabled = true;
      navigationAgent.stoppingDistance = 0f;
      navigationAgent.destination = waypoint.position;
    }
    else
    {
      if (distance < agrooRange)
      {
        // A 5% chance (96 to 100) of an idle sound chosen by soundType. Types 3 and 4 share a
        // clip.
        int rn = Random.Range(0, 101);
        if (rn > 95)
        {

          if (soundType == 0)
          {
            Hero.PlaySound(56);
          }
          else if (soundType == 1)
          {
            Hero.PlaySound(60);
          }
          else if (soundType == 2)
          {
            Hero.PlaySound(64);
          }
          else if (soundType == 3)
          {
            Hero.PlaySound(68);
          }
          else if (soundType == 4)
          {
            Hero.PlaySound(68);
          }
          else if (soundType == 5)
          {
            Hero.PlaySound(73);
          }
        }
      }
      if (distanceSoFar)
      {
				// Beyond agrooRange+45 (70 squared) the ranged monster gives up its counter slot
				// and wanders again on the next call.
				if (distance > agrooRange + 45)
				{
					if(mode > 0) myCalc.attackingMonsters -= 1;
					mode = 0;
	        rotation.activated = true;
	      }
        else if (distance > agrooRange + 10f && mode > 0)
        {
          rotation.activated = true;
          mode = 1;
          transform.LookAt(player.position);
          navigationAgent.enabled = true;

          navigationAgent.stoppingDistance = 0.5f;
          navigationAgent.destination = player.position;
        }
        else if (distance < agrooRange - 20 && mode > 0)
        {
          fuites++;
          if (fuites > 3)
          {
            distanceSoFar = false;
          }
          rotation.activated = false;
          mode = 1;
          transform.LookAt(-player.position);
          // flee to spawn
          navigationAgent.enabled = true;
          navigationAgent.stoppingDistance = 0.5f;
          navigationAgent.destination = path3.position;
        }

        else if (mode > 0)
        {
          fuites = 0;
          rotation.activated = false;

          if (!Hero.Attacked)
          {
            Hero.externalSwitchTarget(gameObject);
          }
          mode = 2;
          transform.LookAt(player.position);
          // With attackSpeed 1 and PlayerMode 0 this sets 3.1 - 0.5 - 0 = 2.6 seconds.
          timerAttack = 3.1f - attackSpeed / 2f - myCalc.PlayerMode / 5f;
          if (navigationAgent.enabled)
            navigationAgent.Stop();
          //spawn missile after timer

          int rspell = (int)Mathf.Floor(Random.value * distanceSpell.Length);
          // Covers a random value of exactly 1.0, which would index one past the end.
          if (rspell > distanceSpell.Length - 1)
            rspell = 0;
          Transform clone;
          clone = PathologicalGames.PoolManager.Pools[poolName].Spawn(distanceSpell[rspell].transform);
          // Raised by 0.6 on both ends, so the missile flies from body height toward the hero's
          // body height.
          clone.position = new Vector3(thisTransform.position.x, thisTransform.position.y + 0.6f, thisTransform.position.z);
          clone.LookAt(new Vector3(player.position.x, player.position.y + 0.6f, player.position.z));
          missileForward sc = ((missileForward)clone.GetComponent(typeof(missileForward)));
          sc.Hero = Hero;
          sc.myCalc = myCalc;
          if (charAnimator == null)
          {
            animation.Play("attack2");
          }
          else
          {
            charAnimator.SetFloat("attack", Random.Range(1, 3));
          }

          // Missile level is ceil(Level/3.5), at least 1, so Level 10 gives 3. When weakened with
          // weakamount 50 it becomes floor(1.5) = 1, and never drops below 1.
          int tmplevel = (int)Mathf.Ceil(Level / 3.5f);
          if (tmplevel < 1)
            tmplevel = 1;
          if (isweakened)
          {
            int nerfAmount = (int)Mathf.Floor((weakamount / 100f) * tmplevel);
            if (nerfAmount < 1)
              nerfAmount = 1;
            sc.level = nerfAmount;
          }
          else
          {
            sc.level = tmplevel;
          }

          sc.source = 1;
        }
      }
      else
      {
        //-------------------------attack
        bool fleing = false;
        // While fewer than four flees have been used, each call has a 50% chance to retreat toward
        // path3.
        if (flee && fleenum < 4)
        {
          if (Random.Range(0, 101) > 50)
          {
            fleing = true;
            fleenum++;
          }
        }
        else if (fleenum > 4)
        {
          fleenum = 0;
          fleing = false;
        }
        // Monsters with distanceAttack have a 25% chance per call to return to ranged behaviour.
        if (distanceAttack && Random.Range(0, 101) > 75)
        {
          distanceSoFar = true;
        }
        if (fleing)
        {
          rotation.activated = false;
          mode = 1;
          transform.LookAt(-player.position);
          navigationAgent.enabled = true;
          navigationAgent.stoppingDistance = 0.5f;
          navigationAgent.destination = path3.position;
        }
        else
        {
          // Melee bands: beyond agrooRange+25 (50 squared) it disengages, above 1.2 it chases, and
          // otherwise it attacks.
          navigationAgent.stoppingDistance = 1f;
          if (distance > agrooRange + 25)
          {
            if(mode > 0) myCalc.attackingMonsters -= 1;
            mode = 0;
          }
          else if (distance > 1.2f && mode > 0)
          {
            if (!Hero.Attacked)
            {
              Hero.externalSwitchTarget(gameObject);
            }
            navigationAgent.enabled = true;
            navigationAgent.destination = player.position;
            mode = 1;
          }
          else if (mode > 0)
          {
            if (!Hero.Attacked)
            {
              Hero.externalSwitchTarget(gameObject);
            }

            if (navigationAgent && navigationAgent.hasPath)
              navigationAgent.Stop();
            mode = 2;
            // Strikes only when the cooldown has run out. The new cooldown is 2.1 - attackSpeed/2
            // - PlayerMode/7, at least 1: attackSpeed 1 with PlayerMode 0 gives 1.6, and
            // attackSpeed 3 gives 0.6, raised to 1.
            if (timerAttack < 0)
            {
              transform.LookAt(player.position);
              if (charAnimator == null)
                animation.Play("attack");
              else
                charAnimator.SetFloat("attack", Random.Range(1, 3));
              timerAttack = 2.1f - attackSpeed / 2f - myCalc.PlayerMode / 7f;
              if (timerAttack < 1f)
                timerAttack = 1f;
              if (distance < agrooRange)
              {
                int rn = Random.Range(0, 101);
                if (rn < 20 && distance < agrooRange)
                {
                  Hero.PlaySound(Random.Range(14, 19));
                }
              }
              // The calculatrice rolls damage between the scaled bounds. The thisMonster field is
              // passed along with it.
              Hero.takeDamages(myCalc.getPlayerDamage(damageLow, damageHi, false), thisMonster);
              // The damage shield sends a fixed amount back through takeDamages, so it can kill
              // this monster during its own strike.
              if (myCalc.BoostDamageShield)
              {
                takeDamages(myCalc.damageShieldAmount);
              }
            }
          }
        }
      }
    }
    // With legacy animation, idle is started when no known clip is playing. With an Animator, the
    // attack and hit values are reset half a second later, so they act as short pulses.
    if (charAnimator == null && alive)
    {
      if (!animation.IsPlaying("attack")
        && !animation.IsPlaying("attack2")
        && !animation.IsPlaying("gethit")
        && !animation.IsPlaying("idle")
        && !animation.IsPlaying("run")
        && !animation.IsPlaying("die"))
        animation.Play("idle");
    }
    else if (alive)
    {
      Invoke("resetAnimator", 0.5f);
    }
  }

  void resetAnimator()
  {
    charAnimator.SetFloat("attack", 0f);
    charAnimator.SetFloat("hit", 0f);
  }

  // every frame
  void Update()
  {
    // distance starts at 0 and is first set by Patrol. The floating text object is therefore
    // created only once the hero is within 200 squared, and not again for a corpse.
    if (myHud == null && alive && distance < 200 && distance > 0)
    {
      // The floating text is parented under HUDRoot.go and follows target, which must be assigned.
      myHud = NGUITools.AddChild(HUDRoot.go, HUDprefab);
      mText = myHud.GetComponentInChildren<HUDText>();
      myHud.GetComponent<UIFollowTarget>().target = target;
    }

    if (monsterName == "Barrel")
    {
      // A barrel's level is ceil(1.33 × current level), so level 6 gives 8.
      if (Level == 0) Level = (int)Mathf.Ceil(myCalc.CurrentLevel * 1.33f);

      // takeDamages sets a barrel's HP to 0. This frame turns it to -1 and restarts spawntime, and
      // after 3 seconds the wreck sinks 0.003 per frame until the 5-second Destroy.
      if (HP == 0)
      {
        spawntime = 0;
        HP = -1;
      }
      else
      if (HP == -1 && spawntime < 3)
      {
        spawntime += Time.deltaTime;
      }
      else if (HP == -1 && spawntime >= 3)
      {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 0.003f, transform.localPosition.z);
      }
      return;
    } // end barrels

    // The per-frame AI runs only within 85 squared of the hero.
    if (!gotOwnAI && distance < agrooRange + 60f)
    {
      // spawn - only Ruins
      if (spawner.Length > 0 && mode > 0 && maxSpawn > 0)
      {
        spawntime -= Time.deltaTime;
        if (spawntime < 0f)
        {
          SpawnMob();
          maxSpawn--;
          spawntime = 12;
        }
      }

      if (charAnimator != null && alive)
      {
        charAnimator.SetFloat("dead", 0f);
      }

      if (burntime > 0)
      {
        burntime -= Time.deltaTime;
      }
      else if (isburning)
      {
        isburning = false;
      }

      if (slowtime > 0)
      {
        slowtime -= Time.deltaTime;
      }
      else if (isslowed)
      {
        isslowed = false;
        // Until the next Patrol call sets it back to speed*0.6, the restored speed is
        // speed*(PlayerMode/2+0.6). Speed 2 with PlayerMode 2 gives 3.2.
        navigationAgent.speed = speed * (myCalc.PlayerMode / 2f + 0.6f);
        if (navigationAgent.speed < 0.9f)
          navigationAgent.speed = 0.9f;
      }

      if (weaktime > 0)
      {
        weaktime -= Time.deltaTime;
      }
      else if (isweakened)
      {
        isweakened = false;
      }

      if (armorlowertime > 0)
      {
        armorlowertime -= Time.deltaTime;
      }
      else if (isarmorlowered)
      {
        isarmorlowered = false;
      }

      // A stun keeps the agent disabled every frame. When it ends, Patrol is called while istun is
      // still true, so that call refreshes distance and speed and returns at the stun check, and
      // then the agent is enabled.
      if (stuntime > 0)
      {
        stuntime -= Time.deltaTime;
        navigationAgent.enabled = false;
      }
      else if (istun)
      {
        Patrol();
        istun = false;
        navigationAgent.enabled = true;
      }

      if (!istun)
      {
        if (HP > 0)
        {
          run = 0;
          if (mode == 1)
          {
            // While chasing, the destination and distance are refreshed every frame, so the range
            // checks react between Patrol calls.
            navigationAgent.enabled = true;
            if (player)
            {
              navigationAgent.destination = player.position;
              distance = (thisTransform.position - player.position).sqrMagnitude;
            }
            else
            {
              distance = 0;
            }
          }
          // Displacement per second since the last frame. Any movement sets the run weight to 2.
          float movespeed = Vector3.Distance(oldPosition, transform.position);
          oldPosition = transform.position;
          movespeed = Mathf.Abs(movespeed) / Time.deltaTime;
          if (movespeed > 0)
          {
            run = 2;
          }
          else
          {
            run = 0;
          }

          if (charAnimator == null)
          {
            animation.Blend("idle", 1.0f, 0.1f);
            animation.Blend("run", run, 0.1f);
            // The run clip speeds up with the monster: speed 3 plays it at 1.5.
            animation["run"].speed = speed / 2f;
          }
          else
            charAnimator.SetFloat("move", run);
          if (timerAttack > 0)
          {
            timerAttack -= Time.deltaTime;
          }
        }
        else
        {
          //no HP = no more mov
          if (alive)
          {
            // HP fell to zero without a killing takeDamages call, so this runs the death path
            // once; takeDamages then clears alive.
            takeDamages(0);
          }
          if (deathTime > 0)
          {
            deathTime -= Time.deltaTime;
          }
          else
          {
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.005f, transform.position.z);
          }
        }
      }
      else if (HP > 0)
      {
        if (charAnimator == null)
        {
          animation.Blend("idle", 1.0f, 0.1f);
          animation.Blend("run", 0, 0.1f);
        }
        else
          charAnimator.SetFloat("move", 0f);
      }
      else if (alive)
      {
        takeDamages(0);
      }
    }
    // Corpses sink 0.005 per frame once deathTime has run out.
    if (!alive && !gotOwnAI)
    {
      if (deathTime > 0)
      {
        deathTime -= Time.deltaTime;
      }
      else
      {
        transform.position = new Vector3(transform.position.x, transform.position.y - 0.005f, transform.position.z);
      }
    }
  }

  /// <summary>
  /// Entry for every hit, including burn ticks, damage shield and the zero-damage death call. For a
  /// barrel, any call destroys it.
  /// </summary>
  public void takeDamages(int damages)
  {

    if (monsterName == "Barrel")
    {
      autoTargeting.removeBarrel(this.gameObject);
      gameObject.name = "DestroyedBarrel";
      // spawner[0] is the intact model and spawner[1] the wreck, shown with a random turn.
      // LootBarrel also uses slots 2 and 3 as mob prefabs.
      Destroy(this.spawner[0]);
      //barrel destroyed
      this.spawner[1].renderer.enabled = true;
      this.spawner[1].transform.localEulerAngles = new Vector3(0f, Random.Range(0, 361), 0f);

      HP = 0;
      gameObject.name = "DestroyedBarrel";
      gameObject.collider.enabled = false;
      // Values 901 to 999 out of 0 to 999, just under 10%.
      if (Random.Range(0, 1000) > 900)
        Hero.PlaySound(74);
      Destroy(gameObject, 5f);
      //loot
      LootBarrel();
    }
    else if (alive)
    {

      // Negative damage is treated as positive. An elite takes 75%, so 100 becomes 75; lowered
      // armor with armoramount 20 then gives ceil(75 × 1.2) = 90.
      if (damages < 0)
        damages = -damages;
      if (isElite)
      {
        damages = (int)Mathf.Floor(damages * 0.75f);
      }
      if (isarmorlowered)
      {
        damages = (int)Mathf.Ceil(damages * (1f + (armoramount / 100f)));
      }
      HP -= (int)Mathf.Floor(damages);

      //SHOW HP Sprite - Update only if target
      if (HPSprite && HPSprite != null && HPSprite.CIBLE == gameObject)
        HPSprite.UpdateHp(maxHP, HP);

      if (HP > 0)
      {
        // Any hit the monster survives puts it straight into mode 2. A patrolling one (mode 0)
        // counts itself in the shared attacking counter, which its death takes back off.
        if (mode == 0)
          myCalc.attackingMonsters++;
        if (mode != 2)
          mode = 2;

        if (charAnimator == null)
        {
          if (!animation.IsPlaying("attack") && !animation.IsPlaying("attack2"))
            animation.Play("gethit");
        }
        else
        {
          charAnimator.SetFloat("hit", 1f);
        }
        // Effects only near the hero: the damage number, a 30% chance of a hurt sound, and the hit
        // effect when genericQuality is above 0.
        if (distance < agrooRange)
        {
          damagesToShow += damages;
          int rn = Random.Range(0, 100);
          if (rn < 30)
          {
            if (soundType == 0)
            {
              Hero.PlaySound(57);
            }
            else if (soundType == 1)
            {
              Hero.PlaySound(61);
            }
            else if (soundType == 2)
            {
              Hero.PlaySound(65);
            }
            else if (soundType == 3)
            {
              Hero.PlaySound(69);
            }
            else if (soundType == 4)
            {
              Hero.PlaySound(69);
            }
            else if (soundType == 5)
            {
              Hero.PlaySound(74);
            }
          }

          if (myCalc.genericQuality > 0)
          {
            StartCoroutine(showHit());
          }
        }
      }
      else
      {
        // Death: plays the die animation, removes the floating text, stops navigation and drops
        // this monster from auto-targeting.
        if (charAnimator == null)
        {
          animation.Stop();
          animation.Play("die");
        }
        else
        {
          charAnimator.SetFloat("move", 0f);
          charAnimator.SetFloat("dead", 1f);
        }
        if (monsterName == "King Lefaric")
          PlayerPrefs.GetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_13", 1);
        if (monsterName == "The Gatekeeper")
          PlayerPrefs.GetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_14", 1);
        if (monsterName == "Achamoth")
          PlayerPrefs.GetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_15", 1);
        if (monsterName == "Dagon")
          PlayerPrefs.GetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_16", 1);
        Destroy(myHud);
        gameObject.GetComponent<NavMeshAgent>().enabled = false;

        // unlink target
        autoTargeting.removeTarget(gameObject);
        Hero.LastAction = 0;
        myCalc.monsterKills++;
        // dagon
        if (monsterName == "Dagon")
        {
          if (GameObject.Find("AREA_LEVELUP"))
          {
            Destroy(GameObject.Find("AREA_LEVELUP"));
          }
          if (GameObject.Find("AREA_LEVEL0"))
          {
            GameObject.Find("AREA_LEVEL0").transform.localPosition = new Vector3(5.5f, -2f, 8.8f);
          }
          // allows to access next levels (+empire), level 0 to reset
          myCalc.PlayerMaxLevelExplored = 0;
          // increase modo / level
          if (myCalc.PlayerMode < 2) myCalc.PlayerMode++;

          // story dagon
          myCalc.showStory(17);
        }

        // Must run before mode becomes -1 below, or the shared counter would keep this monster's
        // slot.
        if (mode != 0)
          myCalc.attackingMonsters--;
        if (distance < agrooRange)
        {
          // For sound types 0 to 2 the roll gives the first clip below 40, the second below 80,
          // and silence otherwise.
          int rn = Random.Range(0, 101);
          if (distance < agrooRange)
          {

            if (soundType == 0)
            {
              if (rn < 40)
              {
                Hero.PlaySound(58);
              }
              else if (rn < 80)
              {
                Hero.PlaySound(59);
              }
            }
            else if (soundType == 1)
            {
              if (rn < 40)
              {
                Hero.PlaySound(62);
              }
              else if (rn < 80)
              {
                Hero.PlaySound(63);
              }
            }
            else if (soundType == 2)
            {
              if (rn < 40)
              {
                Hero.PlaySound(66);
              }
              else if (rn < 80)
              {
                Hero.PlaySound(67);
              }
            }
            else if (soundType == 3)
            {
              Hero.PlaySound(70);
            }
            else if (soundType == 4)
            {
              Hero.PlaySound(71);
            }
            else if (soundType == 5)
            {
              Hero.PlaySound(75);
            }
          }
        }

        // With alive false, later calls skip all hit handling. The name change and disabled
        // collider take the corpse out of other lookups and hits.
        alive = false;
        gameObject.name = "deadMob";
        gameObject.GetComponent<NavMeshAgent>().enabled = false;
        gameObject.collider.enabled = false;
        mode = -1;

        // update quests
        int questlevel = 5;
        if (monsterName == "King Lefaric")
        {
          // Quest flags are stored per character slot under LOADCHAR, and the quest marker is
          // hidden. The last boss clears those flags and saves the player.
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_37", 1);
          PlayerPrefs.SetInt("fight_4", 1);
          questlevel = 8;
          ((UISprite)GameObject.Find("QUEST1ON").GetComponent(typeof(UISprite))).enabled = false;
        }
        else if (monsterName == "The Gatekeeper")
        {
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_38", 1);
          PlayerPrefs.SetInt("fight_8", 1);
          questlevel = 12;
          ((UISprite)GameObject.Find("QUEST2ON").GetComponent(typeof(UISprite))).enabled = false;
        }
        else if (monsterName == "Achamoth")
        {
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_39", 1);
          PlayerPrefs.SetInt("fight_12", 1);
          questlevel = 15;
          ((UISprite)GameObject.Find("QUEST3ON").GetComponent(typeof(UISprite))).enabled = false;
        }
        else if (monsterName == "Dagon")
        {
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_37", 0);
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_38", 0);
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_39", 0);
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_40", 0);
          PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_23", 0);
          PlayerPrefs.SetInt("fight_13", 1);
          myCalc.voidSavePlayer();
          questlevel = 20;
          ((UISprite)GameObject.Find("QUEST4ON").GetComponent(typeof(UISprite))).enabled = false;
        }

        if (Level + questlevel >= myCalc.PlayerLevel)
        {
          Hero.gainXP(XP);
          Loot();
        }
        Destroy(gameObject, 5.0f);
      }
    }
  }

  /// <summary>
  /// Waits 0.3 seconds, then spawns a pooled blood effect at the monster's position.
  /// </summary>
  IEnumerator showHit()
    {

        yield return new WaitForSeconds(0.3f);

        //show animation damage
        Transform spellEffectVisual;
        spellEffectVisual = PathologicalGames.PoolManager.Pools["commonEffect"].Spawn("HitBlood" + Random.Range(1, 2));
        spellEffectVisual.position = transform.position;


    }



  public void Loot()
  {
    // Runs at most once, because looted is set first. Monsters that are neither boss nor elite
    // drop nothing 35% of the time.
    if (!looted)
    {
      looted = true;
      float rand;
      if (!isBoss && !isElite)
      {
        rand = (Random.value * 100f);
        if (rand < 35f)
        {
          return;
        }
      }
      // qualityMax 2 makes every bag below use the three-tier quality roll.
      qualityMax = 2;
      gameObject.name = "LOOTED";

      if (distance < agrooRange)
        Hero.PlaySound(54);

      // Random.Range with ints excludes the max, so maxloot 2 always yields 1. An elite of Level
      // 12 gets maxloot 4, so 1 to 3 items plus one, and at least 2.
      int maxloot = 2;
      if (isElite) maxloot = 2 + Level / 6;
      int numLoots = (int)Mathf.Ceil(Random.Range(1, maxloot));
      if (isElite)
      {
        numLoots++;
      }
      int lootNum;
      // qual is the roll a bag must beat. At 990 a bag gets quality 2 above 995 and 1 above 940;
      // at 500 it gets 2 above 505 and 1 above 450.
      int qual = 990;
      if (monsterName == "King Lefaric")
      {
        qual = 800;
        numLoots = 5;
        // Raising Level here lifts the bag levels and gold worked out below.
        Level = Level + 3;
      }
      else if (monsterName == "The Gatekeeper")
      {
        qual = 700;
        numLoots = 7;
        Level = Level + 2;
      }
      else if (monsterName == "Achamoth")
      {
        qual = 600;
        numLoots = 9;
        Level = Level + 1;
      }
      else if (monsterName == "Dagon")
      {
        qual = 500;
        numLoots = 12;
        Level = Level + 1;
      }
      else if (isBoss)
      {
        qual = 600;
        numLoots = 12;
        Level = Level + 1;
      }
      else if (isElite)
      {
        qual = 950;
        if (numLoots < 2)
          numLoots = 2;
        Level = Level + 2;
      }
      for (int i = 0; i < numLoots; i++)
      {
        // Boss tables: above 97 a gem outside the arena, above 95 a scroll, above 90 an HP potion,
        // above 80 a mana potion, then gold above 40 for the first boss and 20 for the others,
        // otherwise a bag. In the arena the gem band gives a scroll.
        rand = (Random.value * 100f);
        if (monsterName == "King Lefaric")
        {
          if (!myCalc.arena && rand > 97)
            lootNum = 5;
          else if (rand > 95)
            lootNum = 4;
          else if (rand > 90)
            lootNum = 2;
          else if (rand > 80)
            lootNum = 3;
          else if (rand > 40)
            lootNum = 1;
          else
            lootNum = 0;
        }
        else if (monsterName == "The Gatekeeper")
        {
          if (!myCalc.arena && rand > 97)
            lootNum = 5;
          else if (rand > 95)
            lootNum = 4;
          else if (rand > 90)
            lootNum = 2;
          else if (rand > 80)
            lootNum = 3;
          else if (rand > 20)
            lootNum = 1;
          else
            lootNum = 0;
        }
        else if (monsterName == "Achamoth")
        {
          if (!myCalc.arena && rand > 97)
            lootNum = 5;
          else if (rand > 95)
            lootNum = 4;
          else if (rand > 90)
            lootNum = 2;
          else if (rand > 80)
            lootNum = 3;
          else if (rand > 20)
            lootNum = 1;
          else
            lootNum = 0;
        }
        else if (monsterName == "Dagon")
        {
          if (!myCalc.arena && rand > 97)
            lootNum = 5;
          else if (rand > 95)
            lootNum = 4;
          else if (rand > 90)
            lootNum = 2;
          else if (rand > 80)
            lootNum = 3;
          else if (rand > 20)
            lootNum = 1;
          else
            lootNum = 0;
        }
        else if (isBoss)
        {
          if (!myCalc.arena && rand > 97)
            lootNum = 5;
          else if (rand > 95)
            lootNum = 4;
          else if (rand > 90)
            lootNum = 2;
          else if (rand > 80)
            lootNum = 3;
          else if (rand > 20)
            lootNum = 1;
          else
            lootNum = 0;
        }
        else if (isElite)
        {
          // Elite and normal tables have no potions: above 98 a gem outside the arena, above 90 a
          // scroll, then a bag above 20 for elites or 70 for normal monsters, otherwise gold.
          if (!myCalc.arena && rand > 98)
            lootNum = 5;
          else if (rand > 90)
            lootNum = 4;
          else if (rand > 20)
            lootNum = 0;
          else
            lootNum = 1;
        }
        else
        {
          if (!myCalc.arena && rand > 98)
            lootNum = 5;
          else if (rand > 90)
            lootNum = 4;
          else if (rand > 70)
            lootNum = 0;
          else
            lootNum = 1;
        }

        GameObject loot = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(Loots[lootNum]) as GameObject));


        lootDrop ld = loot.GetComponent<lootDrop>();


        if (lootNum == 0)
        {
          loot.name = "lootBag";
          if (ld.forceQuality == 2 && !isQual)
            loot.name = "NOTHING";
          // Bag level range: Level 12 gives sup 15 (under 40 and under a player level of 20 plus
          // 1) and inf 15 - 1 = 14. The int Random.Range excludes sup, so the bag is level 14.
          int sup = (int)Mathf.Floor(Level * 1.25f);
          if (sup > 40)
          {
            sup = 40;
          }
          if (sup > myCalc.PlayerLevel + 1)
            sup = myCalc.PlayerLevel + 1;
          int inf = (int)Mathf.Floor(sup - sup/10);
          if (inf < 1)
            inf = 1;
          ld.forceLevel = (int)Mathf.Floor(Random.Range(inf, sup));
          if (qualityMax == 0)
          {
            float qualityRoll = (Random.Range(0, 1001));
            if (qualityRoll > qual)
            {
              ld.forceQuality = 1;
            }
            else
            {
              ld.forceQuality = 0;
            }
          }
          else if (qualityMax == 1)
          {
            float qualityRoll = (Random.Range(0, 1001));
            if (qualityRoll > qual - 20)
            {
              ld.forceQuality = 1;
            }
            else
            {
              ld.forceQuality = 0;
            }
          }
          else if (qualityMax == 2)
          {
            //random number between 2 thresholds 970 - 1001 -> 1001 970
            float qualityRoll = (Random.Range(0, 1001));
            if (qualityRoll > qual + 5)
            {
              ld.forceQuality = 2;
            }
            else if (qualityRoll > qual - 50)
            {
              ld.forceQuality = 1;
            }
            else
            {
              ld.forceQuality = 0;
            }
          }
        }
        else if (lootNum == 2)
        {
          loot.name = "lootPotionHP";
        }
        else if (lootNum == 3)
        {
          loot.name = "lootPotionMana";
        }
        else if (lootNum == 1)
        {

          loot.name = "lootGold";
          // A roll of 100 gives multiplier 2 only for an elite with isQual set. Rolls of 96 to 100
          // give 1.
          float goldRoll = Random.Range(0, 101);
          int multi;
          if (goldRoll > 99)
            multi = 2;
          else if (goldRoll > 95)
            multi = 1;
          else
            multi = 0;
          if (!isElite && multi == 2) multi = 1;
          if (!isQual && multi == 2) multi = 1;

          ld.forceLevel = myCalc.getLootGold(Level, multi, Random.Range(0, 3));
        }
        if (lootNum == 5) loot.name = "lootGem"; // Display not normal bag

        // Compares the y part of the rotation quaternion to choose which axis the loot is
        // scattered along.
        if (transform.localRotation.y < 1f)// 0 is face right (as loot is horizontal)
        {
          loot.transform.position = new Vector3(transform.position.x + Random.value / 2f + 0.2f, transform.position.y, transform.position.z + Random.value - 0.5f);
        }
        else // other direction, so Z is preferred to x
        {
          loot.transform.position = new Vector3(transform.position.x + Random.value - 0.5f, transform.position.y, transform.position.z - Random.value / 2f - 0.2f);
        }
        ld.myCalc = myCalc;
        ld.Hero = Hero;
        // Init is called only after myCalc and Hero are assigned.
        ld.Init();
      }
    }
  }

  /// <summary>
  /// Barrel outcome from 0 to 100: 96-100 scroll, 91-95 bag, 71-90 gold, 66-70 a summoned mob,
  /// 61-65 a missile at the hero, and nothing at 60 or below.
  /// </summary>
  void LootBarrel()
  {
    int rand = Random.Range(0, 101);
    int lootNum = 0; // gold
    // Barrels never set qualityMax, so their bags use the first roll: quality 1 above 990.
    int qual = 990;
    //35% goods
    bool spawn = false;
    if (rand > 95)
    {
      lootNum = 4; // scroll
    }
    else if (rand > 90)
    {
      lootNum = 0; // bag
    }
    else if (rand > 70)
    {
      lootNum = 1; // gold
    }
    else if (rand > 65)
    {
      Hero.PlaySound(42);
      // The int range excludes 4, so the mob comes from spawner slot 2 or 3.
      int mobIndex = Random.Range(2, 4);
      // load spawn
      GameObject clone = ((GameObject)UnityEngine.Object.Instantiate(spawner[mobIndex]));
      if (GameObject.Find("SPAWN"))
        clone.transform.parent = GameObject.Find("SPAWN").transform;
      else
        clone.transform.parent = GameObject.Find("Spawner").transform;
      clone.transform.position = new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z + 0.2f);
      clone.name = "monster";
      monster mos = ((monster)clone.GetComponent(typeof(monster)));
      mos.Level = myCalc.PlayerLevel;
      mos.player = player;
      mos.myCalc = myCalc;
      mos.Hero = Hero;
      mos.isElite = false;
      mos.autoTargeting = autoTargeting;
      // The mob gets stats for the player's level. Its own Start scales the damage again.
      mos.HP = myCalc.getMonsterHP(myCalc.PlayerLevel, 0);
      mos.XP = myCalc.getMonsterXP(myCalc.PlayerLevel, 0);
      mos.damageLow = (int)Mathf.Ceil(myCalc.getMonsterMinDamage(myCalc.PlayerLevel, 0) * 0.8f);
      mos.damageHi = (int)Mathf.Ceil(myCalc.getMonsterMaxDamage(myCalc.PlayerLevel, 0) * 0.8f);
      spawn = true;
    }
    else if (rand > 60)
    {

      Transform clone;
      // The barrel fires distanceSpell[0] from poolName, so barrels need both set.
      clone = PathologicalGames.PoolManager.Pools[poolName].Spawn(distanceSpell[0].transform);
      clone.position = new Vector3(thisTransform.position.x, thisTransform.position.y + 0.6f, thisTransform.position.z);
      clone.LookAt(new Vector3(player.position.x, player.position.y + 0.6f, player.position.z));
      missileForward sc = ((missileForward)clone.GetComponent(typeof(missileForward)));
      sc.Hero = Hero;
      sc.myCalc = myCalc;
      int tmplevel = (int)Mathf.Ceil(myCalc.PlayerLevel / 3.5f);
      if (tmplevel < 1)
        tmplevel = 1;
      sc.level = tmplevel;
      sc.source = 1;
      return;
    }
    else
    {
      return;
    }

    if (!spawn)
    {
      GameObject loot = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(Loots[lootNum]) as GameObject));

      lootDrop ld = loot.GetComponent<lootDrop>();

      if (lootNum == 0)
      {
        loot.name = "lootBag";
        if (ld.forceQuality == 2 && !isQual)
          loot.name = "NOTHING";
        // For a barrel, Level was set in Update from the current level.
        int sup = (int)Mathf.Floor(Level * 1.25f);
        if (sup > 40)
        {
          sup = 40;
        }
        if (sup > myCalc.PlayerLevel + 1)
          sup = myCalc.PlayerLevel + 1;
        int inf = (int)Mathf.Floor(sup - sup/10);
        if (inf < 1)
          inf = 1;
        ld.forceLevel = (int)Mathf.Floor(Random.Range(inf, sup));
        if (qualityMax == 0)
        {
          float qualityRoll = (Random.Range(0, 1001));
          if (qualityRoll > qual)
          {
            ld.forceQuality = 1;
          }
          else
          {
            ld.forceQuality = 0;
          }
        }
        else if (qualityMax == 1)
        {
          float qualityRoll = (Random.Range(0, 1001));
          if (qualityRoll > qual - 20)
          {
            ld.forceQuality = 1;
          }
          else
          {
            ld.forceQuality = 0;
          }
        }
        else if (qualityMax == 2)
        {
          //random number between 2 thresholds 970 - 1001 -> 1001 970
          float qualityRoll = (Random.Range(0, 1001));
          if (qualityRoll > qual + 5)
          {
            ld.forceQuality = 2;
          }
          else if (qualityRoll > qual - 50)
          {
            ld.forceQuality = 1;
          }
          else
          {
            ld.forceQuality = 0;
          }
        }
      }
      else if (lootNum == 2)
      {
        loot.name = "lootPotionHP";
      }
      else if (lootNum == 3)
      {
        loot.name = "lootPotionMana";
      }
      else if (lootNum == 1)
      {

        loot.name = "lootGold";
        float goldRoll = Random.Range(0, 101);
        int multi;
        if (goldRoll > 99)
          multi = 2;
        else if (goldRoll > 95)
          multi = 1;
        else
          multi = 0;
        if (!isElite && multi == 2) multi = 1;
        if (!isQual && multi == 2) multi = 1;

        ld.forceLevel = myCalc.getLootGold(Level, multi, Random.Range(0, 3));
      }

      if (transform.localRotation.y < 1f)// 0 is face right (as loot is horizontal)
      {
        loot.transform.position = new Vector3(transform.position.x + Random.value / 2f + 0.2f, transform.position.y, transform.position.z + Random.value - 0.5f);
      }
      else // other direction, so Z is preferred to x
      {
        loot.transform.position = new Vector3(transform.position.x + Random.value - 0.5f, transform.position.y, transform.position.z - Random.value / 2f - 0.2f);
      }
      ld.myCalc = myCalc;
      ld.Hero = Hero;
      ld.Init();
    }
  }

  /// <summary>
  /// Summons a random spawner entry next to this monster under the same parent, with stats two
  /// levels lower: Level 12 summons a level 10 mob.
  /// </summary>
  void SpawnMob()
  {
    Hero.PlaySound(42);

    int rnd = Random.Range(0, spawner.Length);
    // load spawn
    GameObject clone = (GameObject)UnityEngine.Object.Instantiate(spawner[rnd]);
    clone.transform.parent = transform.parent.transform;
    clone.transform.localPosition = new Vector3(transform.localPosition.x + 0.2f, transform.localPosition.y, transform.localPosition.z + 0.2f);
    clone.name = "monster";
    monster mos = ((monster)clone.GetComponent(typeof(monster)));
    mos.Level = Level - 2;
    mos.player = player;
    mos.myCalc = myCalc;
    mos.Hero = Hero;
    mos.isElite = false;
    mos.autoTargeting = autoTargeting;
    mos.HP = myCalc.getMonsterHP(Level-2, 0);
    mos.XP = myCalc.getMonsterXP(Level-2, 0);
    mos.damageLow = (int)Mathf.Ceil(myCalc.getMonsterMinDamage(Level-2, 0) * 0.8f);
    mos.damageHi = (int)Mathf.Ceil(myCalc.getMonsterMaxDamage(Level-2, 0) * 0.8f);
  }
}
