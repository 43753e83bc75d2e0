/*
 * Switches the speciality tab on the spell screen. A click parks all four speciality panels at
 * resetPosition, moves the assigned Panel to showPosition, puts SPELL_ACTIVE back where Awake
 * found it and moves SPECIALITY_ACTIVE onto this button. The button's object name then picks an
 * init method. Each init sets LookingSpell to the first spell of its tree and shows that spell's
 * name. It then caps the tree's seven spell levels at PlayerLevel, writes them into the
 * level_spell_N labels, and enables dragging only for spells at level 1 or more.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class changeSPEPanel : MonoBehaviour
{
	/// <summary>
	/// The panel this button brings into view. It should be one of P1 to P4, or the others stay
	/// parked.
	/// </summary>
	public GameObject	Panel;
	private GameObject 	P1;   // elementalist
	private GameObject 	P2;   //level_spell melee
	private GameObject 	P3;     // ritualist
	private GameObject 	P4;    // void magic
	
	private GameObject	SPECIALITY_ACTIVE;
	private GameObject 	SPELL_ACTIVE;
	
	private GameObject myGo;
	
	private UILabel spellname;
	
	private int currentLevel;
	
	private Vector3 resetPosition = new Vector3(-500, 1000, 0);
	private Vector3 showPosition = new Vector3(-500, 0, 0);
	
	private Vector3 originalSpellLocation;
	
	private calculatrice myCalc;
	
	void Awake() 
	{
		// Read in Awake so that the marker's starting spot is known before any click moves it.
		originalSpellLocation = GameObject.Find("SPELL_ACTIVE").transform.localPosition;	
	}

	void Start()
	{
		
		myCalc				= GameObject.Find("Calculatrice").GetComponent<calculatrice>();  	// on récupère le script calculatrice

		P1	=	GameObject.Find("Panel_ELEMENTALIST");
		P2	=	GameObject.Find("Panel_MELEE");
		P3	=	GameObject.Find("Panel_RITUALIST");
		P4	=	GameObject.Find("Panel_VOIDMAGIC");
		
		SPECIALITY_ACTIVE	=	GameObject.Find("SPECIALITY_ACTIVE");
		SPELL_ACTIVE	=	GameObject.Find("SPELL_ACTIVE");

		spellname		=	GameObject.Find("SPELL_NAME").GetComponent<UILabel>();
		
	}

	void OnClick()
	{

		//on cache tous les panels                                                                                              
		P1.transform.localPosition = resetPosition;
		P2.transform.localPosition = resetPosition;
		P3.transform.localPosition = resetPosition;
		P4.transform.localPosition = resetPosition;
		
		//on affiche dans le bon panel
		Panel.transform.localPosition = showPosition;
		
		SPELL_ACTIVE.transform.localPosition = originalSpellLocation;
		SPECIALITY_ACTIVE.transform.localPosition = this.transform.localPosition;
		
		//on initialise les infos du bon panel
		if (this.gameObject.name == "Button_melee") initMelee();
		else if (this.gameObject.name == "Button_Elementalist") initElem();
		else if (this.gameObject.name == "Button_Ritualist") initRitual();
		else if (this.gameObject.name == "Button_voidmagic") initVoid();
	
	}
	
	private void initMelee()
	{
		spellname.text = myCalc.getSpellsInfo_melee(1, myCalc.PlayerSpells[11]);  // init le panel au premier sort demandé		
		
		myCalc.LookingSpell = 11;
		
		// Spell ids run in tens: melee 11–17, void 21–27, ritual 31–37, elemental 41–47.
		for (int i=11; i < 18; i++)
		{
			myGo	= GameObject.Find("level_spell_"+i);
					
									
			// The cap writes into PlayerSpells itself, so it persists. At player level 5, a spell
			// at 8 becomes 5.
			if (myCalc.PlayerSpells[i] > myCalc.PlayerLevel) myCalc.PlayerSpells[i] = myCalc.PlayerLevel;
			
			currentLevel = myCalc.PlayerSpells[i];
			
			UILabel levellabel = myGo.GetComponent<UILabel>();
			levellabel.text = "" + currentLevel;
			
			// The drag component sits on the label's parent.
			myGo = myGo.transform.parent.gameObject;
			
			UIDragObject Drago = myGo.GetComponent<UIDragObject>();
			
			// Spell 11's drag state is left as it is.
			if (i != 11)
			{
				
				if (currentLevel < 1)  Drago.enabled = false;
				else Drago.enabled = true;
					
				
			}
			
		}
		
	}
	
	private void initVoid()
	{
		// Same steps as initMelee, for spells 21–27, with every spell's drag state set.
		spellname.text = myCalc.getSpellsInfo_magic(1, myCalc.PlayerSpells[21]);  // init le panel au premier sort demandé		
		
		myCalc.LookingSpell = 21;
		
		for (int i=21; i < 28; i++)
		{
			myGo	= GameObject.Find("level_spell_"+i);
			
			if (myCalc.PlayerSpells[i] > myCalc.PlayerLevel) myCalc.PlayerSpells[i] = myCalc.PlayerLevel;
			
			currentLevel = myCalc.PlayerSpells[i];
			
			UILabel levellabel = myGo.GetComponent<UILabel>();
			levellabel.text = "" + currentLevel;
			
			myGo = myGo.transform.parent.gameObject;
			UIDragObject Drago = myGo.GetComponent<UIDragObject>();
			
			if (currentLevel < 1)  Drago.enabled = false;
			else Drago.enabled = true;
		}
		
	}
	
	private void initRitual()
	{
		// Same steps for spells 31–37.
		spellname.text = myCalc.getSpellsInfo_ritual(1, myCalc.PlayerSpells[31]);  // init le panel au premier sort demandé		
		
		myCalc.LookingSpell = 31;
		
		for (int i=31; i < 38; i++)
		{
			myGo	= GameObject.Find("level_spell_"+i);
			
			if (myCalc.PlayerSpells[i] > myCalc.PlayerLevel) myCalc.PlayerSpells[i] = myCalc.PlayerLevel;
			
			currentLevel = myCalc.PlayerSpells[i];
			
			UILabel levellabel = myGo.GetComponent<UILabel>();
			levellabel.text = "" + currentLevel;
			
			myGo = myGo.transform.parent.gameObject;
			UIDragObject Drago = myGo.GetComponent<UIDragObject>();
			
			if (currentLevel < 1)  Drago.enabled = false;
			else Drago.enabled = true;
		}
		
	}
	
	private void initElem()
	{
		// Same steps for spells 41–47.
		spellname.text = myCalc.getSpellsInfo_elemental(1, myCalc.PlayerSpells[41]);  // init le panel au premier sort demandé		
		
		myCalc.LookingSpell = 41;
		
		for (int i=41; i < 48; i++)
		{
			myGo	= GameObject.Find("level_spell_"+i);
			
			if (myCalc.PlayerSpells[i] > myCalc.PlayerLevel) myCalc.PlayerSpells[i] = myCalc.PlayerLevel;
			
			currentLevel = myCalc.PlayerSpells[i];
			
			UILabel levellabel = myGo.GetComponent<UILabel>();
			levellabel.text = "" + currentLevel;
			
			myGo = myGo.transform.parent.gameObject;
			UIDragObject Drago = myGo.GetComponent<UIDragObject>();
			
			if (currentLevel < 1)  Drago.enabled = false;
			else Drago.enabled = true;
		}
		
	}
}
