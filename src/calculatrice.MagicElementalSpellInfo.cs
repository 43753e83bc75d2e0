/*
 * Builds the coloured, localized info text shown for one spell of two spell groups at a given
 * level. The caller picks a slot from 1 to 7 and a level. The method looks up the spell's name and
 * description through Localization.instance, then calls the matching sortNN_mp and sortNN_damages
 * helpers of this partial class. These give the mana cost and the minimum and maximum damage for
 * the current level, the next level, or both. Bracketed hex tags switch the text colour, and each
 * entry ends with "\r\n". Nothing is stored between calls, so the methods can be called in any
 * order.
 */
using UnityEngine;

public partial class calculatrice : MonoBehaviour {
	
	/// <summary>
	/// Returns tooltip text for magic slots 1 to 7, which map to keys SPELL_21 through SPELL_27 and
	/// to helpers sort21 through sort27. Each slot adds the same layout: name, description, a
	/// current-level block when level is above 0, and a next-level block when level is below 20.
	/// For example, level 0 shows only the level 1 figures, and level 20 shows only the level 20
	/// figures.
	/// </summary>
	public string getSpellsInfo_magic(int spell ,int level)
	{
		// The text opens with the gold tag, so the spell name added first in each branch is gold.
		// The description that follows switches to the grey tag.
		string actual = "[FFD700]";
		// The branches are separate ifs rather than else-ifs, but spell holds one value, so at
		// most one of them runs per call.
		if(spell == 1)
		{
			actual += Localization.instance.Get("SPELL_21") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_21_DESC") + "\r\n";
			// A level of 0 or less skips the current-level block, so a spell that is not yet
			// learned shows only what level 1 would give.
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				// The helper's second argument selects the figure: 1 gives the value labelled
				// GAME_MIN and 2 the value labelled GAME_MAXSPELL. The same helper, with the same
				// level, feeds both lines.
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort21_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort21_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort21_damages(level,2) + "\r\n";
				// This empty line separates the current block from the next-level block. It is
				// added only when the current block was written, so level 0 text has no gap.
				actual += "\r\n";
			}
			// Twenty is treated as the last level here. At level 20 no preview is added, and the
			// text ends after the current block's empty line.
			if(level < 20)
			{
				// The preview shows the figures for level+1. For example, at level 3 it shows
				// level 4 and calls sort21_mp(4) and sort21_damages(4, 1 and 2).
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort21_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort21_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort21_damages(level+1,2) + "\r\n";
			}
		}
		
