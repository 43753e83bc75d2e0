/*
 * Builds the tooltip text for melee and ritual spells and handles the options screen's music,
 * sound and graphics-quality toggles. The two text builders read each spell's level from
 * PlayerSpells and return a string with NGUI colour tags, showing the current level's figures and,
 * below the cap of 20, the figures for the next level. The switch methods flip an on/off flag in
 * PlayerPrefs, apply it to audio, and swap the toggle button's sprite. The three quality methods
 * save a quality code and set a Unity quality level. They then walk every active particle system
 * and every active GameObject, turning effects and decorative renderers off, thinned out or on.
 */
using UnityEngine;
using System;

public partial class calculatrice : MonoBehaviour 
{
	/// <summary>
	/// Melee spell n reads its level from PlayerSpells[10 + n], so spell 1 uses slot 11 and spell 7
	/// uses slot 17. Any spell value outside 1 to 7 matches no branch, and only the opening colour
	/// tag is returned.
	/// </summary>
	public string getSpellsInfo_melee (int spell, int level)
	{
		// Each segment starts with an NGUI colour tag in square brackets, so the title takes this
		// colour until the next tag switches it. Lines are joined with "\r\n".
		string spellInfos = "[FFD700]"; //Yellow
		int tmpInfo;
		
		// Damage is 50 + 2 × level. At level 5 the current section shows 60% and the next-level
		// section 62%.
		if(spell == 1) //Epee
		{
			spellInfos += Localization.instance.Get("SPELL_11")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_11_DESC")+"\r\n";
			// The current-level block appears only once the spell has at least one level. At level
			// 0 the tooltip shows the description and the next-level block only.
			if(PlayerSpells[11]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[11])+ "\r\n"; //Current level
				tmpInfo = (50+(PlayerSpells[11]*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Damage dealt
			}
			// Level 20 is the cap. At 20 or above no next-level block is added, so a maxed spell
			// shows only its current figures.
			if(PlayerSpells[11]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Next level
				// The next-level figure is the same formula with level + 1. From level 0 this
				// gives 52%.
				tmpInfo = (50+((PlayerSpells[11]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Damage dealt
			}
			
		}
		
		else if(spell == 2) //Burst
		{
			spellInfos += Localization.instance.Get("SPELL_12")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_12_DESC")+"\r\n";
			if(PlayerSpells[12]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[12])+ "\r\n"; //Current level
				// Cost and damage grow from a level-1 base, hence the level − 1. Level 1 gives 5
				// MP and 100%, and level 4 gives 14 MP and 112%.
				tmpInfo = (5+((PlayerSpells[12]-1)*3));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (100+((PlayerSpells[12]-1)*4));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			if(PlayerSpells[12]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Next level
				// Using the raw level here equals (level + 1) − 1, so this is the level-1-based
				// formula one level up. Level 1 shows 8 MP and 104% as its next step.
				tmpInfo = (5+((PlayerSpells[12])*3));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (100+((PlayerSpells[12])*4));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			
		}
		
		else if(spell == 3) //Defensive
		{
			spellInfos += Localization.instance.Get("SPELL_13")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_13_DESC")+"\r\n";
			if(PlayerSpells[13]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" "+(PlayerSpells[13]) + "\r\n"; //Niveau actuel
				// The MP cost matches spell 2's, 5 + 3 × (level − 1). Armour is 9 × level and
				// returned damage is 25 + 2 × level, so level 3 shows 11 MP, 27% and 31%.
				tmpInfo = (5+((PlayerSpells[13]-1)*3));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (9*PlayerSpells[13]);
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_ARMOR")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Armure en plus 
				tmpInfo = (25+(PlayerSpells[13]*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			if(PlayerSpells[13]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (5+((PlayerSpells[13])*3));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (9*(PlayerSpells[13]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_ARMOR")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Armure en plus 
				tmpInfo = (25+((PlayerSpells[13]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			
		}
		
		else if(spell == 4) //Dodge
		{
			spellInfos += Localization.instance.Get("SPELL_14")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_14_DESC")+"\r\n";
			if(PlayerSpells[14]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[14])+ "\r\n"; //Niveau actuel
				// Cost is 2 + 2 × (level − 1), which equals 2 × level, the same number as the
				// speed bonus below it. Level 1 shows 2 MP, 2 speed and 35% damage.
				tmpInfo = (2+((PlayerSpells[14]-1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (2*PlayerSpells[14]);
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vitesse en plus 
				tmpInfo = (33+((PlayerSpells[14])*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			if(PlayerSpells[14]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (2+((PlayerSpells[14])*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (2*(PlayerSpells[14]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vitesse en plus 
				tmpInfo = (33+((PlayerSpells[14]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			
		}
		
		else if(spell == 5) //Combat 
		{
			spellInfos += Localization.instance.Get("SPELL_15")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_15_DESC")+"\r\n";
			if(PlayerSpells[15]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[15])+ "\r\n"; //Niveau actuel
				// Cost is 5 + 4 × (level − 1), the HP bonus is 4 × level percent and damage is 60
				// + 2 × level. Level 2 gives 9 MP, 8% and 64%.
				tmpInfo = (5+((PlayerSpells[15]-1)*4));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (4*PlayerSpells[15]);
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_HP")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vie en plus 
				tmpInfo = (60+((PlayerSpells[15])*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			if(PlayerSpells[15]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (5+((PlayerSpells[15])*4));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (4*(PlayerSpells[15]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_HP")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vie en plus 
				tmpInfo = (60+((PlayerSpells[15]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats renvoyés
			}
			
		}
		
		else if(spell == 6) //Tourbi !
		{
			spellInfos += Localization.instance.Get("SPELL_16")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_16_DESC")+"\r\n";
			if(PlayerSpells[16]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" "+(PlayerSpells[16]) + "\r\n"; //Niveau actuel
				// The mana requirement is shown as a percentage, 5 × level, rather than as a flat
				// MP cost. Level 4 shows 20% mana and 58% damage.
				tmpInfo = (5*PlayerSpells[16]);
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_MANA_NEEDED")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Mana
				tmpInfo = (50+((PlayerSpells[16])*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			if(PlayerSpells[16]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (5*(PlayerSpells[16]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_MANA_NEEDED")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Mana
				tmpInfo = (50+((PlayerSpells[16]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			
		}
		
		else if(spell == 7) //Magie de Guerre
		{
			spellInfos += Localization.instance.Get("SPELL_17")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_17_DESC")+"\r\n";
			if(PlayerSpells[17]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[17])+ "\r\n"; //Niveau actuel
				// Cost is 10 + 5 × (level − 1) and the time line is 2 × level with no unit suffix.
				// Level 3 shows 20 MP, 6 time and 71% damage.
				tmpInfo = (10+((PlayerSpells[17]-1)*5));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (2*PlayerSpells[17]);
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_TIME")+" [FFFFFF]"+tmpInfo+"\r\n"; //Durées
				tmpInfo = (65+((PlayerSpells[17])*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			if(PlayerSpells[17]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (10+((PlayerSpells[17])*5));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (2*(PlayerSpells[17]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_TIME")+" [FFFFFF]"+tmpInfo+"\r\n"; //Durées
				tmpInfo = (65+((PlayerSpells[17]+1)*2));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Degats
			}
			
		}
		
		// The same string goes back to the caller whether or not a branch matched. Each branch
		// adds at most the title, description and two stat blocks.
		return spellInfos;
	}
	
	
	
	
	
	//----------- Spells Infos (Ritual only) ------------------
	public string getSpellsInfo_ritual (int spell, int level)
	{
		// Ritual spell n reads its level from PlayerSpells[30 + n], slots 31 to 37. The string is
		// built the same way as the melee version, with current-level and next-level blocks capped
		// at 20.
		string spellInfos = "[FFD700]"; //Couleur GOLD
		int tmpInfo;
		
		//BuffVie
		if(spell == 1)
		{
			spellInfos += Localization.instance.Get("SPELL_31")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_31_DESC")+"\r\n";
			if(PlayerSpells[31]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[31])+ "\r\n"; //Niveau actuel
				// Both cost and HP bonus count from a level-1 base. Level 1 gives 3 MP and +10 HP,
				// and level 2 gives 10 MP and +27 HP, shown without a percent sign.
				tmpInfo = (3+(((PlayerSpells[31]-1))*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				// The next-level block below uses the raw level, which gives the level + 1 values.
				// Level 1 therefore previews 10 MP and 27 HP.
				tmpInfo = (10+(((PlayerSpells[31]-1))*17));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_HP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vie en plus 
			}
			if(PlayerSpells[31]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (3+((PlayerSpells[31])*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (10+((PlayerSpells[31])*17));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_HP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vie en plus 
			}
		}
		
		//BuffDef
		else if(spell == 2)
		{
			spellInfos += Localization.instance.Get("SPELL_32")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_32_DESC")+"\r\n";
			if(PlayerSpells[32]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[32])+ "\r\n"; //Niveau actuel
				// Cost rises by 10 per level from 3. Armour is 27 × level, so level 2 shows 13 MP
				// and 54 armour.
				tmpInfo = (3+(((PlayerSpells[32]-1))*10));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (27*(PlayerSpells[32]));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_ARMOR")+" [FFFFFF]"+tmpInfo+"\r\n"; //Armure en plus 
			}
			if(PlayerSpells[32]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (3+((PlayerSpells[32])*10));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (27*(PlayerSpells[32]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_ARMOR")+" [FFFFFF]"+tmpInfo+"\r\n"; //Armure en plus 
			}
		}
		
		//OffAtt
		else if(spell == 3)
		{
			spellInfos += Localization.instance.Get("SPELL_33")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_33_DESC")+"\r\n";
			if(PlayerSpells[33]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[33])+ "\r\n"; //Niveau actuel 
				tmpInfo = (3+(((PlayerSpells[33]-1))*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				// The damage bonus is 20 × level, shown as a flat number with no percent sign.
				// Level 3 gives 17 MP and 60.
				tmpInfo = (20*(PlayerSpells[33]));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Degats en plus 
			}
			if(PlayerSpells[33]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (3+((PlayerSpells[33])*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (20*(PlayerSpells[33]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Degats en plus 
			}
		}
		
		//OffVit
		else if(spell == 4)
		{
			spellInfos += Localization.instance.Get("SPELL_34")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_34_DESC")+"\r\n";
			if(PlayerSpells[34]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[34])+ "\r\n"; //Niveau actuel
				tmpInfo = (3+(((PlayerSpells[34]-1))*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				// This is the same cost curve as spell 3, but damage rises by 21 per level, so
				// level 3 shows 17 MP and 63.
				tmpInfo = (21*(PlayerSpells[34]));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Degats en plus 
			}
			if(PlayerSpells[34]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (3+((PlayerSpells[34])*7));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (21*(PlayerSpells[34]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Degats en plus 
			}
		}
		
		//Vol 
		else if(spell == 5)
		{
			spellInfos += Localization.instance.Get("SPELL_35")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_35_DESC")+"\r\n";
			if(PlayerSpells[35]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[35])+ "\r\n"; //Niveau actuel
				// Cost is 10 + 10 × (level − 1) and mana damage is 3 × level percent. Level 2
				// gives 20 MP and 6%.
				tmpInfo = (10+(((PlayerSpells[35]-1))*10));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = 3*(PlayerSpells[35]);
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_MANADAMAGES")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vol
			}
			if(PlayerSpells[35]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (10+((PlayerSpells[35])*10));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = 3*(PlayerSpells[35]+1);
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_MANADAMAGES")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vol
			}
		}
		
		//PAV 
		else if(spell == 6)
		{
			spellInfos += Localization.instance.Get("SPELL_36")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_36_DESC")+"\r\n";
			if(PlayerSpells[36]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[36])+ "\r\n"; //Niveau actuel
				// Cost rises by 8 per level from 3 and speed by 9% per level. Level 2 gives 11 MP
				// and 18%.
				tmpInfo = (3+(((PlayerSpells[36]-1))*8));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (9*(PlayerSpells[36]));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vitesse en plus 
			}
			if(PlayerSpells[36]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant
				tmpInfo = (3+((PlayerSpells[36])*8));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (9*(PlayerSpells[36]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"%\r\n"; //Vitesse en plus 
			}
		}
		
		//MDG 
		else if(spell == 7)
		{
			spellInfos += Localization.instance.Get("SPELL_37")+"\r\n";
			spellInfos += "[EFEFEF]"+Localization.instance.Get("SPELL_37_DESC")+"\r\n";
			if(PlayerSpells[37]>0)
			{
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_ACTUAL_LEVEL")+" " +(PlayerSpells[37])+ "\r\n"; //Niveau actuel
				// This has the steepest cost curve, 19 MP per level from 3. Speed is 12 × level
				// and attack is 24 × level, so level 2 shows 22 MP, 24 and 48.
				tmpInfo = (3+(((PlayerSpells[37]-1))*19));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (12*(PlayerSpells[37]));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vitesse en plus 
				tmpInfo = (24*(PlayerSpells[37]));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Attaque en plus 
			}
			if(PlayerSpells[37]<20)
			{
				spellInfos += "\r\n";
				spellInfos += "[EFEFEF]" +Localization.instance.Get("GAME_NEXT_LEVEL")+"  \r\n";//Niveau suivant 
				tmpInfo = (3+((PlayerSpells[37])*19));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_MP")+" [FFFFFF]"+tmpInfo+"\r\n"; //Cout
				tmpInfo = (12*(PlayerSpells[37]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("STATS_SPEED")+" [FFFFFF]"+tmpInfo+"\r\n"; //Vitesse en plus 
				tmpInfo = (24*(PlayerSpells[37]+1));
				spellInfos += "[4169E1]"+Localization.instance.Get("GAME_DMG")+" [FFFFFF]"+tmpInfo+"\r\n"; //Attaque en plus 
			}
		}
		
		
		// The footer line is added for every spell value above 1, including values that matched no
		// branch. Spell 1 never gets it.
		if(spell > 1)
		{
			spellInfos += "\r\n[FFFFFF]"+Localization.instance.Get("GAME_LAST5MINUTES") ;
		}
		
		// Callers get the full ritual tooltip. For a spell number with no branch, this is only the
		// colour tag and possibly the footer.
		return spellInfos;
	}
	
	
	
	
	
	//Switch la musique
	public void switchmusic () 
	{
		// The toggle is found by scene name each call, so a button named "01_MUSIC" with a
		// UIButton must exist in the scene.
		UIButton toggle =  GameObject.Find ("01_MUSIC").GetComponent<UIButton> ();
		// A stored 0 means music is currently on. An unset key also reads as 0, so the first call
		// turns music off.
		if(PlayerPrefs.GetInt("CONFIG_MUSIC") == 0) //ON
		{
			SoundManager.MuteMusic(true);
			PlayerPrefs.SetInt("CONFIG_MUSIC",1);
			// The sprite is set on the button's tween target, since that object's UISprite is what
			// shows the on or off state.
			toggle.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		}
		else
		{
			SoundManager.MuteMusic(false);
			PlayerPrefs.SetInt("CONFIG_MUSIC",0);
			toggle.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		}	
		// Saving right away writes the new setting to disk instead of waiting for the application
		// to quit.
		PlayerPrefs.Save();
	}
	//Switch les sons
	public void switchsound () 
	{
		// Both the "02_SOUND" button and the "AUDIO_EFFECTS" AudioSource must exist in the scene,
		// or the lookups below fail.
		UIButton toggle =  GameObject.Find ("02_SOUND").GetComponent<UIButton> ();
		AudioSource emitter = GameObject.Find("AUDIO_EFFECTS").GetComponent<AudioSource>();
		// Same convention as the music flag: 0 means sound is on, and this branch turns it off.
		if(PlayerPrefs.GetInt("CONFIG_SOUND") == 0) //ON
		{
			emitter.mute = true;
			// Muting the emitter silences that one AudioSource. Setting the NGUI sound volume
			// silences sounds played through NGUITools.
			NGUITools.soundVolume = 0;
			PlayerPrefs.SetInt("CONFIG_SOUND",1);
			toggle.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		}
		else
		{
			emitter.mute = false;
			NGUITools.soundVolume = 1;
			PlayerPrefs.SetInt("CONFIG_SOUND",0);
			toggle.tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		}		
		// The flag is saved after both branches, so either direction is kept across sessions.
		PlayerPrefs.Save();
	}
	//Gfx low
	public void QualityLow () 
	{	
		// genericQuality is −1 for low, 0 for medium and 1 for high. The same number is stored
		// under CONFIG_QUALITY.
		genericQuality = -1;
		PlayerPrefs.SetInt("CONFIG_QUALITY",-1);
		PlayerPrefs.Save();
		// Low maps to Unity quality index 1, medium to 3 and high to 5. These are indices into the
		// project's quality list, not the stored code.
		QualitySettings.SetQualityLevel(1);
		GameObject.Find("04_QUALITY_HIGH").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		GameObject.Find("04_QUALITY_MED").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		GameObject.Find("04_QUALITY_LOW").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		//Fx off
		MobileBloom bloom = GameObject.Find ("CAMERA_MAIN").GetComponent<MobileBloom> ();
		// The bloom component may be missing, and the Unity object check skips the disable in that
		// case. Every quality level turns bloom off.
		if(bloom)
		{ bloom.enabled = false; }
		
		// FindObjectsOfType returns only active loaded objects, so effects on inactive objects
		// keep their state until a later call finds them.
		ParticleSystem[] allParticles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];//Find all particles systems
		foreach (ParticleSystem particleSystem in allParticles) 
		{
			// The particle system on an object named "basicStars" is left alone here and keeps
			// emitting at low quality.
			if (particleSystem.gameObject
				&& particleSystem.gameObject.name != "basicStars"	//No stars particle system 
				) 
			{
				// If the object carries a legacy particle emitter, that emitter is disabled.
				// Otherwise emission is stopped on the ParticleSystem itself.
				if (particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter != null)
				{ particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter.enabled = false; }
				else
				{ particleSystem.gameObject.GetComponent<ParticleSystem>().enableEmission = false; }
			}
		}
		//Hide some GameObjects
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];//Find all game objects
		// A second pass hides decorative scene objects by name, separate from the particle pass.
		foreach (GameObject sceneObject in allObjects) 
		{
			if (sceneObject)		
			{
				// Matching is a case-sensitive substring test, so any name containing one of these
				// four words counts, such as "BloodSplat2".
				if(sceneObject.name.Contains("Dust") || sceneObject.name.Contains("Blood") ||sceneObject.name.Contains("Plant") ||sceneObject.name.Contains("Hay"))
				{
					// Only the renderer is disabled, so the object stays active and its scripts
					// and colliders still run.
					if(sceneObject.renderer) { sceneObject.renderer.enabled = false; }
				}
			}
		}
	}
	//Gfx medium
	public void QualityMed ()
	{		
		// Medium stores 0 and selects Unity quality index 3 before thinning effects instead of
		// disabling all of them.
		genericQuality = 0;
		PlayerPrefs.SetInt("CONFIG_QUALITY",0);
		PlayerPrefs.Save();
		// All three toggles are set on each call, so exactly one quality button shows as on.
		QualitySettings.SetQualityLevel(3);
		GameObject.Find("04_QUALITY_HIGH").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		GameObject.Find("04_QUALITY_MED").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
		GameObject.Find("04_QUALITY_LOW").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
		//Fx off
		MobileBloom bloom = GameObject.Find ("CAMERA_MAIN").GetComponent<MobileBloom> ();
		if(bloom)
		{ bloom.enabled = false; }
		
		ParticleSystem[] allParticles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];//Find all particles systems
		// The counter gives a repeating cycle over eligible particle systems. Index 1 disables,
		// index 2 disables, index 3 enables and resets to 1, so two of every three are switched
		// off.
		int index=1;
		foreach (ParticleSystem particleSystem in allParticles) 
		{
			if (particleSystem.gameObject
				&& particleSystem.gameObject.name != "basicStars"	//No stars particle system 
				) 
			{
				// Walking it through, the first and second systems get index 1 and 2 and are
				// disabled, and the third hits index 3 and is re-enabled. Order follows whatever
				// FindObjectsOfType returns.
				if(index < 3)
				{
					if (particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter != null)
					{ particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter.enabled = false; }
					else
					{ particleSystem.gameObject.GetComponent<ParticleSystem>().enableEmission = false; }
					index+=1;
				}
				else
				{
					// Enabling here undoes any earlier low-quality pass for this system, so moving
					// from low to medium brings back one in three.
					if(particleSystem.gameObject)
					{
						if (particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter != null)
						{ particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter.enabled = true; }
						else
						{ particleSystem.gameObject.GetComponent<ParticleSystem>().enableEmission = true; }
					}
					// Resetting to 1 starts the next disable, disable, enable cycle.
					index=1;
				}
			}
		}
		//Thin out some GameObjects
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];//Find all game objects
		// The counter is not reset between the two passes, so the object cycle continues from
		// wherever the particle pass stopped.
		foreach (GameObject sceneObject in allObjects) 
		{
			if (sceneObject)		
			{
				if(sceneObject.name.Contains("Dust") || sceneObject.name.Contains("Blood") ||sceneObject.name.Contains("Plant") ||sceneObject.name.Contains("Hay"))
				{
					// Objects without a renderer fall into the else branch and reset the counter
					// to 1. This shifts which later matching objects are hidden.
					if(index < 3 && sceneObject.renderer)
					{
						if(sceneObject.renderer) { sceneObject.renderer.enabled = false; }
						index+=1;
					}
					else
					{
						// Every third matching object is shown again, so medium keeps about a
						// third of the decorative objects visible.
						if(sceneObject.renderer) { sceneObject.renderer.enabled = true; }
						index=1;
					}
					
				}
			}
		}	
	}
	//Gfx high
	public void QualityHi ()
	{
		// Screens narrower than 1000 pixels never get high quality. They get the medium settings,
		// and medium is what is stored.
		if(Screen.width < 1000)
		{ QualityMed(); }
		else
		{		
			// highDef is set to true only on this path. No method here sets it back to false.
			highDef = true;
			genericQuality = 1;
			PlayerPrefs.SetInt("CONFIG_QUALITY",1);
			PlayerPrefs.Save();
			// High selects Unity quality index 5 and stores 1. Bloom is still turned off just
			// below.
			QualitySettings.SetQualityLevel(5);
			GameObject.Find("04_QUALITY_HIGH").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_on";
			GameObject.Find("04_QUALITY_MED").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			GameObject.Find("04_QUALITY_LOW").GetComponent<UIButton> ().tweenTarget.GetComponent<UISprite>().spriteName = "fantasy_toggle_off";
			//Fx off
			MobileBloom bloom = GameObject.Find ("CAMERA_MAIN").GetComponent<MobileBloom> ();
			// The bloom check matches low and medium, so no quality level here leaves bloom
			// enabled.
			if(bloom)
			{ bloom.enabled = false; }
			
			ParticleSystem[] allParticles = FindObjectsOfType(typeof(ParticleSystem)) as ParticleSystem[];//Find all particles systems
			// There is no "basicStars" exception here, so every active particle system is turned
			// on, including that one.
			foreach (ParticleSystem particleSystem in allParticles) 
			{
				// Emission comes back through the legacy emitter when there is one, otherwise
				// through the ParticleSystem. This reverses the low and medium passes.
				if (particleSystem.gameObject)
				{
					if (particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter != null)
					{ particleSystem.gameObject.GetComponent<ParticleSystem>().particleEmitter.enabled = true; }
					else
					{ particleSystem.gameObject.GetComponent<ParticleSystem>().enableEmission = true; }
				}
			}
			//Show some GameObjects
			GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];//Find all game objects
			foreach (GameObject sceneObject in allObjects) 
			{
				if (sceneObject)		
				{
					if(sceneObject.name.Contains("Dust") || sceneObject.name.Contains("Blood") ||sceneObject.name.Contains("Plant") ||sceneObject.name.Contains("Hay"))
					{
						// Every active object whose name contains one of the four words gets its
						// renderer re-enabled, undoing earlier hiding.
						if(sceneObject.renderer) { sceneObject.renderer.enabled = true; }
					}
				}
			}
		}
	}
	

}
