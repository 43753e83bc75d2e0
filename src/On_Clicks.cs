/*
 * NGUI click handlers for the game's menus and spell bar. Together they close and open options,
 * confirm quitting, save, dismiss a reward panel, drag spells into three slots, and cast from slot
 * buttons. Each one finds scene objects by name in Start, mostly "Hero" (characterControl) and
 * "Calculatrice" (calculatrice), and works through them. Windows are switched with
 * hideWindow/showWindow. Confirm dialogs report back through a public checkRetour(int). Slot
 * assignment and casting both write the hero's SPELL1..SPELL3, attackSpell and attackMode fields,
 * and the spell buttons also read callBackSpells.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class optionClose : MonoBehaviour {
  calculatrice myCalc;
  characterControl Hero;
  /// <summary>
  /// GameObject.Find only sees active objects, so "Hero" and "Calculatrice" must be active when
  /// Start runs.
  /// </summary>
  void Start() {
    Hero = GameObject.Find("Hero").GetComponent<characterControl>();
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
  }
  void OnClick() {
    Time.timeScale = 1;
    myCalc.hideWindow("all");
    myCalc.showWindow("main");
    // Invoke counts scaled time, so it depends on the timeScale = 1 above; at a time scale of 0
    // releaseHero would never run.
    Invoke("releaseHero", 0.1f);
  }
  void releaseHero() {
    Hero.currentState = playerState.m_Active;
  }
}

public class optionOpen : MonoBehaviour {
  characterControl hero;
  void Start() {
    hero = GameObject.Find("Hero").GetComponent<characterControl>();
  }
  void OnClick() {
    hero.OpenOptions();
  }
}
[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class optionQuit : MonoBehaviour {
  /// <summary>
  /// When true, a click quits the application at once without a confirm box, and an answer of 1 in
  /// checkRetour also quits.
  /// </summary>
  public bool forcequit;
  calculatrice myCalc;
  characterControl Hero;
  /// <summary>
  /// Each lookup is guarded, so a field stays null when its object is absent from the scene.
  /// </summary>
  void Start() {
    if(GameObject.Find("Calculatrice"))
      myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
    if(GameObject.Find("Hero"))
      Hero = GameObject.Find("Hero").GetComponent<characterControl>();
  }
  void OnClick() {
   
    if (!forcequit) myCalc.showConfirmBox(1, 2, gameObject, Localization.instance.Get("GAME_QUIT_TITLE"), Localization.instance.Get("GAME_QUIT_QUESTION"));
    else Application.Quit();

  }
  /// <summary>
  /// Handles a confirm answer. An answer of 1 hides the box, shows the loader and runs the hero's
  /// changeLevel toward "title", or quits when forcequit is set. Any other value returns to the
  /// options window. Time scale is reset to 1 for both answers.
  /// </summary>
  public void checkRetour(int retour) {
    Time.timeScale = 1;
    if (retour == 1) {
      if (!forcequit) {
        myCalc.hideWindow("confirmbox");
        myCalc.showLoader(-1);
        // The coroutine is started on this component, so it is tied to this object's lifetime
        // rather than the hero's.
        StartCoroutine(Hero.changeLevel("title"));
      }
      else
        Application.Quit();
    }
    else {
      myCalc.hideWindow("all");
      myCalc.showWindow("options");
    }
  }
}
[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class optionSave : MonoBehaviour {
  calculatrice myCalc;
  void Start() {
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
  }
  void OnClick() {
    myCalc.showCloseBox(1,gameObject, Localization.instance.Get("GAME_SAVETITLE"), Localization.instance.Get("GAME_LOCALSAVE"));
    StartCoroutine(myCalc.savePlayer(true));
    // PlayerPrefs.GetInt returns 0 for a missing key, so the button is enabled both when
    // MUSICVOLUM is below 1 and when it was never stored. GameObject.Find matches only active
    // objects, so ConfirmButtonClose must be active at this point.
    if (PlayerPrefs.GetInt("MUSICVOLUM") <1)
      GameObject.Find("ConfirmButtonClose").GetComponent<UIButton>().isEnabled = true;
    else
      GameObject.Find("ConfirmButtonClose").GetComponent<UIButton>().isEnabled = false;
  }
  /// <summary>
  /// Every answer leads back to the options window.
  /// </summary>
  public void checkRetour(int retour) {
    myCalc.hideWindow("all");
    myCalc.showWindow("options");
  }
}
[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class releaseSpell : MonoBehaviour {
  public int spellNum;
  public GameObject Button;
  GameObject SpellSelector;
  characterControl heroControl;
  Vector3 initialPos;
  Collider mycollider;
  GameObject ACTIVE_SPELL_SELECTOR;
  GameObject BOXBG1;
  GameObject BOXBG2;
  GameObject BOXBG3;
  calculatrice myCalc;
  UISprite spriteSpellSelector;
  /// <summary>
  /// isDragged is set by the first OnDrag and pressed by a press-down. Drop runs only when both are
  /// set at release.
  /// </summary>
  bool isDragged;
  bool pressed;
  UIWidget ThisSprite;
  UIDragObject thisCol;
  void Start() {
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
    heroControl = GameObject.Find("Hero").GetComponent<characterControl>();
    initialPos = transform.localPosition;

    mycollider = collider;
    ACTIVE_SPELL_SELECTOR = GameObject.Find("ACTIVE_SPELL_SELECTOR");
    spriteSpellSelector = ACTIVE_SPELL_SELECTOR.GetComponent<UISprite>();
    BOXBG1 = GameObject.Find("BOXBG1");
    BOXBG2 = GameObject.Find("BOXBG2");
    BOXBG3 = GameObject.Find("BOXBG3");
    ThisSprite = gameObject.transform.Find("Background").gameObject.GetComponent<UIWidget>();
    // Depth 5 is the resting value. OnDrag raises it to 45 so the icon draws above other widgets
    // while it moves.
    ThisSprite.depth = 5;
    thisCol = gameObject.GetComponent<UIDragObject>();

  }
  /// <summary>
  /// OnDrag fires on every movement, and the isDragged check makes the slot colliders switch on
  /// only once per drag.
  /// </summary>
  void OnDrag() {
    if (!isDragged) {
      BOXBG1.collider.enabled = true;
      BOXBG2.collider.enabled = true;
      BOXBG3.collider.enabled = true;
      isDragged = true;
      if (thisCol.enabled)
        ThisSprite.depth = 45;
    }
  }
  void Drop() {
    // The icon's own collider is off while pressed, so this hit is whatever lies under the
    // pointer, such as a slot box.
    Collider col = UICamera.lastHit.collider;
    DragDropContainer con = (col != null) ? col.gameObject.GetComponent<DragDropContainer>() : null;
    ThisSprite.depth = 5;
    // A drop counts only on an object with a DragDropContainer, and only while
    // myCalc.PlayerSpells[spellNum] is above 0.
    if (con != null && myCalc.PlayerSpells[spellNum] > 0) {
      if (col.gameObject.name == "BOXBG1" || col.gameObject.name == "BOXBG2" || col.gameObject.name == "BOXBG3") {
        // A spell already held by any slot cannot be placed again. For example, with SPELL2 ==
        // spellNum, a drop on BOXBG1 only resets the icon.
        if (heroControl.SPELL1 != spellNum && heroControl.SPELL2 != spellNum && heroControl.SPELL3 != spellNum) {
          GameObject NewButton = (GameObject)Instantiate(Button, new Vector3(
         col.transform.position.x,
         col.transform.position.y,
         col.transform.position.z),
                         Quaternion.Euler(0, 0, 0));
          // The copy becomes a sibling of the slot box, at the box's world position and rotation,
          // scaled to 0.7.
          NewButton.transform.parent = col.transform.parent.transform;
          NewButton.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
          NewButton.transform.localRotation = col.transform.localRotation;
          if (col.gameObject.name == "BOXBG1") {
            GameObject ex;
            ACTIVE_SPELL_SELECTOR.transform.localPosition = col.gameObject.transform.localPosition;
            ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(100, 100, 1);
            spriteSpellSelector.enabled = true;
            // The old button is found before the copy is renamed, so Find cannot return the new
            // button. Destroying the old one keeps a single SPELLCAST1, the name selectSpell reads
            // in Start.
            ex = GameObject.Find("SPELLCAST1");
            if (ex)
              Destroy(ex);
            NewButton.name = "SPELLCAST1";
            // Placing a spell also makes it the current attack spell.
            heroControl.attackSpell = spellNum;
            heroControl.SPELL1 = spellNum;
          }
          else if (col.gameObject.name == "BOXBG2") {
            GameObject ex;
            ACTIVE_SPELL_SELECTOR.transform.localPosition = col.gameObject.transform.localPosition;
            ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(100, 100, 1);
            spriteSpellSelector.enabled = true;

            ex = GameObject.Find("SPELLCAST2");
            if (ex)
              Destroy(ex);
            NewButton.name = "SPELLCAST2";
            heroControl.attackSpell = spellNum;
            heroControl.SPELL2 = spellNum;
          }
          else if (col.gameObject.name == "BOXBG3") {
            GameObject ex;
            ACTIVE_SPELL_SELECTOR.transform.localPosition = col.gameObject.transform.localPosition;
            ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(100, 100, 1);
            spriteSpellSelector.enabled = true;

            ex = GameObject.Find("SPELLCAST3");
            if (ex)
              Destroy(ex);
            NewButton.name = "SPELLCAST3";
            heroControl.attackSpell = spellNum;
            heroControl.SPELL3 = spellNum;
          }
          heroControl.LastAction = 0;

        }

      }
    }

    // This cleanup runs after every drop, whether it succeeded or not: the icon returns to its
    // start position and the slot colliders go off again.
    transform.localPosition = initialPos;
    mycollider.enabled = true;
    BOXBG1.collider.enabled = false;
    BOXBG2.collider.enabled = false;
    BOXBG3.collider.enabled = false;
    isDragged = false;
  }
  /// <summary>
  /// A press disables the icon's collider. A release after dragging performs the drop, and a
  /// release without dragging just restores the collider.
  /// </summary>
  void OnPress(bool isDown) {
    if (isDown) {
      mycollider.enabled = false;
      pressed = true;
    }
    else if (pressed && isDragged) {
      pressed = false;
      Drop();
    }
    else if (pressed) {
      mycollider.enabled = true;
      pressed = false;
    }
  }

}
public class rewardButton : MonoBehaviour {
  calculatrice myCalc;
  void Start() {
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
  }
  void OnClick() {
    // Hides the "Retribution" panel by moving it far off to x = -3000, then shows the main window
    // and restores time.
    GameObject.Find("Retribution").transform.localPosition= new Vector3(-3000,0,0);
    myCalc.hideWindow("all");
    myCalc.showWindow("main");
    Time.timeScale = 1;
  }
}
[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class selectSpell : MonoBehaviour {
  public int spellNum;
  GameObject hero;
  GameObject ACTIVE_SPELL_SELECTOR;
  characterControl heroControl;
  calculatrice myCalc;
  string thisName;
  UISprite spriteSpellSelector;
  public UIButton thisButton;
  public UISprite thisButtonPic;
  Collider col1;
  Collider col2;
  int oldStatus;
  /// <summary>
  /// OnClick clears this flag, and Update sets it again each frame while filling. This stops the
  /// first frame after a click from snapping the fill to 1 when callBackSpells is below 0.
  /// </summary>
  public bool callback = true;
  int mananeeded;
  float actualPosition;
  /// <summary>
  /// Fill added per frame, computed in OnClick.
  /// </summary>
  public float pas;
  float fillAmount;


  void Start() {
    thisButtonPic = thisButton.tweenTarget.GetComponent<UISprite>();

    hero = GameObject.Find("Hero");
    heroControl = hero.GetComponent<characterControl>();
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
    ACTIVE_SPELL_SELECTOR = GameObject.Find("ACTIVE_SPELL_SELECTOR");
    spriteSpellSelector = ACTIVE_SPELL_SELECTOR.GetComponent<UISprite>();
    thisName = gameObject.name;
    col1 = gameObject.GetComponent<Collider>();
    col1.enabled = true;
    // SPELLCAST0 has no slot box. SPELLCAST1..3 map to BOXBG1..3, whose collider is turned off so
    // the button receives the clicks.
    if (thisName != "SPELLCAST0") {
      if (thisName == "SPELLCAST1")
        col2 = GameObject.Find("BOXBG1").GetComponent<Collider>();
      else if (thisName == "SPELLCAST2")
        col2 = GameObject.Find("BOXBG2").GetComponent<Collider>();
      else if (thisName == "SPELLCAST3")
        col2 = GameObject.Find("BOXBG3").GetComponent<Collider>();
      col2.enabled = false;
    }
    // Every second after 0.5 s, the button's own collider is switched back on and its slot box's
    // collider off.
    InvokeRepeating("CheckColliders", 0.5f, 1.0f);
  }
  void CheckColliders() {
    col1.enabled = true;
    if (thisName != "SPELLCAST0") {
      col2.enabled = false;
    }
  }
  void OnClick() {
    if (thisName != "SPELLCAST0") {
      // On slots 1 to 3, a current attackSpell of 11 clears callBackSpells before the check below.
      if (heroControl.attackSpell == 11)
        heroControl.callBackSpells = 0;
    }
    // A positive callBackSpells blocks the click.
    if (heroControl.callBackSpells > 0)
      return;
    // On CurrentLevel 0 outside the arena, only SPELLCAST0 acts, in attack mode 3; the other slots
    // do nothing.
    if (myCalc.CurrentLevel == 0 && !myCalc.arena) {
      if (thisName == "SPELLCAST0") {
        ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(136, 136, 1);
        ACTIVE_SPELL_SELECTOR.transform.localPosition = new Vector3(
          transform.localPosition.x - 0.1f,
          transform.localPosition.y - 0.1f,
          0);
        heroControl.attackMode = 3;
        heroControl.attackSpell = spellNum;
        heroControl.externalSpell(spellNum);
      }
      return;
    }
    // With no target and a spellNum under 20, a sword strike plays. Random.Range on ints excludes
    // the maximum, so the animation is swordStrike1..4 and the sound index is 14..18.
    if (heroControl.CibleToHurt == null && spellNum <20) {
      int i = Random.Range(1, 5);
      heroControl.toAnimate["swordStrike" + i].speed = 1.8f;
      heroControl.toAnimate.Play("swordStrike" + i);
      heroControl.PlaySound(Random.Range(14, 19));
    }
    myCalc.staticPanel(false);
    ACTIVE_SPELL_SELECTOR.transform.localPosition = new Vector3(
      transform.localPosition.x-0.1f,
      transform.localPosition.y-0.1f,
      0);

    if (thisName == "SPELLCAST0")
      ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(136, 136, 1);
    else
      ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(100, 100, 1);
    spriteSpellSelector.enabled = true;
    // The slot order is reversed: slot 0 sets mode 3, slot 1 mode 2, slot 2 mode 1 and slot 3 mode
    // 0.
    if (thisName == "SPELLCAST0")
      heroControl.attackMode = 3;
    else if (thisName == "SPELLCAST1")
      heroControl.attackMode = 2;
    else if (thisName == "SPELLCAST2")
      heroControl.attackMode = 1;
    else if (thisName == "SPELLCAST3")
      heroControl.attackMode = 0;
    if (spellNum > 0) {
      heroControl.attackSpell = spellNum;
      heroControl.externalSpell(spellNum);
    }
    // The cooldown fill restarts unless spellNum is 31 or callBackSpells is at least 0.1.
    if (spellNum != 31 && heroControl.callBackSpells < 0.1f) {
      callback = false;
      thisButtonPic.fillAmount = 0;
      fillAmount = 0;
      // The fill lasts about (2 - aniSpeed) seconds at the current frame rate. For example,
      // aniSpeed 1 and deltaTime 0.02 give 1/0.02 = 50, then 100/50 = 2, then 2/100 = 0.02 per
      // frame, so 50 frames.
      pas = (100 / ((2 - myCalc.aniSpeed) / Time.deltaTime))/100;
    }
  }
  /// <summary>
  /// Selects this spell in attack mode 3 and moves the large selector onto the button without
  /// casting.
  /// </summary>
  public void runMe() {
    heroControl.attackMode = 3;
    heroControl.attackSpell = spellNum;
    ACTIVE_SPELL_SELECTOR.transform.localPosition = new Vector3(
      transform.localPosition.x - 0.1f,
      transform.localPosition.y - 0.1f,
      0);
    ACTIVE_SPELL_SELECTOR.transform.localScale = new Vector3(136, 136, 1);
    spriteSpellSelector.enabled = true;
  }
  void Update() {
    // Advances the fill by pas and clamps it at 1. A negative callBackSpells completes it at once,
    // except on the frame just after a click.
    if (fillAmount < 1) {
      fillAmount += pas;
      if (fillAmount > 1)
        fillAmount = 1;
      if (heroControl.callBackSpells < 0 && callback)
        fillAmount = 1;
      callback = true;
      thisButtonPic.fillAmount = fillAmount;
     
    }
    // Each gamepad flag is cleared before OnClick, so one press casts once. Input counts only
    // while the hero is active.
    if (heroControl.isConnectedMoga && heroControl.currentState == playerState.m_Active) {
      if (thisName == "SPELLCAST0" && heroControl.joyspell0) {
        heroControl.joyspell0 = false;
        OnClick();
      }
      else if (thisName == "SPELLCAST1" && heroControl.joyspell1) {
        heroControl.joyspell1 = false;
        OnClick();
      }
      else if (thisName == "SPELLCAST2" && heroControl.joyspell2) {
        heroControl.joyspell2 = false;
        OnClick();
      }
      else if (thisName == "SPELLCAST3" && heroControl.joyspell3) {
        heroControl.joyspell3 = false;
        OnClick();
      }
    }
  }

  /// <summary>
  /// Waits 0.25 s of scaled time, then turns the static panel back on, reversing the
  /// staticPanel(false) in OnClick.
  /// </summary>
  IEnumerator Reactivate() {
    yield return new WaitForSeconds(0.25f);
    myCalc.staticPanel(true);
  }
}
[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class selectSpellfastbar : MonoBehaviour {
  public int spellNum;
  GameObject hero;
  GameObject ACTIVE_SPELL_SELECTOR;
  characterControl heroControl;
  calculatrice myCalc;
  string thisName;
  UISprite spriteSpellSelector;
  public UIButton thisButton;
  public UISprite thisButtonPic;
  Collider col1;
  Collider col2;
  int mananeeded;
  float actualPosition;
  public float pas;
  public buffbarengine buffbar;
  public bool callback = true;
  void Start() {
    thisButtonPic = thisButton.tweenTarget.GetComponent<UISprite>();
    hero = GameObject.Find("Hero");
    heroControl = hero.GetComponent<characterControl>();
    myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
  }
  void OnClick() {
    buffbar.resetTimer = buffbar.baseReset;
    myCalc.staticPanel(false);
    if (spellNum  > 0) {
      heroControl.attackSpell = spellNum;
      heroControl.externalSpell(spellNum);
    }
  }
}
