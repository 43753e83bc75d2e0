/*
 * Player settings, the one-time story popups, the loading screen, spell cost and damage formulas,
 * and item-pack rewards, all as methods of the calculatrice component. Each settings handler
 * writes a PlayerPrefs key and applies its effect to the scene right away. InitSettings reads
 * those same keys at start-up to restore toggle sprites and checkbox states. Story and loader text
 * is built from Localization entries, and showStory pauses the game by setting Time.timeScale to
 * 0. The spell formulas all derive from manabase and hpbase. Each spell shifts the level by a
 * fixed offset and scales the result by its own factors.
 */
using System;
using UnityEngine;

public partial class calculatrice : MonoBehaviour
{
	/// <summary>
	/// Applies the close camera preset (-1): it stores the value in CONFIG_CAMERA and on Hero, then
	/// moves the Eraser object if one exists. It does nothing when its checkbox is not checked.
	/// </summary>
	public void CameraClose()
	{
		if(GameObject.Find("05_CAM_CLOSE").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("CONFIG_CAMERA", -1);
			Hero.CONFIG_CAMERA = -1;
			if(GameObject.Find("Eraser"))
			{
				GameObject.Find("Eraser").transform.localPosition = new Vector3(0.25f,-1.5f,4f);
			}
		}
	}

	/// <summary>
	/// Normal camera preset (0). It follows the same pattern as CameraClose, with its own Eraser
	/// offset.
	/// </summary>
	public void CameraNormal()
	{
		if(GameObject.Find("05_CAM_NORMAL").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("CONFIG_CAMERA", 0);
			Hero.CONFIG_CAMERA = 0;
			if(GameObject.Find("Eraser"))
			{
				GameObject.Find("Eraser").transform.localPosition = new Vector3(0.55f,-1f,4f);
			}
		}
	}

	/// <summary>
	/// Far camera preset (1). The Eraser is pushed further back in z (6.5 instead of 4).
	/// </summary>
	public void CameraFar()
	{
		if(GameObject.Find("05_CAM_FAR").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("CONFIG_CAMERA", 1);
			Hero.CONFIG_CAMERA = 1;
			if(GameObject.Find("Eraser"))
			{
				GameObject.Find("Eraser").transform.localPosition = new Vector3(0.2f,-1.3f,6.5f);
			}
		}
	}

	/// <summary>
	/// Touch control mode: stores CONFIG_CONTROL 0, turns off the main camera's GUILayer and
	/// disables whichever joystick components are in the scene, then sets Hero.Joymode to 0.
	/// </summary>
	public void ControlTouch()
	{
		if(GameObject.Find("03_CONTROL_TOUCH").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("CONFIG_CONTROL", 0);
			GameObject.Find("CAMERA_MAIN").GetComponent<GUILayer>().enabled = false;
			if(GameObject.Find("JoystickTouch"))
			{
				GameObject.Find("JoystickTouch").GetComponent<JoystickCircle>().enabled = false;
			}
			if(GameObject.Find("JoystickWeb"))
			{
				GameObject.Find("JoystickWeb").GetComponent<JoystickCircleForWeb>().enabled = false;
			}
			if(GameObject.Find("JoystickTouch"))
			{
				GameObject.Find("JoystickTouch").GetComponent<JoystickCircle>().enabled = false;
			}
			if(GameObject.Find("JoystickWeb"))
			{
				GameObject.Find("JoystickWeb").GetComponent<JoystickCircleForWeb>().enabled = false;
			}
			Hero.Joymode = 0;
		}
	}

	/// <summary>
	/// Joystick control mode: the reverse of ControlTouch. It stores 1, enables the GUILayer and
	/// both joystick kinds if present, and sets Hero.Joymode to 1.
	/// </summary>
	public void ControlJoystick()
	{
		if(GameObject.Find("03_CONTROL_JOYSTICK").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("CONFIG_CONTROL", 1);
			GameObject.Find("CAMERA_MAIN").GetComponent<GUILayer>().enabled = true;
			if(GameObject.Find("JoystickTouch"))
			{
				GameObject.Find("JoystickTouch").GetComponent<JoystickCircle>().enabled = true;
			}
			if(GameObject.Find("JoystickWeb"))
			{
				GameObject.Find("JoystickWeb").GetComponent<JoystickCircleForWeb>().enabled = true;
			}
			Hero.Joymode = 1;
		}
	}