		// Slot 2 uses the same layout with SPELL_22 and the sort22 helpers.
		if(spell == 2)
		{
			actual += Localization.instance.Get("SPELL_22") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_22_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort22_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort22_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort22_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort22_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort22_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort22_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 3 uses SPELL_23 and the sort23 helpers.
		if(spell == 3)
		{
			actual += Localization.instance.Get("SPELL_23") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_23_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort23_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort23_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort23_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort23_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort23_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort23_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 4 uses SPELL_24 and the sort24 helpers.
		if(spell == 4)
		{
			actual += Localization.instance.Get("SPELL_24") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_24_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort24_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort24_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort24_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort24_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort24_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort24_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 5 uses SPELL_25 and the sort25 helpers.
		if(spell == 5)
		{
			actual += Localization.instance.Get("SPELL_25") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_25_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort25_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort25_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort25_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort25_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort25_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort25_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 6 uses SPELL_26 and the sort26 helpers.
		if(spell == 6)
		{
			actual += Localization.instance.Get("SPELL_26") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_26_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort26_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort26_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort26_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort26_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort26_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort26_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 7 uses SPELL_27 and the sort27 helpers. It is the highest slot this method handles.
		if(spell == 7)
		{
			actual += Localization.instance.Get("SPELL_27") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_27_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort27_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort27_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort27_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort27_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort27_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort27_damages(level+1,2) + "\r\n";
			}
		}
		// A slot outside 1 to 7 matches no branch, so the result is only the opening gold tag with
		// no text.
		return actual;
	}
	
	/// <summary>
	/// Returns tooltip text for elemental slots 1 to 7, which map to keys SPELL_41 through SPELL_47
	/// and to helpers sort41 through sort47. The layout and the level limits of 0 and 20 are the
	/// same as in getSpellsInfo_magic. Slot 2 also adds a lightning count line to each block.
	/// </summary>
	public string getSpellsInfo_elemental(int spell ,int level)
	{
		// This variable is assigned only inside the slot 2 branch, right before each use. The
		// other slots never read it.
		int number_lightning;
		string actual = "[FFD700]";
		// Slot 1 uses SPELL_41 and the sort41 helpers, with the plain layout.
		if(spell == 1)
		{
			actual += Localization.instance.Get("SPELL_41") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_41_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort41_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort41_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort41_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort41_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort41_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort41_damages(level+1,2) + "\r\n";
			}
		}
		
		// Slot 2 uses SPELL_42 and the sort42 helpers. Its count line follows the damage lines in
		// both the current and the next-level block.
		if(spell == 2)
		{
			actual += Localization.instance.Get("SPELL_42") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_42_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort42_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort42_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort42_damages(level,2) + "\r\n";
				// Here level/5 is integer division, so the value is already whole before
				// Mathf.Floor runs. For example, level 7 gives 7/5 = 1, then 2 after the increment
				// below.
				number_lightning = (int) Mathf.Floor(level/5);
				// The count starts at 1 and grows by one every 5 levels: levels 1 to 4 give 1,
				// levels 5 to 9 give 2, and level 20 gives 5.
				number_lightning++;
				// The word "lightnings" is added as literal text, not looked up through
				// Localization, so it reads the same in every language.
				actual += "[FFD700]" + number_lightning + " [EFEFEF]lightnings\r\n"; 
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort42_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort42_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort42_damages(level+1,2) + "\r\n";
				// This uses float division and then floors, which gives the same result as the
				// integer form for positive levels. For example, at level 4 the preview uses 5/5f
				// = 1, so it shows 2 lightnings, while the current block shows 1.
				number_lightning = (int) Mathf.Floor((level+1)/5f);
				number_lightning++;
				actual += "[FFD700]" + number_lightning + " [EFEFEF]lightnings\r\n"; 
			}
		}
		// Slot 3 uses SPELL_43 and the sort43 helpers, with the plain layout.
		if(spell == 3)
		{
			actual += Localization.instance.Get("SPELL_43") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_43_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort43_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort43_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort43_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort43_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort43_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort43_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 4 uses SPELL_44 and the sort44 helpers.
		if(spell == 4)
		{
			actual += Localization.instance.Get("SPELL_44") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_44_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort44_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort44_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort44_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort44_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort44_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort44_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 5 uses SPELL_45 and the sort45 helpers.
		if(spell == 5)
		{
			actual += Localization.instance.Get("SPELL_45") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_45_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort45_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort45_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort45_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort45_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort45_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort45_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 6 uses SPELL_46 and the sort46 helpers.
		if(spell == 6)
		{
			actual += Localization.instance.Get("SPELL_46") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_46_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort46_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort46_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort46_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort46_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort46_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort46_damages(level+1,2) + "\r\n";
			}
		}
		// Slot 7 uses SPELL_47 and the sort47 helpers. It is the last elemental slot handled.
		if(spell == 7)
		{
			actual += Localization.instance.Get("SPELL_47") + "\r\n";
			actual += "[EFEFEF]" + Localization.instance.Get("SPELL_47_DESC") + "\r\n";
			if(level > 0)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_ACTUAL_LEVEL") + " " + level + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort47_mp(level) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort47_damages(level,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort47_damages(level,2) + "\r\n";
				actual += "\r\n";
			}
			if(level < 20)
			{
				actual += "[4169E1]" + Localization.instance.Get("GAME_NEXT_LEVEL") + " " + (level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MANA_NEEDED") + " [FFD700]" + sort47_mp(level+1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MIN") + " [FFD700]" + sort47_damages(level+1,1) + "\r\n";
				actual += "[EFEFEF]" + Localization.instance.Get("GAME_MAXSPELL") + " [FFD700]" + sort47_damages(level+1,2) + "\r\n";
			}
		}
		// As in the magic method, an unmatched slot returns only the opening gold tag.
		return actual;
	}
}
