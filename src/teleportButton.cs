/*
 * Drives the teleport window: a click runs goaction, which branches on the action number set on
 * the button. Actions 0 to 3 switch which chapter page is shown and which chapter label is
 * highlighted. Actions whose tens digit is 1, 2 or 3 start a level: they save the chosen level to
 * the loaded character's preferences and ask the hero to change scene. releaseHero is reached only
 * through a delayed Invoke by name.
 */
using System.Collections;
using UnityEngine;

public class teleportButton : MonoBehaviour
{
	private calculatrice myCalc;
	/// <summary>
	/// Selects the branch in goaction; 4 and any value not listed in its switch do nothing.
	/// </summary>
	public int action;

	/// <summary>
	/// Colour for the selected chapter label; normallight is applied to the other unlocked labels.
	/// </summary>
	private Color highlight = new Color(1f, 0.83f, 0f);

	private Color normallight = new Color(1f, 1f, 1f);

	private void Start()
	{
		// Looks up the shared calculatrice once; every branch of goaction depends on it.
		this.myCalc = GameObject.Find("Calculatrice").GetComponent<calculatrice>();
	}

	private void OnClick()
	{
		// Runs as a coroutine so the level branches can wait before changing scene.
		base.StartCoroutine(this.goaction());
	}

	private IEnumerator goaction()
	{
		switch (this.action)
		{
		// Shows chapter 1 by moving its page to the origin and the other two pages 2000 units
		// left, then also closes every window, reopens main and resumes time.
		case 0:
			GameObject.Find("DestChapter1").transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("DestChapter2").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("DestChapter3").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("LabelCh1").GetComponent<UILabel>().color = this.highlight;
			// Chapter 2 and 3 labels are recoloured only once PlayerMaxLevelExplored passes 4 and
			// 8, so the labels of locked chapters keep whatever colour they already have.
			if (this.myCalc.PlayerMaxLevelExplored > 4)
			{
				GameObject.Find("LabelCh2").GetComponent<UILabel>().color = this.normallight;
			}
			if (this.myCalc.PlayerMaxLevelExplored > 8)
			{
				GameObject.Find("LabelCh3").GetComponent<UILabel>().color = this.normallight;
			}
			this.myCalc.hideWindow("all");
			this.myCalc.showWindow("main");
			// Time scale goes back to 1 before the Invoke, as Invoke delays are counted in scaled
			// time and would not elapse while the game is paused.
			Time.timeScale = 1f;
			base.Invoke("releaseHero", 0.2f);
			yield return true;
			break;
		// Same chapter 1 selection as action 0, but it leaves windows, time scale and hero state
		// unchanged.
		case 1:
			GameObject.Find("DestChapter1").transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("DestChapter2").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("DestChapter3").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("LabelCh1").GetComponent<UILabel>().color = this.highlight;
			if (this.myCalc.PlayerMaxLevelExplored > 4)
			{
				GameObject.Find("LabelCh2").GetComponent<UILabel>().color = this.normallight;
			}
			if (this.myCalc.PlayerMaxLevelExplored > 8)
			{
				GameObject.Find("LabelCh3").GetComponent<UILabel>().color = this.normallight;
			}
			yield return true;
			break;
		// Shows chapter 2; chapter 1's label is always reset, chapter 3's only when it is
		// unlocked.
		case 2:
			GameObject.Find("DestChapter1").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("DestChapter2").transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("DestChapter3").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("LabelCh1").GetComponent<UILabel>().color = this.normallight;
			GameObject.Find("LabelCh2").GetComponent<UILabel>().color = this.highlight;
			if (this.myCalc.PlayerMaxLevelExplored > 8)
			{
				GameObject.Find("LabelCh3").GetComponent<UILabel>().color = this.normallight;
			}
			yield return true;
			break;
		// Shows chapter 3, resetting chapter 1 and, if it is unlocked, chapter 2.
		case 3:
			GameObject.Find("DestChapter1").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("DestChapter2").transform.localPosition = new Vector3(-2000f, 0f, 0f);
			GameObject.Find("DestChapter3").transform.localPosition = new Vector3(0f, 0f, 0f);
			GameObject.Find("LabelCh1").GetComponent<UILabel>().color = this.normallight;
			if (this.myCalc.PlayerMaxLevelExplored > 4)
			{
				GameObject.Find("LabelCh2").GetComponent<UILabel>().color = this.normallight;
			}
			GameObject.Find("LabelCh3").GetComponent<UILabel>().color = this.highlight;
			yield return true;
			break;
		case 4:
			break;
		// Level actions: the tens digit is the chapter and the units digit the level within it,
		// mapped to CurrentLevel as (chapter - 1) * 4 + unit, so 11 gives 1 and 23 gives 7.
		case 11:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 1;
			// Save keys are prefixed with the loaded character slot; with LOADCHAR 2 this writes
			// CurrentLevel to SAVE2_25 and 0 to SAVE2_36.
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			// The short wait comes after timeScale is set to 1, since WaitForSeconds uses scaled
			// time and would stall while paused.
			yield return new WaitForSeconds(0.1f);
			// The scene name joins the chapter prefix with the stored LEVELS_1_1 value, for
			// example CHAPTER_1_TYPE_2 when that value is 2; the coroutine runs on this button, so
			// it stops if the button is destroyed or deactivated.
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_1")));
			break;
		// Same steps as action 11 for chapter 1 level 2, with CurrentLevel 2 and the LEVELS_1_2
		// preference.
		case 12:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 2;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_2")));
			break;
		case 13:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 3;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_3")));
			break;
		// Last chapter 1 level, CurrentLevel 4.
		case 14:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 4;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_1_TYPE_" + PlayerPrefs.GetInt("LEVELS_1_4")));
			break;
		// Chapter 2 levels continue the numbering, so its first level is CurrentLevel 5.
		case 21:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 5;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_1")));
			break;
		case 22:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 6;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_2")));
			break;
		case 23:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 7;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_3")));
			break;
		case 24:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 8;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_2_TYPE_" + PlayerPrefs.GetInt("LEVELS_2_4")));
			break;
		// Chapter 3 starts at CurrentLevel 9.
		case 31:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 9;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_1")));
			break;
		case 32:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 10;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_2")));
			break;
		case 33:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 11;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_3")));
			break;
		// Highest level reachable from this button: CurrentLevel 12, using LEVELS_3_4.
		case 34:
			this.myCalc.Hero.currentState = playerState.m_Active;
			Time.timeScale = 1f;
			this.myCalc.CurrentLevel = 12;
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_25", this.myCalc.CurrentLevel);
			PlayerPrefs.SetInt("SAVE" + PlayerPrefs.GetInt("LOADCHAR") + "_36", 0);
			this.myCalc.hideWindow("all");
			this.myCalc.showLoader(this.myCalc.CurrentLevel);
			yield return new WaitForSeconds(0.1f);
			base.StartCoroutine(this.myCalc.Hero.changeLevel("CHAPTER_3_TYPE_" + PlayerPrefs.GetInt("LEVELS_3_4")));
			break;
		}
		yield break;
	}

	/// <summary>
	/// Called by name through Invoke from action 0, so renaming it silently stops the hero from
	/// being reactivated.
	/// </summary>
	private void releaseHero()
	{
		this.myCalc.Hero.currentState = playerState.m_Active;
	}
}