	/// <summary>
	/// Places the HP and MP bars in the left layout (BARRE_POSITION 0) with zero rotation. The
	/// "current" fill sprites sit slightly offset from their base sprites so they line up inside
	/// them.
	/// </summary>
	public void BarreLeft()
	{
		if(GameObject.Find("05_BARRES_LEFT").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("BARRE_POSITION", 0);
			barPosition = 0;
			GameObject.Find("HP_Base").transform.localPosition = new Vector3(0,-195.8f,0);
			GameObject.Find("HP_Base").transform.eulerAngles = new Vector3(0,0,0);
			GameObject.Find("HP_Current").transform.localPosition = new Vector3(-5,-195,0);
			GameObject.Find("HP_Current").transform.eulerAngles = new Vector3(0,0,0);
			GameObject.Find("MP_Base").transform.localPosition = new Vector3(0,-603,0);
			GameObject.Find("MP_Base").transform.eulerAngles = new Vector3(0,0,0);
			GameObject.Find("MP_Current").transform.localPosition = new Vector3(-5,-600,0);
			GameObject.Find("MP_Current").transform.eulerAngles = new Vector3(0,0,0);
		}
	}

	/// <summary>
	/// Places the bars along the top (BARRE_POSITION 1), rotated 90 degrees about z, with HP at x
	/// 400 and MP at x 800.
	/// </summary>
	public void BarreUp()
	{
		if(GameObject.Find("05_BARRES_UP").GetComponent<UICheckbox>().isChecked)
		{
			PlayerPrefs.SetInt("BARRE_POSITION", 1);
			barPosition = 1;
			GameObject.Find("HP_Base").transform.localPosition = new Vector3(400,0,0);
			GameObject.Find("HP_Base").transform.eulerAngles = new Vector3(0,0,90);
			// When support is 2, the fill sprite is placed 55 units further left than on other
			// supports, for example 343 instead of 398 for HP.
			if(support != 2)
			{
				GameObject.Find("HP_Current").transform.localPosition = new Vector3(398,-5,0);
			}
			else
			{
				GameObject.Find("HP_Current").transform.localPosition = new Vector3(343,-5,0);
			}
			GameObject.Find("HP_Current").transform.eulerAngles = new Vector3(0,0,90);
			GameObject.Find("MP_Base").transform.localPosition = new Vector3(800,0,0);
			GameObject.Find("MP_Base").transform.eulerAngles = new Vector3(0,0,90);
			if(support != 2)
			{
				GameObject.Find("MP_Current").transform.localPosition = new Vector3(798,-5,0);
			}
			else
			{
				GameObject.Find("MP_Current").transform.localPosition = new Vector3(743,-5,0);
			}
			GameObject.Find("MP_Current").transform.eulerAngles = new Vector3(0,0,90);
		}
	}

