/*
 * Drives the title screen, the bestiary chapters, character selection and the preloader, and
 * checks where panels end up, which level is loaded and which preferences are written. Each test
 * starts a level with Play.Start, sometimes seeding preference pairs, then sends text commands
 * such as click, press, wait and load through Play.Run. It reads positions back with Play.At and
 * components with Play.Get. In these asserts, a panel at a y of 1000 is the one moved away, and a
 * panel at a y of 0 is the one in view.
 */
using UnityEngine;
using Xunit;

public class FrontEndTests
{
	[Fact]
	public void PlayShowsTheLoaderThenLoadsCharacterSelection()
	{
		Play.Start("title");
		Play.Run("click Play");
		// Right after the click the loader is already at the origin but the title is still loaded,
		// so the level change is delayed; a 0.2 s wait is enough for it.
		Assert.Equal(Vector3.zero, Play.At("Loader"));
		Assert.Equal("title", Application.loadedLevelName);
		Play.Run("wait 0.2");
		Assert.Equal("charselection", Application.loadedLevelName);
	}

	[Fact]
	public void PlayDoesNothingWhileTheOptionsAreOpen()
	{
		Play.Start("title");
		Play.Run("click Options");
		// The options get a full second to open before Play is clicked; the loader then stays at
		// its y of 1000 and the title stays loaded.
		Play.Run("wait 1");
		Play.Run("click Play");
		Play.Run("wait 1");
		Assert.Equal("title", Application.loadedLevelName);
		Assert.Equal(1000, Play.At("Loader").y);
	}

	[Fact]
	public void OptionsSlideDownOnceAndASecondClickDoesNothing()
	{
		Play.Start("title");
		Play.Run("click Options");
		// The options start at a y of 1000 and a second later have tweened down to -22; the second
		// click leaves them there with the tween disabled, so the slide is not replayed.
		Assert.Equal(1000, Play.At("UIOptions").y);
		Play.Run("wait 1");
		Assert.Equal(-22, Play.At("UIOptions").y);
		Play.Run("click Options");
		Assert.Equal(-22, Play.At("UIOptions").y);
		Assert.False(Play.Get<TweenPosition>("UIOptions").enabled);
	}

	[Fact]
	public void InstructionsOpenTheManual()
	{
		Play.Start("title");
		// The text that Play.Run returns must name a URL ending in a letters-and-underscores
		// prefix and then Instructions.pdf.
		Assert.Matches("open URL: http://www.game-studio.example/repository/[A-Za-z_]+Instructions.pdf", Play.Run("click Instructions"));
	}

