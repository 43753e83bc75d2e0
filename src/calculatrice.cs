/*
 * Keeps one character's state in PlayerPrefs under numbered keys of the form SAVE{slot}_{n}, and
 * reads the slot from LOADCHAR each time. InitPlayer either writes a fresh character with starting
 * stats, spells and gear, or calls loadPlayer, and then picks the spawn point, trims the scene and
 * starts the music. voidSavePlayer and the coroutine savePlayer write the fields back and
 * recompute an MD5 check string stored under VER{slot}. Items in the bag, equipment and stash go
 * through saveActualStuff and loadActualStuff under separate CONCRETE keys. The same class runs
 * the once-a-second HP and MP regeneration and damage over time, moves UI windows on and off
 * screen, and refreshes stat labels, bars and tooltips.
 */
using UnityEngine;

public partial class calculatrice : MonoBehaviour {

	// Init or load the player!
	void InitPlayer(){

		// The character slot chosen elsewhere; every key below is built from it, so slot 2 reads
		// "SAVE2_0" next.
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");
		// Key _0 is read here as an existence flag, but voidSavePlayer writes PlayerLevel into it,
		// so any saved level of 1 or more counts as an existing character; a missing key reads as
		// 0.
		int characterLoaded = PlayerPrefs.GetInt("SAVE" + charNumber + "_0");
		// IF IS THE FIRST TIME OF THIS CHARACTER PLAYING , INIT VARIABLES.
		if(charNumber == 0 || characterLoaded == 0){
			// Slot number 0 takes this first-time path whatever its key _0 holds; other slots take
			// it only when _0 is zero or missing.
			this.PlayerName = PlayerPrefs.GetString("SAVE" + charNumber + "_CHARNAME");
			// The name goes to the label 0_TITLE here, while loadPlayer writes it to STATS_TITLE.
			GameObject.Find("0_TITLE").GetComponent<UILabel>().text = this.PlayerName;

			characterLoaded = 1;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_0" , characterLoaded);

			this.PlayerSpellsLearnt = 1;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_1" , this.PlayerSpellsLearnt);
			this.PlayerArmor = 2;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_2" , this.PlayerArmor);
			this.PlayerResist = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_3" , this.PlayerResist);

			// These defaults are shared by all four classes, and the branches below override only
			// what differs: a barbarian ends with 25 HP and 5 MP, a magician with 10 HP and 20 MP.
			this.PlayerHP = 10;
			this.CurrentPlayerHP = 10;
			this.PlayerMP = 5;
			this.CurrentPlayerMP = 5;
			
			// If is A PALADIN initializate base stats, DEX class
		    if(this.playerGender == 0){
		    	this.PlayerSTR = 5;
				this.PlayerDEX = 10;
				this.PlayerINT = 5;
				this.PlayerVIT = 5;
		    }
			// If is A BARBARIAN initializate base stats, VIT class
		    else if(this.playerGender == 1){
		    	this.PlayerSTR = 5;
				this.PlayerDEX = 5;
				this.PlayerINT = 5;
				this.PlayerVIT = 10;
				this.PlayerHP = 25;
				this.CurrentPlayerHP = 25;
			}
			// If is A WARRIOR initializate base stats, STR class
		    else if(this.playerGender == 2){
		    	this.PlayerSTR = 10;
				this.PlayerDEX = 5;
				this.PlayerINT = 5;
				this.PlayerVIT = 5;
			}
			// If is A MAGICIAN initializate base stats, INT class
		    else if(this.playerGender == 3){
		    	this.PlayerSTR = 5;
				this.PlayerDEX = 5;
				this.PlayerINT = 10;
				this.PlayerMP = 20;
				this.CurrentPlayerMP = 20;
				this.PlayerVIT = 5;
			}
			// These keys are written before the starting shield is added below, so keys 6 to 13
			// hold the class base values, e.g. STR 5, DEX 10, INT 5, VIT 5 for playerGender 0; a
			// playerGender outside 0 to 3 matches no branch and keeps whatever STR to VIT already
			// held.
			PlayerPrefs.SetInt("SAVE" + charNumber + "_6" , this.PlayerHP);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_7" , this.CurrentPlayerHP);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_8" , this.PlayerMP);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_9" , this.CurrentPlayerMP);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_10" , this.PlayerSTR);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_11" , this.PlayerDEX);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_12" , this.PlayerINT);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_13" , this.PlayerVIT);

			// Bonus totals start at zero, so the shield's stats added below are the only bonus a
			// new character has.
			this.PlayerBonusSTR = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_14" , this.PlayerBonusSTR);
			this.PlayerBonusDEX = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_15" , this.PlayerBonusDEX);
			this.PlayerBonusINT = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_16" , this.PlayerBonusINT);
			this.PlayerBonusVIT = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_17" , this.PlayerBonusVIT);

			// Four points to spend at creation; refreshPanels enables the plus buttons from this
			// count.
			this.PlayerAvailablePoints = 4;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_18" , this.PlayerAvailablePoints);

			this.PlayerGold = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_19" , this.PlayerGold);
			this.PlayerXP = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_20" , this.PlayerXP);
			this.PotionHP = 2;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_21" , this.PotionHP);
			this.PotionMP = 2;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_22" , this.PotionMP);
			
			this.PlayerMaxLevelExplored = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_23" , this.PlayerMaxLevelExplored);
			this.PlayerMode = 0; // NORMAL
			PlayerPrefs.SetInt("SAVE" + charNumber + "_24" , this.PlayerMode);
			this.CurrentLevel = 0; // HOMETOWN
			PlayerPrefs.SetInt("SAVE" + charNumber + "_25" , this.CurrentLevel);
			this.timePlayed = 0;
			PlayerPrefs.SetFloat("SAVE" + charNumber + "_26" , this.timePlayed);
			this.monsterKills = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_27" , this.monsterKills);
			this.totalGold = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_28" , this.totalGold);
			this.maxGold = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_29" , this.maxGold);
			
			// STORY START
			this.Story = 0;
			PlayerPrefs.SetInt("SAVE" + charNumber + "_30" , this.Story);
			
			// Keys 31 to 33 are the three spell bar entries that loadPlayer reads back into
			// Hero.SPELL1 to SPELL3; 0 leaves a box empty.
			PlayerPrefs.SetInt("SAVE" + charNumber + "_31" , 0);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_32" , 0);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_33" , 0);
			
			// Key 36 drives the spawn choice further down, and with 0 a new hometown character
			// spawns at SPAWNFROM_0; key 43 is the one loadPlayer reads into PlayerGems.
			PlayerPrefs.SetInt("SAVE" + charNumber + "_36" , 0);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_43", 0);
			
			PlayerPrefs.SetInt("SAVE" + charNumber + "_45", 0);

			// The 48 spell levels go to keys 51 to 98 (index i to key 51 + i); only spell 11
			// starts at level 1, and it also becomes the hero's attack spell below.
			for(int i=0; i<48; i++){
				if(i == 11)
					this.PlayerSpells[i] = 1;
				else
					this.PlayerSpells[i] = 0;

				PlayerPrefs.SetInt("SAVE" + charNumber + "_" + (51 + i) , this.PlayerSpells[i]);

				// Labels named level_spell_i are optional; a missing one is skipped.
				myGo = GameObject.Find("level_spell_"+i);
				if(myGo){
					myGo.GetComponent<UILabel>().text = "" + this.PlayerSpells[i] + "";
				}
			}
			
			Hero.attackSpell = 11;
			
			// We get the initial stuff and put it in hand generating item.
			GameObject AuxShieldGO = generateItem(1,1,100,100,1,7,1,0,0);
			itemStuff AuxShield = AuxShieldGO.GetComponent<itemStuff>();
			AuxShield.stuffPosition = 8;
			AuxShield.Init();
			
			this.Stuff[8] = AuxShieldGO.gameObject;
			
			// Gear stats are added twice: to the total (PlayerSTR and so on) and to the bonus part
			// (PlayerBonusSTR and so on), so the bonus can later be told apart from the base.
			this.PlayerSTR = this.PlayerSTR + AuxShield.STR;
			this.PlayerBonusSTR = this.PlayerBonusSTR + AuxShield.STR;
			this.PlayerDEX = this.PlayerDEX + AuxShield.DEX;
			this.PlayerBonusDEX = this.PlayerBonusDEX + AuxShield.DEX;
			this.PlayerINT = this.PlayerINT + AuxShield.INT;
			this.PlayerBonusINT = this.PlayerBonusINT + AuxShield.INT;
			this.PlayerVIT = this.PlayerVIT + AuxShield.VIT;
			this.PlayerBonusVIT = this.PlayerBonusVIT + AuxShield.VIT;

			this.PlayerArmor += AuxShield.ARMOR;
			this.PlayerResist += AuxShield.RESIST;

			// Each point of VIT from gear adds 3 HP and each point of INT adds 3 MP, on top of the
			// item's flat HP and MP: VIT 2 with HP 4 gives 10 more HP.
			this.PlayerHP += AuxShield.HP + (AuxShield.VIT * 3);
			this.PlayerMP += AuxShield.MP + (AuxShield.INT * 3);

			// The damage range is taken from the shield, and only this range is written back to
			// keys 4 and 5 at this point.
			this.PlayerMinDMG = AuxShield.DMGMin;
			this.PlayerMaxDMG = AuxShield.DMGMax;
			
			PlayerPrefs.SetInt("SAVE" + charNumber + "_4" , this.PlayerMinDMG);
			PlayerPrefs.SetInt("SAVE" + charNumber + "_5" , this.PlayerMaxDMG);

			refreshPanels();
			
			// A second starting item is put in bag slot 1; both items reach PlayerPrefs through
			// saveActualStuff just after.
			GameObject AuxHP = generateItem(1,1,100,100,2,24,1,0,0);
			itemStuff AuxHPItem = AuxHP.GetComponent<itemStuff>();
			AuxHPItem.invPosition = 1;
			AuxHPItem.Init();
			
			saveActualStuff();

			// The check value: keys 0 to 49 except 26, which holds a float, are summed with
			// missing keys counting as 0, 16 is added (3+1+4+1+1+6), and the decimal text is
			// hashed, so a sum of 100 hashes the string "116". voidSavePlayer and savePlayer
			// repeat this exactly, so a change must be made in all three.
			int auxChecksum = 0;
			for(int i=0; i<50;i++){
				if(i != 26){
					// We sum the value
					auxChecksum += PlayerPrefs.GetInt("SAVE" + charNumber + "_" + i);
				}
			}
			auxChecksum = auxChecksum + 3 + 1 + 4 + 1 + 1 + 6;
			string checksumdata = Md5Sum(System.Convert.ToString(auxChecksum));

			PlayerPrefs.SetString("VER" + charNumber , checksumdata);

			// Flushes PlayerPrefs to disk so the new character is stored before play goes on.
			PlayerPrefs.Save();	
		}
		else {
			loadPlayer();
		}

		// Merchant stock is built only in the hometown (level 0); on other levels the UIMerchant
		// children are destroyed further down.
		if(CurrentLevel == 0)
			GenerateMerchantsStuff();

		// If you are exploring new areas, save!
		if(CurrentLevel > PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_23"))
		{
			// Reaching a deeper level than key 23 records raises it and saves at once: entering
			// level 3 with 2 stored writes 3.
			PlayerMaxLevelExplored = CurrentLevel;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_23" , PlayerMaxLevelExplored);
			voidSavePlayer();
		}

		// Refreshed again so the labels show the loaded or updated values.
		refreshPanels();

		// The hero's own position is the fallback when no marker below applies.
		Transform spawnPos = GameObject.Find("Hero").transform;
		if(arena)
			spawnPos = GameObject.Find("SPAWNFROM_0").transform;
		else if(CurrentLevel == 0){
			// In the hometown, a scene without SPAWNFROM_0 reloads the hometown scene; otherwise
			// key 36 chooses: 0 or 13 gives SPAWNFROM_0, 1 gives SPAWNFROM_1, anything else
			// SPAWNFROM_Potion.
			if(!GameObject.Find("SPAWNFROM_0")){
				showLoader(0);
				PlayerPrefs.Save();
				Application.LoadLevel("CHAPTER_0_TYPE_0");
			}
			else if(PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36") == 0 || PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36") == 13)
				spawnPos = GameObject.Find("SPAWNFROM_0").transform;
			else if(PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36") == 1)
				spawnPos = GameObject.Find("SPAWNFROM_1").transform;
			else
				spawnPos = GameObject.Find("SPAWNFROM_Potion").transform;
		}
		// Evitaremos que puedan trampearnos moviendo el ultimo nivel del save a otro en el que no est√°n
		else if(PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36") > CurrentLevel){
			// Key 36 above the current level means the hero arrives from a deeper level, so
			// SPAWN_FROMDOWN is used when the scene has it.
			if(GameObject.Find("SPAWN_FROMDOWN"))
				spawnPos = GameObject.Find("SPAWN_FROMDOWN").transform;
			else{
				// Without that marker the character is sent home: control and navigation stop, the
				// weapon object is removed, keys 36 and 25 are reset to 0, the save is written and
				// flushed, and the hometown scene is loaded.
				showLoader(0);
				Hero.currentState = (int)characterControl.STATE.SP_GIVEUP;
				Hero.navigationAgent.enabled = false;
				if(GameObject.Find("PLAYER_WEAPON"))
					Destroy(GameObject.Find("PLAYER_WEAPON"));
				PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36" , 0);
				CurrentLevel = 0;
				PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25" , CurrentLevel);
				voidSavePlayer();
				PlayerPrefs.Save();
				Application.LoadLevel("CHAPTER_0_TYPE_0");
			}
		}
		else{
			// Otherwise the hero arrives from above and uses SPAWN_FROMUP; a missing marker leads
			// to the same return home as in the branch before.
			if(GameObject.Find("SPAWN_FROMUP"))
				spawnPos = GameObject.Find("SPAWN_FROMUP").transform;
			else{
				showLoader(0);
				Hero.currentState = (int)characterControl.STATE.SP_GIVEUP;
				Hero.navigationAgent.enabled = false;
				if(GameObject.Find("PLAYER_WEAPON"))
					Destroy(GameObject.Find("PLAYER_WEAPON"));
				PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36" , 0);
				CurrentLevel = 0;
				PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25" , CurrentLevel);
				voidSavePlayer();
				PlayerPrefs.Save();
				Application.LoadLevel("CHAPTER_0_TYPE_0");
			}
		}

		// AREA4TO1 is kept only on levels 5 and 9.
		if(CurrentLevel != 5 && CurrentLevel != 9)
			if(GameObject.Find("AREA4TO1"))
				Destroy(GameObject.Find("AREA4TO1"));

		if(CurrentLevel != 0)
		{
			// Merchant entries are kept only in the hometown, where GenerateMerchantsStuff filled
			// them.
			foreach (Transform child in GameObject.Find("UIMerchant").transform) {
			    Destroy(child.gameObject);
			}
		}
		
		// The hero is placed only after every spawn choice and scene change above.
		GameObject.Find("Hero").GetComponent<characterControl>().spawn(spawnPos);

		// Panels are made static after setup; hideWindow and showWindow switch them back before
		// moving anything.
		staticPanel(true);

		// We free memory
		Resources.UnloadUnusedAssets ();

		// Music: level 0 plays Arena only when arena is set; levels 1 to 4, 5 to 8, 9 to 12 and 13
		// up pick chapters 1 to 4; the hometown without arena starts no track here.
		SoundManager.SetVolumeMusic(0.2f);
		if(CurrentLevel == 0 && arena)
			SoundManager.PlayConnection("Arena" ,false ,0);
		else if(CurrentLevel > 0 && CurrentLevel < 5)
			SoundManager.PlayConnection("Chapter 1" ,false ,0);
		else if(CurrentLevel > 4 && CurrentLevel < 9)
			SoundManager.PlayConnection("Chapter 2" ,false ,0);
		else if(CurrentLevel > 8 && CurrentLevel < 13)
			SoundManager.PlayConnection("Chapter 3" ,false ,0);
		else if(CurrentLevel > 12)
			SoundManager.PlayConnection("Chapter 4" ,false ,0);
	}

	/// <summary>
	/// Reads the fields back from the same keys InitPlayer and voidSavePlayer write, rebuilds the
	/// spell bar buttons and spell level labels, and loads the items last through loadActualStuff.
	/// </summary>
	public void loadPlayer(){
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");
		
		this.PlayerName = PlayerPrefs.GetString("SAVE" + charNumber + "_CHARNAME");
		GameObject.Find("STATS_TITLE").GetComponent<UILabel>().text = this.PlayerName;
		// SAVE_0 = CHARACTER `EXISTS
		this.PlayerLevel = PlayerPrefs.GetInt("SAVE" + charNumber + "_0");
		this.PlayerSpellsLearnt = PlayerPrefs.GetInt("SAVE" + charNumber + "_1");
		this.PlayerArmor = PlayerPrefs.GetInt("SAVE" + charNumber + "_2");
		this.PlayerResist = PlayerPrefs.GetInt("SAVE" + charNumber + "_3");
		this.PlayerMinDMG = PlayerPrefs.GetInt("SAVE" + charNumber + "_4");
		this.PlayerMaxDMG = PlayerPrefs.GetInt("SAVE" + charNumber + "_5");
		this.PlayerHP = PlayerPrefs.GetInt("SAVE" + charNumber + "_6");
		this.CurrentPlayerHP = PlayerPrefs.GetInt("SAVE" + charNumber + "_7");
		// The stored current HP and MP are read but replaced by the maxima, so a load starts with
		// full HP and MP.
		this.CurrentPlayerHP = this.PlayerHP;
		this.PlayerMP = PlayerPrefs.GetInt("SAVE" + charNumber + "_8");
		this.CurrentPlayerMP = PlayerPrefs.GetInt("SAVE" + charNumber + "_9");
		this.CurrentPlayerMP = this.PlayerMP;
		this.PlayerSTR = PlayerPrefs.GetInt("SAVE" + charNumber + "_10");
		this.PlayerDEX = PlayerPrefs.GetInt("SAVE" + charNumber + "_11");
		this.PlayerINT = PlayerPrefs.GetInt("SAVE" + charNumber + "_12");
		this.PlayerVIT = PlayerPrefs.GetInt("SAVE" + charNumber + "_13");
		this.PlayerBonusSTR = PlayerPrefs.GetInt("SAVE" + charNumber + "_14");
		this.PlayerBonusDEX = PlayerPrefs.GetInt("SAVE" + charNumber + "_15");
		this.PlayerBonusINT = PlayerPrefs.GetInt("SAVE" + charNumber + "_16");
		this.PlayerBonusVIT = PlayerPrefs.GetInt("SAVE" + charNumber + "_17");
		// Only this key has a default: when key 18 is missing, the field keeps its present value
		// instead of becoming 0.
		this.PlayerAvailablePoints = PlayerPrefs.GetInt("SAVE" + charNumber + "_18" ,this.PlayerAvailablePoints);
		this.PlayerGold = PlayerPrefs.GetInt("SAVE" + charNumber + "_19");
		this.PlayerXP = PlayerPrefs.GetInt("SAVE" + charNumber + "_20");
		this.PotionHP = PlayerPrefs.GetInt("SAVE" + charNumber + "_21");
		this.PotionMP = PlayerPrefs.GetInt("SAVE" + charNumber + "_22");
		this.PlayerMaxLevelExplored = PlayerPrefs.GetInt("SAVE" + charNumber + "_23");
		this.PlayerMode = PlayerPrefs.GetInt("SAVE" + charNumber + "_24");
		this.CurrentLevel = PlayerPrefs.GetInt("SAVE" + charNumber + "_25");
		this.timePlayed = PlayerPrefs.GetFloat("SAVE" + charNumber + "_26");
		this.monsterKills = PlayerPrefs.GetInt("SAVE" + charNumber + "_27");
		this.totalGold = PlayerPrefs.GetInt("SAVE" + charNumber + "_28");
		this.maxGold = PlayerPrefs.GetInt("SAVE" + charNumber + "_29");
		// STORY START
		this.Story = PlayerPrefs.GetInt("SAVE" + charNumber + "_30");
		Hero.SPELL1 = PlayerPrefs.GetInt("SAVE" + charNumber + "_31");
		Hero.SPELL2 = PlayerPrefs.GetInt("SAVE" + charNumber + "_32");
		Hero.SPELL3 = PlayerPrefs.GetInt("SAVE" + charNumber + "_33");

		this.PlayerGems = PlayerPrefs.GetInt("SAVE" + charNumber + "_43");


		// SPELLS
		if(Hero.SPELL1 > 0){
			// For each filled bar entry (value above 0) the prefab SpellsButtons[value] is placed
			// at the box, parented beside it, scaled to 0.7 and named SPELLCASTn, and the box's
			// own collider is switched off; the value must be below 48, the array's length.
			Transform spellBox = GameObject.Find("BOXBG1").transform;
			spellBox.gameObject.GetComponent<Collider>().enabled = false;
			GameObject go = (GameObject)Instantiate(SpellsButtons[Hero.SPELL1], new Vector3(spellBox.position.x, spellBox.position.y, spellBox.position.z), Quaternion.Euler(0, 0, 0));
			go.transform.parent = spellBox.parent.transform;
			go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			go.transform.localRotation = spellBox.localRotation;
			go.name = "SPELLCAST1";
		}
		if(Hero.SPELL2 > 0){
			Transform spellBox = GameObject.Find("BOXBG2").transform;
			spellBox.gameObject.GetComponent<Collider>().enabled = false;
			GameObject go = (GameObject)Instantiate(SpellsButtons[Hero.SPELL2], new Vector3(spellBox.position.x, spellBox.position.y, spellBox.position.z), Quaternion.Euler(0, 0, 0));
			go.transform.parent = spellBox.parent.transform;
			go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			go.transform.localRotation = spellBox.localRotation;
			go.name = "SPELLCAST2";
		}
		if(Hero.SPELL3 > 0){
			Transform spellBox = GameObject.Find("BOXBG3").transform;
			spellBox.gameObject.GetComponent<Collider>().enabled = false;
			GameObject go = (GameObject)Instantiate(SpellsButtons[Hero.SPELL3], new Vector3(spellBox.position.x, spellBox.position.y, spellBox.position.z), Quaternion.Euler(0, 0, 0));
			go.transform.parent = spellBox.parent.transform;
			go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			go.transform.localRotation = spellBox.localRotation;
			go.name = "SPELLCAST3";
		}

		// Spell levels come back from keys 51 to 98, the layout InitPlayer writes.
		for(int i=0; i<48; i++){
			this.PlayerSpells[i] = PlayerPrefs.GetInt("SAVE" + charNumber + "_" + (51 + i));
			myGo = GameObject.Find("level_spell_"+i);
			if(myGo){
				myGo.GetComponent<UILabel>().text = "" + this.PlayerSpells[i] + "";
			}
		}

		// Items come last, after the stats they are shown with.
		loadActualStuff();
	}

	// SAVEPLAYER
	public void voidSavePlayer(){
		// Writes the character fields to their keys, folds play time in, recomputes the check
		// string and saves the items; it does not call PlayerPrefs.Save, so flushing is left to
		// the caller, as InitPlayer does after calling it.
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");

		// Key 0 gets the level; any level of 1 or more also keeps the slot counting as existing
		// for InitPlayer.
		PlayerPrefs.SetInt("SAVE" + charNumber + "_0" , this.PlayerLevel);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_1" , this.PlayerSpellsLearnt);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_2" , this.PlayerArmor);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_3" , this.PlayerResist);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_4" , this.PlayerMinDMG);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_5" , this.PlayerMaxDMG);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_6" , this.PlayerHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_7" , this.CurrentPlayerHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_8" , this.PlayerMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_9" , this.CurrentPlayerMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_10" , this.PlayerSTR);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_11" , this.PlayerDEX);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_12" , this.PlayerINT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_13" , this.PlayerVIT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_14" , this.PlayerBonusSTR);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_15" , this.PlayerBonusDEX);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_16" , this.PlayerBonusINT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_17" , this.PlayerBonusVIT);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_18" , this.PlayerAvailablePoints);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_19" , this.PlayerGold);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_20" , this.PlayerXP);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_21" , this.PotionHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_22" , this.PotionMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_23" , this.PlayerMaxLevelExplored);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_24" , this.PlayerMode);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_25" , this.CurrentLevel);

		// Play time gathered by the hero since the last save is moved into the total and cleared,
		// so repeated saves never count it twice: 120 stored plus 30 pending writes 150.
		timePlayed += Hero.playTime;
		Hero.playTime = 0;
		PlayerPrefs.SetFloat("SAVE" + charNumber + "_26" , timePlayed);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_27" , this.monsterKills);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_28" , this.totalGold);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_29" , this.maxGold);
		// STORY START
		PlayerPrefs.SetInt("SAVE" + charNumber + "_30" , this.Story);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_31" , Hero.SPELL1);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_32" , Hero.SPELL2);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_33" , Hero.SPELL3);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_43" , this.PlayerGems);
		
		// Key 44 records whether MUSICVOLUM is exactly 1; savePlayer uses the same test to decide
		// on the web save.
		if(PlayerPrefs.GetInt("MUSICVOLUM") == 1)
			PlayerPrefs.SetInt("SAVE" + charNumber + "_44" , 1);
		else
			PlayerPrefs.SetInt("SAVE" + charNumber + "_44" , 0);

		for(int i=0; i<48; i++){
			PlayerPrefs.SetInt("SAVE" + charNumber + "_" + (51 + i) , this.PlayerSpells[i]);
		}

		// Same check value as in InitPlayer; it is computed after keys 0 to 49 are written, so it
		// sums the values just saved.
		int auxChecksum = 0;
		for(int i=0; i<50;i++){
			if(i != 26){
				// We sum the value
				auxChecksum += PlayerPrefs.GetInt("SAVE" + charNumber + "_" + i);
			}
		}
		auxChecksum = auxChecksum + 3 + 1 + 4 + 1 + 1 + 6;
		string checksumdata = Md5Sum(System.Convert.ToString(auxChecksum));

		PlayerPrefs.SetString("VER" + charNumber , checksumdata);

		saveActualStuff();
	}
	
	// SAVEPLAYER
	public System.Collections.IEnumerator savePlayer(bool websave){
		// Coroutine form of voidSavePlayer with the same keys and check value; afterwards it
		// either starts webSave or enables the confirm box's close button, and ends after one
		// yield.
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");

		PlayerPrefs.SetInt("SAVE" + charNumber + "_0" , this.PlayerLevel);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_1" , this.PlayerSpellsLearnt);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_2" , this.PlayerArmor);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_3" , this.PlayerResist);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_4" , this.PlayerMinDMG);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_5" , this.PlayerMaxDMG);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_6" , this.PlayerHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_7" , this.CurrentPlayerHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_8" , this.PlayerMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_9" , this.CurrentPlayerMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_10" , this.PlayerSTR);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_11" , this.PlayerDEX);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_12" , this.PlayerINT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_13" , this.PlayerVIT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_14" , this.PlayerBonusSTR);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_15" , this.PlayerBonusDEX);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_16" , this.PlayerBonusINT);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_17" , this.PlayerBonusVIT);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_18" , this.PlayerAvailablePoints);

		PlayerPrefs.SetInt("SAVE" + charNumber + "_19" , this.PlayerGold);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_20" , this.PlayerXP);
		
		PlayerPrefs.SetInt("SAVE" + charNumber + "_21" , this.PotionHP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_22" , this.PotionMP);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_23" , this.PlayerMaxLevelExplored);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_24" , this.PlayerMode);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_25" , this.CurrentLevel);

		timePlayed += Hero.playTime;
		Hero.playTime = 0;
		PlayerPrefs.SetFloat("SAVE" + charNumber + "_26" , timePlayed);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_27" , this.monsterKills);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_28" , this.totalGold);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_29" , this.maxGold);
		
		// STORY START
		PlayerPrefs.SetInt("SAVE" + charNumber + "_30" , this.Story);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_31" , Hero.SPELL1);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_32" , Hero.SPELL2);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_33" , Hero.SPELL3);
		PlayerPrefs.SetInt("SAVE" + charNumber + "_43" , this.PlayerGems);
		if(PlayerPrefs.GetInt("MUSICVOLUM") == 1)
			PlayerPrefs.SetInt("SAVE" + charNumber + "_44" , 1);
		else
			PlayerPrefs.SetInt("SAVE" + charNumber + "_44" , 0);

		for(int i=0;i<48;i++){
			PlayerPrefs.SetInt("SAVE" + charNumber + "_" + (51 + i) , this.PlayerSpells[i]);
		}

		// Same sum as the two other copies; each key's value is added once per pass.
		int data=0;
		for(int i=0;i<50;i++){
			if(i != 26){
				// We sum the value
				data = data += PlayerPrefs.GetInt("SAVE" + charNumber + "_" + i);
			}
		}
		data = data + 3 + 1 + 4 + 1 + 1 + 6;
		string checksumdata = Md5Sum (System.Convert.ToString(data));

		PlayerPrefs.SetString("VER" + charNumber , checksumdata);

		saveActualStuff();
		
		// The close button is enabled here only when no web save runs; webSave enables it itself
		// after sending.
		if(websave && PlayerPrefs.GetInt("MUSICVOLUM") == 1)
			StartCoroutine(webSave());
		else
			GameObject.Find("ConfirmButtonClose").GetComponent<UIButton>().isEnabled = true;

		yield return true;
	}

	/// <summary>
	/// The hero's controller, found by name in Start.
	/// </summary>
	public characterControl Hero;
	public GameObject UIConfirmBox;
	public GameObject UIInventory;
	public GameObject UIMerchant;
	public GameObject UISkills;
	public GameObject UIStash;
	public GameObject UIStats;
	public GameObject dummy;
	public GameObject myGo;
	/// <summary>
	/// SpellsButtons, Representations and PlayerSpells each have 48 entries; PlayerSpells index i
	/// is saved under key 51 + i.
	/// </summary>
	public GameObject[] SpellsButtons = new GameObject[48];
	public GameObject[] Representations = new GameObject[48];
	/// <summary>
	/// These lengths fix the saved item layout: saveActualStuff and loadActualStuff walk 19 bag, 10
	/// equipment and 37 stash slots, and a new length changes which CONCRETE keys are used.
	/// </summary>
	public GameObject[] Inventory = new GameObject[19];
	public GameObject[] Stuff = new GameObject[10];
	public GameObject[] Stash = new GameObject[37];
	public GameObject[] Merchant_weapons = new GameObject[19];
	public GameObject[] Merchant_Potions = new GameObject[19];
	public GameObject[] Merchant_Magic = new GameObject[19];
	public GameObject[] Merchant_Random = new GameObject[19];
	public int[] PlayerSpells = new int[48];

	public string PlayerName;
	/// <summary>
	/// Starts at 1 and is saved in key 0.
	/// </summary>
	public int PlayerLevel = 1;
	public int PlayerSpellsLearnt, PlayerArmor, PlayerResist, PlayerMinDMG, PlayerMaxDMG;
	public int PlayerHP, CurrentPlayerHP, PlayerMP, CurrentPlayerMP;
	public int PlayerSTR, PlayerDEX, PlayerINT, PlayerVIT;
	public int PlayerBonusSTR, PlayerBonusDEX, PlayerBonusINT, PlayerBonusVIT;
	public int PlayerAffectedSTR, PlayerAffectedDEX, PlayerAffectedINT, PlayerAffectedVIT;
	public int PlayerAvailablePoints, PlayerGold, PlayerXP, PotionHP, PotionMP, PlayerGems;
	public int PlayerMaxLevelExplored, PlayerMode, CurrentLevel, monsterKills, totalGold, maxGold, Story;
	public float timePlayed;
	public int playerGender, support, activeMap, activeItem, activeItemFamily, LookingSpell, wholeItems;
	public int autoloot_common, autoloot_rares, autoloot_scrolls, autoloot_potions;
	public int genericQuality, barPosition, attackingMonsters, Valeur;
	public float Min, Max;
	public float aniSpeed = 1f;
	public bool arena, highDef;
	public bool autoBarrils = true;
	public bool BoostArmor, BoostDamages, BoostDamageShield, BoostManashield, BoostSpeed;
	public int armorBoostAmount, speedBoostAmount, damagesBoostAmount, damageShieldAmount, manaShieldAmount;
	public bool isStun, isPoisonned, isBurning;
	public int poisonAmount, burnAmount;

	GameObject confirmYes, confirmNo, confirmClose;
	/// <summary>
	/// regenTimer sums frame time; regenHP and regenMP carry fractions of a point from one tick to
	/// the next.
	/// </summary>
	float regenTimer, regenHP, regenMP;

	/// <summary>
	/// Parallel arrays: windowNames[i] is shown through the panel windowPanels[i], and showWindow
	/// places indexes above 7 (merchant onward) at x -170, so the order matters.
	/// </summary>
	static readonly string[] windowNames = {"main", "options", "story", "arena", "teleport", "upgrade", "confirmbox", "inventory", "merchant", "stash", "skills", "statistics"};
	static readonly string[] windowPanels = {"UIMain", "UIOptions", "UIStory", "UIArena", "UITeleport", "UIUpgrade", "UIConfirmBox", "UIInventory", "UIMerchant", "UIStash", "UISkills", "UIStats"};

	/// <summary>
	/// Caches scene objects by name, so they must exist when Start runs, and reads the class value
	/// from SAVE{slot}_GENDER that InitPlayer branches on.
	/// </summary>
	void Start(){
		Hero = GameObject.Find("Hero").GetComponent<characterControl>();
		UIConfirmBox = GameObject.Find("UIConfirmBox");
		UIInventory = GameObject.Find("UIInventory");
		UIMerchant = GameObject.Find("UIMerchant");
		UISkills = GameObject.Find("UISkills");
		UIStash = GameObject.Find("UIStash");
		UIStats = GameObject.Find("UIStats");
		confirmYes = GameObject.Find("ConfirmButtonYes");
		confirmNo = GameObject.Find("ConfirmButtonNo");
		confirmClose = GameObject.Find("ConfirmButtonClose");
		playerGender = PlayerPrefs.GetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_GENDER");
		support = PlayerPrefs.GetInt("support");
		activeMap = PlayerPrefs.GetInt("mmActive");
		InitSettings();
		StartCoroutine(CleanDraggable());
	}

	// Once a second of game time: regeneration as the stat tooltip states it, then poison and burn.
	void Update(){
		// A hero state of -10 or lower halts regeneration and damage over time, and the timer does
		// not run meanwhile.
		if(Hero.currentState <= -10)
			return;
		regenTimer += Time.deltaTime;
		// Half a frame of slack, so that the summed frame times still tick on each whole second.
		if(regenTimer < 1f - Time.deltaTime / 2f)
			return;
		// One second is subtracted rather than the timer zeroed, so the leftover counts towards
		// the next tick.
		regenTimer -= 1f;
		// The rate per second is VIT/30 rounded down, with at least 0.5: VIT 65 gives 2 HP a
		// second, VIT 25 gives 0.5, i.e. one HP every second tick once the halves add up.
		float regen = Mathf.Floor(PlayerVIT/30f);
		if(regen < 0.5f) regen = 0.5f;
		regenHP += regen;
		regen = Mathf.Floor(PlayerINT/30f);
		if(regen < 0.5f) regen = 0.5f;
		regenMP += regen;
		// Only whole points are applied; the fraction stays for later ticks, and the result is
		// capped at the maxima.
		CurrentPlayerHP += (int)regenHP;
		CurrentPlayerMP += (int)regenMP;
		regenHP -= (int)regenHP;
		regenMP -= (int)regenMP;
		if(CurrentPlayerHP > PlayerHP) CurrentPlayerHP = PlayerHP;
		if(CurrentPlayerMP > PlayerMP) CurrentPlayerMP = PlayerMP;
		// Poison and burn each hit once per tick through the hero's magic damage, while their
		// amounts are above 0.
		if(poisonAmount > 0) Hero.magicDamages(poisonAmount);
		if(burnAmount > 0) Hero.magicDamages(burnAmount);
		RefreshHPMP();
	}

	// Windows stay active; they are opened by moving them on screen and closed by parking them at x -3000.
	public void hideWindow(string window){
		// Passing "all" parks every panel; a name not in windowNames moves nothing.
		staticPanel(false);
		for(int i=0; i<windowNames.Length; i++)
			if(window == "all" || window == windowNames[i])
				GameObject.Find(windowPanels[i]).transform.localPosition = new Vector3(-3000.0f,0f,0f);
	}

	public void showWindow(string window){
		staticPanel(false);
		// window must be one of windowNames; an unknown name gives index -1 and the panel lookup
		// fails.
		int i = System.Array.IndexOf(windowNames, window);
		Vector3 shown = Vector3.zero;
		// Inventory opens at x 569 and windows from merchant onward at x -170, so the two sit side
		// by side; the rest open at the origin.
		if(window == "inventory")
			shown = new Vector3(569.0f,6.3f,0);
		else if(i > 7)
			shown = new Vector3(-170.0f,6.3f,0);
		GameObject.Find(windowPanels[i]).transform.localPosition = shown;
		// Merchant, stash and upgrade also open the inventory.
		if(window == "merchant" || window == "stash" || window == "upgrade")
			showWindow("inventory");
	}

	public void staticPanel(bool isStatic){
		// Every UIPanel in the scene gets the same flag.
		foreach(UIPanel panel in FindObjectsOfType(typeof(UIPanel)))
			panel.widgetsAreStatic = isStatic;
	}

	/// <summary>
	/// Shows Yes and No, each handing its action value to caller through buttonConfirm, with
	/// localised labels; Close is hidden.
	/// </summary>
	public void showConfirmBox(int actionYes, int actionNo, GameObject caller, string title, string label){
		confirmClose.SetActive(false);
		setConfirmButton(confirmYes, actionYes, caller);
		setConfirmButton(confirmNo, actionNo, caller);
		GameObject.Find("ConfirmButtonYesLabel").GetComponent<UILabel>().text = Localization.instance.Get("GAME_YES");
		GameObject.Find("ConfirmButtonNoLabel").GetComponent<UILabel>().text = Localization.instance.Get("GAME_NO");
		showBox(title, label);
	}

	/// <summary>
	/// Single-button form: Yes and No are hidden, and Close is shown and enabled at once.
	/// </summary>
	public void showCloseBox(int action, GameObject caller, string title, string label){
		confirmYes.SetActive(false);
		confirmNo.SetActive(false);
		setConfirmButton(confirmClose, action, caller);
		confirmClose.GetComponent<UIButton>().isEnabled = true;
		showBox(title, label);
	}

	void setConfirmButton(GameObject button, int value, GameObject caller){
		button.SetActive(true);
		button.GetComponent<buttonConfirm>().target = caller;
		button.GetComponent<buttonConfirm>().value = value;
	}

	void showBox(string title, string label){
		GameObject.Find("ConfirmBoxTitle").GetComponent<UILabel>().text = title;
		GameObject.Find("ConfirmBoxLabel").GetComponent<UILabel>().text = label;
		showWindow("confirmbox");
	}

	public void refreshPanels(){
		// Labels are listed as pairs, the object name at an even index and its text next; a
		// missing label object is skipped. XP shows the current value over
		// getNextLevel(PlayerLevel).
		string[] labels = {"STATS_LEVEL", "" + PlayerLevel, "STATS_XP", PlayerXP + "/" + getNextLevel(PlayerLevel),
			"STATS_STR", "" + PlayerSTR, "STATS_DEX", "" + PlayerDEX, "STATS_INT", "" + PlayerINT, "STATS_VIT", "" + PlayerVIT,
			"STATS_POINTS", "" + PlayerAvailablePoints, "STATS_ARMOR", "" + PlayerArmor, "STATS_RESIST", "" + PlayerResist,
			"STATS_DMG", PlayerMinDMG + "-" + PlayerMaxDMG, "STATS_HP", "" + PlayerHP, "STATS_MP", "" + PlayerMP,
			"STATS_GOLD", "" + PlayerGold, "STATS_GEMS", "" + PlayerGems, "POTION_HP", "" + PotionHP, "POTION_MP", "" + PotionMP};
		for(int i=0; i<labels.Length; i+=2){
			myGo = GameObject.Find(labels[i]);
			if(myGo)
				myGo.GetComponent<UILabel>().text = labels[i+1];
		}
		// A point is spent while one is left, and taken back only from those spent on the stat.
		int[] affected = {0, PlayerAffectedSTR, PlayerAffectedDEX, PlayerAffectedINT, PlayerAffectedVIT};
		foreach(buttonChangeSkill b in FindObjectsOfType(typeof(buttonChangeSkill)))
			b.GetComponent<UIButton>().isEnabled = b.sens > 0 ? PlayerAvailablePoints >= b.sens : affected[b.skill] >= -b.sens;
		RefreshHPMP();
	}

	public void RefreshHPMP(){
		// Bar fill is current over max as a float: 15 of 25 HP fills 0.6.
		GameObject.Find("HP_Current").GetComponent<UISprite>().fillAmount = (float)CurrentPlayerHP / PlayerHP;
		GameObject.Find("MP_Current").GetComponent<UISprite>().fillAmount = (float)CurrentPlayerMP / PlayerMP;
	}

	// Each bag item's tooltip is shown again, as the stocks' are: scroll rules follow the spells learnt.
	public void refreshInventoryState(bool reposition){
		// The bag grid re-lays out its children only when reposition is true.
		GameObject.Find("StuffDragPanel").GetComponent<UIGrid>().repositionNow = reposition;
		showTooltips(Inventory);
		refreshPanels();
	}

	// Each stock item's tooltip is shown again: owned potions and the colour of prices follow the gold.
	public void refreshMerchantState(){
		// The four merchant grids always re-lay out.
		foreach(string grid in new string[]{"_MERCHANT_WEAPONS", "_MERCHANT_POTIONS", "_MERCHANT_RANDOM", "_MERCHANT_MAGIC"})
			GameObject.Find(grid).GetComponent<UIGrid>().repositionNow = true;
		foreach(GameObject[] stock in new GameObject[][]{Merchant_weapons, Merchant_Potions, Merchant_Magic, Merchant_Random})
			showTooltips(stock);
	}

	void showTooltips(GameObject[] items){
		// Empty slots are skipped; each tooltip text comes from afficheInfos with 0 as second
		// argument.
		foreach(GameObject item in items)
			if(item)
				item.GetComponent<itemStuff>().myStats.text = afficheInfos(item.GetComponent<itemStuff>(), 0);
	}

	// Emplacement 0 is the bag, 1 the equipment, 2 the stash, one record of 20 fields a slot
	// (04 name, 18 icon, 20 index of the visual in Representations); empty slots are wiped.
	public void saveActualStuff(){
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");
		GameObject[][] places = {Inventory, Stuff, Stash};
		for(int e=0; e<3; e++){
			for(int i=0; i<places[e].Length; i++){
				// An empty slot has its record cleared through Hero.saveEmptyItem, so no stale
				// item comes back on load.
				if(!places[e][i]){
					Hero.saveEmptyItem(charNumber, e, i);
					continue;
				}
				itemStuff s = places[e][i].GetComponent<itemStuff>();
				string k = "SAVE" + charNumber + "_CONCRETE_" + e + "_";
				// v holds the int fields by number, with 0, 4 and 18 as placeholders since 4 and
				// 18 are strings; for slot 2, equipment slot 8, field 7 the key is
				// "SAVE2_CONCRETE_1_07_8" and holds DMGMin.
				int[] v = {0, s.family, s.LEVEL, s.type, 0, s.quality, s.stuffEquipable, s.DMGMin, s.DMGMax, s.STR,
					s.DEX, s.INT, s.VIT, s.RESIST, s.HP, s.MP, s.ARMOR, s.PRICE, 0, s.sellPrice};
				for(int n=1; n<20; n++)
					if(n != 4 && n != 18)
						PlayerPrefs.SetInt(k + n.ToString("00") + "_" + i, v[n]);
				PlayerPrefs.SetString(k + "04_" + i, s.stuffName);
				PlayerPrefs.SetString(k + "18_" + i, places[e][i].transform.Find("Background").GetComponent<UISprite>().spriteName);
				// The visual is stored as its index in Representations, written as text, or -1
				// when the item has none.
				PlayerPrefs.SetString(k + "20_" + i, "" + (s.Visual ? System.Array.IndexOf(Representations, s.Visual) : -1));
			}
		}
	}

	// Each saved item is rebuilt on a fresh generated object whose fields are all overwritten.
	// A stash item has no position field: it is put into Stash before Init.
	public void loadActualStuff(){
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");
		GameObject[][] places = {Inventory, Stuff, Stash};
		for(int e=0; e<3; e++){
			for(int i=0; i<places[e].Length; i++){
				string k = "SAVE" + charNumber + "_CONCRETE_" + e + "_";
				// A slot whose name string is empty or missing holds no item and is skipped.
				if(PlayerPrefs.GetString(k + "04_" + i) == "")
					continue;
				int[] v = new int[20];
				for(int n=1; n<20; n++)
					v[n] = PlayerPrefs.GetInt(k + n.ToString("00") + "_" + i);
				// A fresh generated object; its stats, name, icon and visual are all replaced
				// below.
				GameObject itemObject = generateItem(1,1,100,100,2,20,1,0,0);
				itemStuff s = itemObject.GetComponent<itemStuff>();
				s.family = v[1]; s.LEVEL = v[2]; s.type = v[3]; s.quality = v[5]; s.stuffEquipable = v[6];
				s.DMGMin = v[7]; s.DMGMax = v[8]; s.STR = v[9]; s.DEX = v[10]; s.INT = v[11]; s.VIT = v[12];
				s.RESIST = v[13]; s.HP = v[14]; s.MP = v[15]; s.ARMOR = v[16]; s.PRICE = v[17]; s.sellPrice = v[19];
				s.stuffName = PlayerPrefs.GetString(k + "04_" + i);
				itemObject.transform.Find("Background").GetComponent<UISprite>().spriteName = PlayerPrefs.GetString(k + "18_" + i);
				// Key 20 must hold an integer as text, which int.Parse needs; -1 leaves Visual
				// unset.
				int visual = int.Parse(PlayerPrefs.GetString(k + "20_" + i));
				if(visual > -1)
					s.Visual = Representations[visual];
				// The name is rebuilt from the family padded to three digits plus the generated
				// name from its ninth character on: family 7 gives "Item_007" followed by that
				// tail.
				itemObject.name = "Item_" + s.family.ToString("000") + itemObject.name.Substring(8);
				// The position is set before Init; stash items are put straight into Stash
				// instead.
				if(e == 0)
					s.invPosition = i;
				else if(e == 1)
					s.stuffPosition = i;
				else
					Stash[i] = itemObject;
				s.Init();
			}
		}
	}

	public string Md5Sum(string strToEncrypt){
		// MD5 of the UTF-8 bytes, returned as 32 lowercase hex characters without dashes.
		byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(strToEncrypt));
		return System.BitConverter.ToString(hash).Replace("-", "").ToLower();
	}

	public string GenerateAnItem(int quality){
		// Generates an item from the player's level, puts it in the first free bag slot that
		// GetInventoryRoom gives, and returns its name.
		itemStuff item = generateItem(PlayerLevel, PlayerLevel, 100, 100, 1, 0, PlayerLevel, 0, quality).GetComponent<itemStuff>();
		item.invPosition = GetInventoryRoom();
		item.Init();
		return item.stuffName;
	}

	// The healing ritual zeroes the debuff timers: poison and burn stop hurting at once, their
	// flags and icons go on the next frame.
	public void CheckMalus(){
		// Only the amount of a debuff whose timer has run out is cleared; the other keeps hitting
		// in Update.
		if(Hero.DebufTimer_1 <= 0)
			poisonAmount = 0;
		if(Hero.DebufTimer_2 <= 0)
			burnAmount = 0;
	}

	// The save (name, checksum, slots 0 to 98) goes to the save server; its answer comes a frame later.
	public System.Collections.IEnumerator webSave(){
		int charNumber = PlayerPrefs.GetInt("LOADCHAR");
		// The record is name;check, then 99 values for keys 0 to 98, key 26 read as a float;
		// missing keys give 0.
		string save = PlayerPrefs.GetString("SAVE" + charNumber + "_CHARNAME") + ";" + PlayerPrefs.GetString("VER" + charNumber);
		for(int i=0; i<99; i++)
			save += ";" + (i == 26 ? "" + PlayerPrefs.GetFloat("SAVE" + charNumber + "_26") : "" + PlayerPrefs.GetInt("SAVE" + charNumber + "_" + i));
		// WebSave.Send gets the slot number and the whole record.
		WebSave.Send(charNumber, save);
		yield return null;
		// The close button is enabled after the one-frame wait.
		confirmClose.GetComponent<UIButton>().isEnabled = true;
	}
}