	/// <summary>
	/// Toggles automatic barrel targeting. The stored flag is inverted: CONFIG_AUTOBARILS 1 means
	/// off and 0 (also the value when the key is missing) means on. This method reads the old
	/// value, shows and applies the opposite state, then writes the opposite value.
	/// </summary>
	public void switchbarreltarget()
	{
		UIButton autoBarrelTarget = GameObject.Find("08_TARGETBARRELS").GetComponent<UIButton>();
		// Stored 1 (off) becomes on: the sprite shows "on", autoBarrils becomes true, and 0 is
		// written back.
		if(PlayerPrefs.GetInt("CONFIG_AUTOBARILS") == 1)
		{
			autoBarrelTarget.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
			autoBarrils = true;
            PlayerPrefs.SetInt("CONFIG_AUTOBARILS", 0);
		}
		else
		{
			autoBarrelTarget.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			autoBarrils = false;
            PlayerPrefs.SetInt("CONFIG_AUTOBARILS", 1);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Restores every settings widget and its side effect from PlayerPrefs. Missing keys read as 0,
	/// so a first run gets music and sound on, barrel targeting on, touch control, medium quality,
	/// left bars and normal camera.
	/// </summary>
	private void InitSettings()
	{
		autoloot_common = PlayerPrefs.GetInt("AUTOLOOT0");
		autoloot_rares = PlayerPrefs.GetInt("AUTOLOOT1");
		autoloot_scrolls = PlayerPrefs.GetInt("AUTOLOOT2");
		autoloot_potions = PlayerPrefs.GetInt("AUTOLOOT3");
		UIButton music = GameObject.Find("01_MUSIC").GetComponent<UIButton>();
		// CONFIG_MUSIC 1 means muted, so the sprite shows "off" when the value is 1.
		if (PlayerPrefs.GetInt("CONFIG_MUSIC") == 1)
		{
			music.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			SoundManager.MuteMusic(true);
		}
		else
		{
			music.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
			SoundManager.MuteMusic(false);
		}
		UIButton soundfx = GameObject.Find("02_SOUND").GetComponent<UIButton>();
		// CONFIG_SOUND 1 means muted: the effects AudioSource is muted and the NGUI UI sound
		// volume is set to 0.
		if (PlayerPrefs.GetInt("CONFIG_SOUND") == 1)
		{
			soundfx.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			AudioSource sfx = GameObject.Find("AUDIO_EFFECTS").GetComponent<AudioSource>();
			sfx.mute = true;
			PlayerPrefs.SetInt("CONFIG_SOUND", 1);
			NGUITools.soundVolume = 0.0f;
		}
		else
		{
			soundfx.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
			AudioSource sfx = GameObject.Find("AUDIO_EFFECTS").GetComponent<AudioSource>();
			sfx.mute = false;
		}
		UIButton autoBarrilTarget = GameObject.Find("08_TARGETBARRELS").GetComponent<UIButton>();
		// Uses the same inverted convention as switchbarreltarget, where 1 is off.
		if (PlayerPrefs.GetInt("CONFIG_AUTOBARILS") == 1)
		{
			autoBarrilTarget.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			autoBarrils = false;
		}
		else
		{
			autoBarrilTarget.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		}
		if (PlayerPrefs.GetInt("CONFIG_CONTROL") == 0)
		{
			UICheckbox touchopt = GameObject.Find("03_CONTROL_TOUCH").GetComponent<UICheckbox>();
			touchopt.isChecked = true;
		}
		else
		{
			UICheckbox joyopt = GameObject.Find("03_CONTROL_JOYSTICK").GetComponent<UICheckbox>();
			joyopt.isChecked = true;
		}
		// Quality mapping: 0 is medium, 1 is high, and any other stored value falls back to low.
		if (PlayerPrefs.GetInt("CONFIG_QUALITY") == 0)
		{
			QualityMed();
		}
		else if(PlayerPrefs.GetInt("CONFIG_QUALITY") == 1)
		{
			QualityHi();
		}
		else
		{
			QualityLow();
		}
		if(PlayerPrefs.GetInt("BARRE_POSITION") == 0)
		{
			barPosition = 0;
			UICheckbox barOptLeft = GameObject.Find("05_BARRES_LEFT").GetComponent<UICheckbox>();
			barOptLeft.isChecked = true;
		}
		else
		{
			barPosition = 1;
			UICheckbox barOptUp = GameObject.Find("05_BARRES_UP").GetComponent<UICheckbox>();
			barOptUp.isChecked = true;
		}
		// Only -1, 0 and 1 are handled. Any other stored value leaves all camera checkboxes as
		// they were and Hero.CONFIG_CAMERA unchanged.
		if(PlayerPrefs.GetInt("CONFIG_CAMERA") == -1)
		{
			UICheckbox camOptClose = GameObject.Find("05_CAM_CLOSE").GetComponent<UICheckbox>();
			camOptClose.isChecked = true;
			Hero.CONFIG_CAMERA = -1;
		}
		else if(PlayerPrefs.GetInt("CONFIG_CAMERA") == 0)
		{
			UICheckbox camOptNormal = GameObject.Find("05_CAM_NORMAL").GetComponent<UICheckbox>();
			camOptNormal.isChecked = true;
			Hero.CONFIG_CAMERA = 0;
		}
		else if(PlayerPrefs.GetInt("CONFIG_CAMERA") == 1)
		{
			UICheckbox camOptFar = GameObject.Find("05_CAM_FAR").GetComponent<UICheckbox>();
			camOptFar.isChecked = true;
			Hero.CONFIG_CAMERA = 1;
		}
	}

	/// <summary>
	/// Starts the tutorial once. TUTORIEL is set to 100 before activate is called, so later calls
	/// do nothing while the key holds 100.
	/// </summary>
	public void changeTuto()
	{
		if(PlayerPrefs.GetInt("TUTORIEL") != 100)
		{
			PlayerPrefs.SetInt("TUTORIEL",100);
			GameObject.Find("Tutoriel").GetComponent<UITuto>().activate();
		}
	}

	/// <summary>
	/// Shows story popup number story, at most once per character and story. The seen-flag key
	/// combines the loaded character slot with the story number, for example "STORY2_5" for slot 2,
	/// story 5.
	/// </summary>
	public void showStory(int story)
	{
		// An absent key reads as 0, so stories not yet shown pass this check.
		if(PlayerPrefs.GetInt("STORY"+ PlayerPrefs.GetInt("LOADCHAR") + "_" + story) == 0)
		{
			UILabel story_label = GameObject.Find("Story_Label").GetComponent<UILabel>();
			staticPanel(false);
			// Story 0 also locks the hero and closes all windows. Stories 1 to 12 remove the
			// exclamation marker of the NPC that gives them.
			if(story == 0)
			{
				Hero.currentState = playerState.m_Locked;
				hideWindow("all");
				string _story = Localization.instance.Get("STORY_0");
				// The placeholder %%%PLAYERNAME%%% is replaced with the player's name. Stories 0,
				// 3, 8, 9 and 13 do this.
				_story = _story.Replace("%%%PLAYERNAME%%%", PlayerName);
				story_label.text = _story;
			}
			else if(story == 1)
			{
				Destroy(GameObject.Find("exclamationSmith"));
				story_label.text = Localization.instance.Get("STORY_1");
			}
			else if(story == 2)
			{
				Destroy(GameObject.Find("exclamationPotion"));
				story_label.text = Localization.instance.Get("STORY_2");
			}
			else if(story == 3)
			{
				Destroy(GameObject.Find("exclamationRandom"));
				string _story = Localization.instance.Get("STORY_3");
				_story = _story.Replace("%%%PLAYERNAME%%%", PlayerName);
				story_label.text = _story;
			}
			else if(story == 4)
			{
				Destroy(GameObject.Find("exclamationSorc"));
				story_label.text = Localization.instance.Get("STORY_4");
			}
			else if(story == 5)
			{
				Destroy(GameObject.Find("exclamationSmith"));
				story_label.text = Localization.instance.Get("STORY_5");
			}
			else if(story == 6)
			{
				Destroy(GameObject.Find("exclamationPotion"));
				story_label.text = Localization.instance.Get("STORY_6");
			}
			else if(story == 7)
			{
				Destroy(GameObject.Find("exclamationRandom"));
				story_label.text = Localization.instance.Get("STORY_7");
			}
			else if(story == 8)
			{
				Destroy(GameObject.Find("exclamationSorc"));
				string _story = Localization.instance.Get("STORY_8");
				_story = _story.Replace("%%%PLAYERNAME%%%", PlayerName);
				story_label.text = _story;
			}
			else if(story == 9)
			{
				Destroy(GameObject.Find("exclamationSmith"));
				string _story = Localization.instance.Get("STORY_9");
				_story = _story.Replace("%%%PLAYERNAME%%%", PlayerName);
				story_label.text = _story;
			}
			else if(story == 10)
			{
				Destroy(GameObject.Find("exclamationPotion"));
				story_label.text = Localization.instance.Get("STORY_10");
			}
			else if(story == 11)
			{
				Destroy(GameObject.Find("exclamationRandom"));
				story_label.text = Localization.instance.Get("STORY_11");
			}
			else if(story == 12)
			{
				Destroy(GameObject.Find("exclamationSorc"));
				story_label.text = Localization.instance.Get("STORY_12");
			}
			else if(story == 13)
			{
				string _story = Localization.instance.Get("STORY_13");
				_story = _story.Replace("%%%PLAYERNAME%%%", PlayerName);
				story_label.text = _story;
			}
			else if(story == 14)
			{
				story_label.text = Localization.instance.Get("STORY_14");
			}
			else if(story == 15)
			{
				story_label.text = Localization.instance.Get("STORY_15");
            }
			else if(story == 16)
			{
				story_label.text = Localization.instance.Get("STORY_16");
			}
			else if (story == 17)
			{
				// The label says "Intermediate" only when PlayerMode is 1. Every other PlayerMode
				// shows "Hard".
				string modeName = (PlayerMode == 1) ? "Intermediate" : "Hard";
				string _story = Localization.instance.Get("STORY_17");
				_story = _story.Replace("%%%NEWMODE%%%", modeName);
				story_label.text = _story;
				int charNumber = PlayerPrefs.GetInt("LOADCHAR");
				int gameMode = PlayerPrefs.GetInt("SAVE" + charNumber + "_45");
				if (gameMode < 2)
				{
					gameMode = gameMode + 1;
				}
				PlayerPrefs.SetInt("SAVE" + charNumber + "_45", gameMode);
			}
			// A story number outside 0 to 17 still opens the window, but the label keeps its
			// previous text.
			hideWindow("all");
			showWindow("story");
			// Pauses the game while the story window is open. Whatever closes the window has to
			// restore the time scale.
			Time.timeScale = 0;
			PlayerPrefs.SetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_" + story, 1);
			PlayerPrefs.Save();
			// After story 17, the seen flags for stories 0 to 20 of this character are cleared,
			// including 17 itself, so the whole story can replay in the new mode. These writes
			// happen after the Save call above.
			if (story == 17)
			{
				for (int it = 0; it <= 20; it++)
				{
					PlayerPrefs.SetInt("STORY" + PlayerPrefs.GetInt("LOADCHAR") + "_" + it, 0);
				}
			}
		}
	}

	/// <summary>
	/// Brings the Loader panel to the origin and fills in its tips label. Tip keys are
	/// LOADER_TIPS_1 to LOADER_TIPS_20, because the integer Random.Range excludes its upper bound
	/// of 21. The bracketed hex codes are NGUI inline colour tags.
	/// </summary>
	public void showLoader(int level)
	{
		GameObject myLoader = GameObject.Find("Loader");
		if(myLoader)
		{
			myLoader.transform.localPosition = new Vector3(0f,0f,0f);
			UILabel TxtTips = GameObject.Find("loaderTips").GetComponent<UILabel>();
			// A positive level shows "entering" followed by the level number, level 0 shows the
			// town message, and a negative level shows only a random tip.
			if(level > 0)
			{
				TxtTips.text = "[FFD700]" + Localization.instance.Get("GAME_ENTERING") + " [4169E1]" + level + "[FFFFFF]\r\n\r\n" + Localization.instance.Get("LOADER_TIPS_" + UnityEngine.Random.Range(1,21));
			}
			else
			{
				if(level == 0)
				{
					TxtTips.text = "[FFD700]" + Localization.instance.Get("GAME_ENTERINGTOWN") + "[FFFFFF]\r\n\r\n" + Localization.instance.Get("LOADER_TIPS_" + UnityEngine.Random.Range(1,21));
				}
				else
				{
					TxtTips.text = Localization.instance.Get("LOADER_TIPS_" + UnityEngine.Random.Range(1,21));
				}
			}
		}
	}

	/// <summary>
	/// Same as the level overload but shows only a tip. Unlike that overload, it does not check
	/// that Loader exists first.
	/// </summary>
	public void showLoader()
	{
		GameObject myLoader = GameObject.Find("Loader");
		myLoader.transform.localPosition = new Vector3(0 ,0f,0f);
		UILabel TxtTips = GameObject.Find("loaderTips").GetComponent<UILabel>();
		TxtTips.text = Localization.instance.Get("LOADER_TIPS_" + UnityEngine.Random.Range(1,21));
	}
	
	/// <summary>
	/// Base mana for a level, rising 4 per level from 5. For example, level 1 gives 5 and level 10
	/// gives 41.
	/// </summary>
	private int manabase(int level)
	{
		return (int)((5+((level-1f)*4f)));
	}
	
	/// <summary>
	/// Base HP for a level: level × 26.25, rounded up. For example, level 1 gives 27 (26.25 rounded
	/// up) and level 10 gives 263.
	/// </summary>
	private int hpbase(int level)
	{
		return (int)Mathf.Ceil((((float)(level*8.75f)*3f)));
	}
	
	/// <summary>
	/// Mana cost of spell 21: 40% of manabase plus 2 per level above 1, rounded up. At level 10
	/// this is 41 × 0.4 + 9 × 2 = 34.4, so 35.
	/// </summary>
	public int sort21_mp(int level) 
	{
		return (int)Mathf.Ceil(manabase(level)*0.4f+(level-1f)*2f);
	}
		
	/// <summary>
	/// Damage of spell 21. Mode 1 returns the minimum, mode 2 the maximum, and any other mode a
	/// random integer from low to high inclusive, since the integer Random.Range excludes high + 1.
	/// At level 10 (hpbase 263): low is ceil(131.5 × 1.5) = 198 and high is ceil(150.29 × 1.5) =
	/// 226.
	/// </summary>
	public int sort21_damages(int level, int mode)
	{       
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*1.5f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f)*1.5f);
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	/// <summary>
	/// Spells 22 to 27 evaluate the shared formula at a higher level (+1, +2, +4, +5, +6, +7) than
	/// the one passed in. For spell 22 at level 1: level 2 gives manabase 9, then (3.6 + 1.2) × 1.4
	/// = 6.72, so 7.
	/// </summary>
	public int sort22_mp(int level)
	{
		level = level + 1;
		return (int)Mathf.Ceil((float)(manabase(level) * 0.4f + (level - 1f) * 1.2f)*1.4f);
	}
	
	/// <summary>
	/// Uses the same low, high and mode pattern as spell 21, evaluated one level higher.
	/// </summary>
	public int sort22_damages(int level, int mode)
	{       
		level = level + 1;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*1.5f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f)*1.5f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort23_mp(int level)
	{
		level = level + 2;
		return (int)Mathf.Ceil((float)(manabase(level) * 0.4f + (level - 1f) * 1.2f)*1.3f);
	}
	
	/// <summary>
	/// Same structure as spell 22, with level + 2 and a 0.95 multiplier on both bounds.
	/// </summary>
	public int sort23_damages(int level, int mode)
	{       
		level = level + 2;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*0.95f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f)*0.95f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort24_mp(int level)
	{
		level = level + 4;
		return (int)Mathf.Ceil(manabase(level)*0.4f+(level-1f)*2.4f);
	}
		
	public int sort24_damages(int level, int mode)
	{       
		level = level + 4;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*1.1f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f)*1.1f);

		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort25_mp(int level)
	{
		level = level + 5;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*1.8f);
	}
		
	/// <summary>
	/// Here low uses a 0.9 factor and high a 1.2 factor, so the range is wider than the other
	/// spells in this group.
	/// </summary>
	public int sort25_damages(int level, int mode)
	{       
		level = level + 5;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*0.9f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f*1.2f));

		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	/// <summary>
	/// The per-level mana term is 15, far steeper than the other spells. At level 1 (evaluated as
	/// 7) this is 41 × 0.4 + 6 × 15 = 106.4, so 107.
	/// </summary>
	public int sort26_mp(int level)
	{
		level = level + 6;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*15));
	}

		
	/// <summary>
	/// Multipliers of 5 and 5.5 make this the highest-damage spell in this group, for the same
	/// level.
	/// </summary>
	public int sort26_damages(int level, int mode)
	{       
		level = level + 6;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*5);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f)*5.5f);

		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort27_mp(int level)
	{
		level = level + 7;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*15));
	}
		
	public int sort27_damages(int level, int mode)
	{       
		level = level + 7;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/2f)*3);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/1.75f*3.5f));

		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	/// <summary>
	/// Spells 41 to 47 use the same manabase-based mana formula, with a 1.2 per-level term except
	/// spell 45, which uses 0.8.
	/// </summary>
	public int sort41_mp(int level)
	{
		return (int)Mathf.Ceil((manabase(level)*0.4f) + (level-1f)*1.2f);
	}
		
	/// <summary>
	/// The 4x damage spells use a sixth to a fifth of hpbase, before any multiplier. At level 1
	/// (hpbase 27) low is ceil(4.5) = 5 and high is ceil(5.4) = 6.
	/// </summary>
	public int sort41_damages(int level, int mode)
	{       
		int low = (int)Mathf.Ceil(hpbase(level)/6f);
		int high = (int)Mathf.Ceil(hpbase(level)/5f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort42_mp(int level)
	{
		level = level + 1;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*1.2f);
	}
		
	public int sort42_damages(int level, int mode)
	{       
		level = level + 1;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*1.2f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*1.2f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort43_mp(int level)
	{
		level = level + 2;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*1.3f);
	}
		
	public int sort43_damages(int level, int mode)
	{       
		level = level + 2;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*1);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*1);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else 
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort44_mp(int level)
	{
		level = level + 4;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*1.7f);
	}
		
	/// <summary>
	/// The low and high multipliers differ here (1.2 and 1.7), so the spread grows faster with
	/// level than for spells 42 and 46.
	/// </summary>
	public int sort44_damages(int level, int mode)
	{       
		level = level + 4;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*1.2f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*1.7f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort45_mp(int level)
	{
		level = level + 5;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*0.8f)*1.2f);
	}
		
	/// <summary>
	/// Evaluated five levels up, with multipliers 1.9 and 2.4.
	/// </summary>
	public int sort45_damages(int level, int mode)
	{       
		level = level + 5;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*1.9f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*2.4f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort46_mp(int level)
	{
		level = level + 6;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*1.6f);
	}
		
	public int sort46_damages(int level, int mode)
	{       
		level = level + 6;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*1.3f);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*1.3f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else 
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}
	
	public int sort47_mp(int level)
	{
		level = level + 7;
		return (int)Mathf.Ceil((float)(manabase(level)*0.4f+(level-1f)*1.2f)*2.5f);
	}
		
	/// <summary>
	/// Evaluated seven levels up, with multipliers 2 and 2.2. The mana formula above scales by 2.5.
	/// </summary>
	public int sort47_damages(int level, int mode)
	{       
		level = level + 7;
		int low = (int)Mathf.Ceil((float)(hpbase(level)/6f)*2);
		int high = (int)Mathf.Ceil((float)(hpbase(level)/5f)*2.2f);
		
		if(mode == 1)
		{
			return low;
		}
		else if(mode == 2)
		{
			return high;
		}
		else 
		{
			return (int)Mathf.Ceil(UnityEngine.Random.Range(low, high+1));
		}
	}

	/// <summary>
	/// Handles the result code of a confirm dialog. The panels are refreshed first, and the confirm
	/// box is always moved off-screen to x -3000 at the end.
	/// </summary>
	public void checkRetour(int retour)
	{
		refreshPanels();
		// Code 2 closes the arena window, returns to the main window and resumes time. The hero is
		// unlocked only 0.1 s later through Invoke.
		if (retour == 2)
		{
			hideWindow("arena");
			showWindow("main");
			Time.timeScale = 1;
			Invoke("releaseHero", 0.1f);
		}
		else if (retour != -1)
		{
			UIInventory.transform.localPosition = new Vector3(569.0f,6.3f,0);
			UIMerchant.transform.localPosition = new Vector3(-170.0f,6.3f,0);
		}
		UIConfirmBox.transform.localPosition = new Vector3(-3000.0f,0f,0f);
	}

	/// <summary>
	/// Called by name through Invoke in checkRetour, so renaming it breaks that call without a
	/// compile error.
	/// </summary>
	public void releaseHero()
	{
		Hero.currentState = playerState.m_Active;
	}

	/// <summary>
	/// Grants nombre generated items at the player's level, each named "Lost Relic of Oz". It then
	/// saves the player and shows a summary box listing the item names.
	/// </summary>
	public void GoldItemPackOZ(int nombre)
	{
		// pris marks which of the nine stuffEquipable slots already received an item in this pack.
		// stuffEquipable must be below 9, and nombre must not exceed the number of distinct slots
		// generateItem can return, or the re-roll loop below cannot finish.
		var pris = new int[9];
		string summary = string.Empty;
		for(int i=0; i < 9; i++)
		{
			pris[i] = 0;
		}
	
		for(int cnt=0; cnt < nombre; cnt++)
		{
			// The eighth generateItem argument is 3 or 4, because the integer Random.Range
			// excludes 5.
			GameObject stuff = generateItem(PlayerLevel, PlayerLevel, 100, -1, 1, 0, PlayerLevel, UnityEngine.Random.Range(3, 5), 2);
			
			// Re-rolls until the item falls in a slot not yet granted, so a pack never holds two
			// items for the same slot.
			while(pris[stuff.GetComponent<itemStuff>().stuffEquipable] > 0)
			{
				stuff = generateItem(PlayerLevel, PlayerLevel, 100, -1, 1, 0, PlayerLevel, UnityEngine.Random.Range(3, 5), 2);
			}
			pris[stuff.GetComponent<itemStuff>().stuffEquipable] = 1;
			// The name is set before Init, and the summary reads stuffName after Init.
			stuff.GetComponent<itemStuff>().stuffName = "Lost Relic of Oz";
			stuff.GetComponent<itemStuff>().invPosition = GetInventoryRoom();
			stuff.GetComponent<itemStuff>().Init();
			
			summary = summary + "\r\n" + stuff.GetComponent<itemStuff>().stuffName;
		}
		// Saves after all items are placed, so the whole pack is written in one save.
		voidSavePlayer();
		PlayerPrefs.Save();
		showCloseBox(6, this.gameObject, Localization.instance.Get("IAP_TITLE_OZ"), Localization.instance.Get("IAP_LABEL_EPIC") + summary + Localization.instance.Get("IAP_LABEL_EPIC2"));
	}

	/// <summary>
	/// Same flow as GoldItemPackOZ but keeps each item's generated name and uses the epic pack
	/// title.
	/// </summary>
	public void GoldItemPack(int nombre)
	{
		var pris = new int[9];
		string summary = string.Empty;
		for(int i=0; i < 9; i++)
		{
			pris[i] = 0;
		}
	
		for(int cnt=0; cnt < nombre; cnt++)
		{
			GameObject stuff = generateItem(PlayerLevel, PlayerLevel, 100, -1, 1, 0, PlayerLevel, UnityEngine.Random.Range(3, 5), 2);
			
			while(pris[stuff.GetComponent<itemStuff>().stuffEquipable] > 0)
			{
				stuff = generateItem(PlayerLevel, PlayerLevel, 100, -1, 1, 0, PlayerLevel, UnityEngine.Random.Range(3, 5), 2);
			}
			// Claims the slot before Init so the next iteration re-rolls around it.
			pris[stuff.GetComponent<itemStuff>().stuffEquipable] = 1;
			stuff.GetComponent<itemStuff>().invPosition = GetInventoryRoom();
			stuff.GetComponent<itemStuff>().Init();
			
			summary = summary + "\r\n" + stuff.GetComponent<itemStuff>().stuffName;
		}
		// Saves once after the loop, then shows a close box with the CRLF-separated list of item
		// names.
		voidSavePlayer();
		PlayerPrefs.Save();
		showCloseBox(6, this.gameObject, Localization.instance.Get("IAP_TITLE_EPIC"), Localization.instance.Get("IAP_LABEL_EPIC") + summary + Localization.instance.Get("IAP_LABEL_EPIC2"));
	}
}