	[Fact]
	public void QuitQuitsTheApplication()
	{
		Play.Start("title");
		// The quit must show both in the text Play.Run returns and in Host.quitRequested.
		Assert.Contains("quit", Play.Run("press Quit"));
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void PremiumIsRefusedByTheBillingPlugIn()
	{
		Play.Start("title");
		Play.Run("click Premium");
		// Unibiller.answerPaid is not set here, so SOUNDMODE, which holds the premium flag in
		// these tests, stays at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SOUNDMODE"));
	}

	[Fact]
	public void APaidPremiumPackageSetsThePremiumFlag()
	{
		Play.Start("title");
		// Set before the click, so the purchase answer comes back paid and SOUNDMODE becomes 1.
		Unibiller.answerPaid = true;
		Play.Run("click Premium");
		Assert.Equal(1, PlayerPrefs.GetInt("SOUNDMODE"));
	}

	[Fact]
	public void CreateAccountSwapsTheAccountPanels()
	{
		Play.Start("title");
		Play.Run("press OkConnection");
		// The press must first message the title component on Camera. The panels swap only after a
		// delay: at 0.3 s CreateAccount is still at a y of 1000, and 1 s later InfoAccount and
		// CreateAccount have traded places at an x of 460.
		Assert.True(Play.Get<title>("Camera").messaged);
		Play.Run("wait 0.3");
		Assert.Equal(1000, Play.At("CreateAccount").y);
		Play.Run("wait 1");
		Assert.Equal(new Vector3(460, 1000, 0), Play.At("InfoAccount"));
		Assert.Equal(new Vector3(460, 0, 0), Play.At("CreateAccount"));
	}

	[Fact]
	public void PasswordRecoveryEnablesOkAndSwapsThePanelsEachWay()
	{
		Play.Start("title");
		// PasswordOK starts disabled and is enabled only once the recovery panel has opened;
		// PasswordBack reverses the swap between Password and Connect.
		Assert.False(Play.Get<UIButton>("PasswordOK").isEnabled);
		Play.Run("press ForgotPassword");
		Play.Run("wait 1");
		Assert.True(Play.Get<UIButton>("PasswordOK").isEnabled);
		Assert.Equal(new Vector3(460, 0, 0), Play.At("Password"));
		Assert.Equal(new Vector3(460, 1000, 0), Play.At("Connect"));
		Play.Run("press PasswordBack");
		Play.Run("wait 1");
		Assert.Equal(new Vector3(460, 1000, 0), Play.At("Password"));
		Assert.Equal(new Vector3(460, 0, 0), Play.At("Connect"));
	}

	[Fact]
	public void BestiaryShowsTheLoaderAndOpensTheFirstChapter()
	{
		Play.Start("title");
		// The loader's Transform is taken before the press. With no wait in between, both its move
		// to the origin and the load of CHAPTER_1 must happen within the press itself.
		Transform loader = Play.Get<Transform>("Loader");
		Play.Run("press Bestiary");
		Assert.Equal(Vector3.zero, loader.localPosition);
		Assert.Equal("CHAPTER_1", Application.loadedLevelName);
	}

	[Fact]
	public void EachChapterTabLoadsItsChapter()
	{
		Play.Start("CHAPTER_1");
		// Tabs need no wait: each press switches the loaded level at once, in any order.
		Play.Run("press Chapter4");
		Assert.Equal("CHAPTER_4", Application.loadedLevelName);
		Play.Run("press Chapter3");
		Assert.Equal("CHAPTER_3", Application.loadedLevelName);
	}

	[Fact]
	public void BackAppliesTheSavedLanguageAndReturnsToTheTitle()
	{
		// Langue is seeded as Francais, so loading the chapter must report that language in its
		// output before Back returns to the title.
		Play.Start("CHAPTER_2", ("Langue", "Francais"));
		Assert.Contains("language: Francais", Play.Run("load CHAPTER_2"));
		Play.Run("press Back");
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void TheWarningGivesWayToTheNameEntry()
	{
		Play.Start("charselection");
		// WarningOK moves the warning to a y of 1000 and brings CharName to the origin.
		Play.Run("press WarningOK");
		Assert.Equal(1000, Play.At("Warning").y);
		Assert.Equal(Vector3.zero, Play.At("CharName"));
	}

	[Fact]
	public void TheLoadingPictureIsOneOfTheFourPlaceholders()
	{
		Play.Start("charselection");
		// The picture is one of test1 to test4 under Loader, so the pattern accepts any of the
		// four rather than a fixed one.
		Assert.Matches("^Loader/test[1-4]$", Play.Get<UITexture>("LoaderPicture").mainTexture.name);
	}

	[Theory]
	[InlineData(0, "CHAPTER_0_TYPE_0")]
	[InlineData(3, "CHAPTER_1_TYPE_2")]
	[InlineData(6, "CHAPTER_2_TYPE_1")]
	[InlineData(12, "CHAPTER_3_TYPE_3")]
	[InlineData(13, "CHAPTER_4_TYPE_1")]
	public void ThePreloaderLoadsTheSavedLevel(int progress, string scene)
	{
		// LOADCHAR is 2 to match the SAVE2_ prefix of the progress key. Progress 3, 6 and 12 go
		// with LEVELS_1_3, LEVELS_2_2 and LEVELS_3_4, whose values 2, 1 and 3 are the TYPE in the
		// expected scene. Progress 0 gives the town, and progress 13, with no LEVELS key seeded,
		// gives CHAPTER_4_TYPE_1.
		Play.Start("title", ("LOADCHAR", 2), ("SAVE2_25", progress), ("LEVELS_1_3", 2), ("LEVELS_2_2", 1), ("LEVELS_3_4", 3));
		Play.Run("load loading");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void ABestiaryModelShowsOnlyOnceItsBossWasBeatenAndActsInTurns()
	{
		// With fight_4 seeded as 1, Model2 exists on chapter 1; after moving to chapter 2 and
		// waiting 0.1 s, no Model2 is found.
		Play.Start("CHAPTER_1", ("fight_4", 1));
		Assert.NotNull(GameObject.Find("Model2"));
		// After 1.1 s Model1 must be idle. Over the next 30 s, in 300 steps of 0.1 s, Model1 must
		// play something other than idle at least once, and Model3's attack or hit parameter must
		// rise above 0.
		Play.Run("wait 1.1");
		Assert.Equal("idle", Play.Get<Animation>("Model1").playing);
		bool attacked = false, animated = false;
		for (int i = 0; i < 300; i++)
		{
			Play.Run("wait 0.1");
			attacked |= Play.Get<Animation>("Model1").playing != "idle";
			animated |= Play.Get<Animator>("Model3").floats["attack"] > 0 || Play.Get<Animator>("Model3").floats["hit"] > 0;
		}
		Assert.True(attacked && animated);
		Play.Run("press Chapter2");
		Play.Run("wait 0.1");
		Assert.Null(GameObject.Find("Model2"));
	}
}
