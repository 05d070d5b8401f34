// One test for each thing a player does, then the rules those rest on. The scenes are built by
// the example's builders and driven by its commands, the way a player would.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so the constructor and Dispose wrap every test; tests
/// run one at a time because they share static state: the data path, Console.Out and the running
/// scene.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// A fresh random folder per test, so a save such as worlds.xml from one test never reaches
	/// another; Dispose deletes it.
	/// </summary>
	readonly string dataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// In level 1, dot 1 sits at (0,0), dot 2 at (4,0) and dot 3 at (2,3), so this drag crosses all
	/// three triangle lines once and returns to dot 1.
	/// </summary>
	static readonly string[] winLevel1 = { "down 0 0", "move 4 0", "move 2 3", "move 0 0" };

	/// <summary>
	/// The data path and writer are set before Restart, so the game starts with saves in the temp
	/// folder and its start-up output is captured.
	/// </summary>
	public GameTests() {
		Application.persistentDataPath = dataPath;
		Console.SetOut(output);
		Restart(1);
	}

	/// <summary>
	/// Quit runs while Console.Out is still captured; the folder exists only if something was
	/// saved.
	/// </summary>
	public void Dispose() {
		Application.Quit();
		Console.SetOut(console);
		if (Directory.Exists(dataPath))
			Directory.Delete(dataPath, true);
	}

	/// <summary>
	/// Clearing the output before Start makes Count see only this run, start-up lines included.
	/// </summary>
	void Restart(int level) {
		Application.Quit();
		output.GetStringBuilder().Clear();
		Program.Start(level);
	}

	/// <summary>
	/// Commands used here: "down x y", "move x y", "up", "wait seconds" and "press Object Method".
	/// </summary>
	static void Play(params string[] commands) {
		foreach (string command in commands)
			Program.Run(command);
	}

	/// <summary>
	/// Escaping makes the text literal, so the dots and slashes in ad ids match only themselves.
	/// </summary>
	int Count(string text) {
		return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
	}

	/// <summary>
	/// Looked up by name on each call, so after a scene reload it returns the new GameManager, not
	/// the old one.
	/// </summary>
	static GameManager Game {
		get { return GameObject.Find("GameManager").GetComponent<GameManager>(); }
	}

	static StarTimer Stars {
		get { return GameObject.Find("StarsTimerManager").GetComponent<StarTimer>(); }
	}

	static Line LineOf(int dot1ID, int dot2ID) {
		return Line.FindLine(dot1ID, dot2ID, Game.linesComponents);
	}

	/// <summary>
	/// An empty title means the dot has not been reached; First throws if no dot has that ID.
	/// </summary>
	static string Title(int dotID) {
		return Game.dotsComponents.First(dot => dot.ID == dotID).GetComponentInChildren<TextMesh>().text;
	}

	static DataManager.LevelData LevelData(int levelID) {
		return DataManager.FindWorldDataById(1, DataManager.instance.filterdWorldsData).FindLevelDataById(levelID);
	}

	/// <summary>
	/// A reset level has run one frame: the timer equals one deltaTime, star 3 has drained slightly
	/// below 1 and star 2 is untouched.
	/// </summary>
	static void AssertLevelIsReset() {
		Assert.All(Game.linesComponents, line => Assert.Equal(0, line.currentConnection));
		Assert.All(Game.linesComponents, line => Assert.Equal(new Color(0.5f, 0.5f, 0.5f), line.GetComponent<SpriteRenderer>().color));
		Assert.All(Game.dotsComponents, dot => Assert.Equal("", dot.GetComponentInChildren<TextMesh>().text));
		Assert.Equal(Time.deltaTime, Game.timer.timeInSeconds);
		Assert.True(Stars.shouldStart && Stars.star3.fillAmount > 0.98f && Stars.star2.fillAmount == 1f);
	}

	[Fact]
	public void StartingALevelPutsItsShapeInAndResetsIt() {
		Assert.Equal("Shapes", Game.worldTitle.text);
		Assert.Equal("1", Game.levelNumber.text);
		Assert.Equal("Triangle", Game.shapeParent.GetComponentInChildren<Shape>().gameObject.name);
		Assert.Equal(3, Game.linesComponents.Length);
		AssertLevelIsReset();
	}

	[Fact]
	public void DraggingOverAdjacentDotsCountsAndColoursEachLine() {
		Play("down 0 0", "move 4 0", "move 2 3", "move 3 1");
		Assert.True(LineOf(1, 2).reachedLimit && LineOf(2, 3).reachedLimit && !LineOf(3, 1).reachedLimit);
		Assert.Equal(new Color(1, 0.5f, 0), LineOf(2, 3).GetComponent<SpriteRenderer>().color);
		Assert.Equal(new[] { "1", "2", "3" }, new[] { Title(1), Title(2), Title(3) });
		Assert.Equal(2, Count("sound: connected"));
		Assert.Equal(2, Count("vibrate"));
		Assert.Equal(new Vector3(3, 1, 0), Game.draggingLine.secondPoint);
		Play("up", "wait 2");
		Vector3 gap = Game.draggingLine.secondPoint - new Vector3(2, 3, 0);
		Assert.True(Math.Abs(gap.x) + Math.Abs(gap.y) < 0.01f);
	}

	[Fact]
	public void ANonAdjacentDotOrAFullLineChangesNothing() {
		Restart(2);
		Play("down 0 0", "move 4 3");
		Assert.All(Game.linesComponents, line => Assert.Equal(0, line.currentConnection));
		Assert.Equal("", Title(3));
		Play("move 4 0", "move 0 0", "move 4 0");
		Assert.Equal(2, LineOf(1, 2).currentConnection);
		Assert.Equal(new Color(1, 0, 0), LineOf(1, 2).GetComponent<SpriteRenderer>().color);
		Assert.Equal(new[] { "3", "2" }, new[] { Title(1), Title(2) });
	}

	/// <summary>
	/// Level 3 marks the start dot "S" and leaves the reached dot blank.
	/// </summary>
	[Fact]
	public void AShapeWithoutNumbersShowsS() {
		Restart(3);
		Play("down 0 0", "move 2 3");
		Assert.Equal(1, LineOf(1, 2).currentConnection);
		Assert.Equal(new[] { "S", "" }, new[] { Title(1), Title(2) });
	}

	[Fact]
	public void FinishingALevelGivesStarsUnlocksTheNextAndSaves() {
		Play(winLevel1);
		Assert.Equal(TableLevel.StarsNumber.THREE, LevelData(1).starsNumber);
		Assert.False(LevelData(2).isLocked);
		Assert.True(File.Exists(Path.Combine(dataPath, "worlds.xml")));
		Assert.NotNull(GameObject.Find("BlackArea"));
		Assert.NotNull(GameObject.Find("WinDialog"));
		Assert.Equal(3, Game.winDialog.stars.Count(star => star.activeSelf));
		float time = Game.timer.timeInSeconds, star3 = Stars.star3.fillAmount;
		Play("wait 1", "down 4 0", "move 2 3");
		Assert.Equal(time, Game.timer.timeInSeconds);
		Assert.Equal(star3, Stars.star3.fillAmount);
		Assert.Equal(1, LineOf(2, 3).currentConnection);
	}

	//the level is won on its fourth frame: 0.5 s after the start, plus the wait
	[Fact]
	public void StarsFollowTheTimePeriodsAtOrUnder() {
		foreach (Tuple<string, TableLevel.StarsNumber> run in new[] { Tuple.Create("wait 9.5", TableLevel.StarsNumber.THREE), Tuple.Create("wait 9.625", TableLevel.StarsNumber.TWO), Tuple.Create("wait 19.5", TableLevel.StarsNumber.TWO), Tuple.Create("wait 19.625", TableLevel.StarsNumber.ONE) }) {
			Restart(1);
			Play(run.Item1);
			Play(winLevel1);
			Assert.Equal(run.Item2, LevelData(1).starsNumber);
			Assert.Equal(run.Item2, Game.winDialog.starsNumber);
		}
		// The last run won one star, so the dialog shows one.
		Assert.Equal(1, Game.winDialog.stars.Count(star => star.activeSelf));
	}

	[Fact]
	public void ProgressIsReadBackByANewDataManager() {
		// On fresh data only level 1 is open; after the win, a new DataManager reads level 2 as
		// unlocked and level 3 as still locked.
		Assert.True(LevelData(2).isLocked);
		Play(winLevel1);
		Restart(1);
		Assert.Equal(TableLevel.StarsNumber.THREE, LevelData(1).starsNumber);
		Assert.False(LevelData(2).isLocked);
		Assert.True(LevelData(3).isLocked);
	}

	[Fact]
	public void AnInterstitialShowsOnTheThirdWinOnly() {
		// The output is cleared on each Restart, yet only the third run shows the ad, so the win
		// count outlives Restart.
		for (int win = 1; win <= 3; win++) {
			Restart(1);
			Play(winLevel1);
			Assert.Equal(win == 3 ? 1 : 0, Count("interstitial shown: ca-app-pub-0000000000000000/0000000001"));
		}
	}

	[Fact]
	public void ResetGameClearsTheLevel() {
		Play("down 0 0", "move 4 0", "wait 1", "press GameManager ResetGame");
		AssertLevelIsReset();
	}

	[Fact]
	public void NextLevelStartsTheNextLevelInAReloadedScene() {
		Play(winLevel1);
		Play("press GameManager NextLevel");
		Assert.Equal("2", Game.levelNumber.text);
		Assert.Equal(2, Count("scene loaded: Game"));
		Assert.Single(Object.FindObjectsOfType(typeof(Shape)));
		Assert.Equal(2, LineOf(1, 2).numberOfConnections);
	}

	[Fact]
	public void PreviousLevelStartsTheLevelBeforeWithOnlyItsShape() {
		Restart(2);
		Play("down 0 0", "move 4 0", "press GameManager PreviousLevel");
		Assert.Equal("1", Game.levelNumber.text);
		Assert.Equal("Triangle", ((Shape)Object.FindObjectsOfType(typeof(Shape)).Single()).gameObject.name);
		AssertLevelIsReset();
	}

	/// <summary>
	/// Level 2 is locked and level 1 has none before it, so both presses play the locked sound
	/// without a reload; from level 3 NextLevel leaves for the levels scene.
	/// </summary>
	[Fact]
	public void ALockedLevelAndTheEndsOfTheWorldAreKept() {
		Play("press GameManager NextLevel", "press GameManager PreviousLevel");
		Assert.Equal(2, Count("sound: locked"));
		Assert.Equal("1", Game.levelNumber.text);
		Assert.Equal(1, Count("scene loaded: Game"));
		Restart(3);
		Play("press GameManager NextLevel");
		Assert.Equal(Scenes.levelsScene, Engine.scene);
		Assert.Null(GameObject.Find("GameManager"));
	}

	[Fact]
	public void StarThreeDrainsOverItsPeriodThenStarTwo() {
		Play("wait 5");
		Assert.InRange(Stars.star3.fillAmount, 0.4f, 0.6f);
		Assert.Equal(1f, Stars.star2.fillAmount);
		Play("wait 7");
		Assert.Equal(0f, Stars.star3.fillAmount);
		Assert.InRange(Stars.star2.fillAmount, 0.9f, 0.99f);
		Play("wait 22");
		Assert.Equal(0f, Stars.star2.fillAmount);
		Assert.False(Stars.shouldStart);
	}

	[Fact]
	public void GeneralCanvasIsKeptAndTakesTheNewSceneCamera() {
		Assert.Equal(1, Count("banner shown: ca-app-pub-0000000000000000/0000000000"));
		Restart(2);
		GeneralCanvas canvas = GeneralCanvas.instance;
		Play("press GameManager PreviousLevel", "press GeneralCanvas PlayLazerSound");
		Assert.Same(canvas, GeneralCanvas.instance);
		Assert.Single(Object.FindObjectsOfType(typeof(GeneralCanvas)));
		Assert.Same(Camera.main, canvas.GetComponent<Canvas>().worldCamera);
		Assert.Equal(1, Count("sound: lazer"));
	}

	[Fact]
	public void AdmobLoadsShowsAndRenewsItsAds() {
		WelmeZoAdmob admob = Singleton<WelmeZoAdmob>.instance;
		Assert.True(output.ToString().IndexOf("banner hidden") < output.ToString().IndexOf("banner shown"));
		Assert.True(admob.isInterstitialReady());
		admob.hideBanner();
		admob.showBanner();
		admob.destroyBanner();
		admob.showBanner();
		Assert.Equal(2, Count("banner hidden: "));
		Assert.Equal(2, Count("banner shown: "));
		admob.showInterstitial();
		Assert.Equal(1, Count("interstitial shown: "));
		Assert.Equal(2, Count("cacheInterstitial"));
		Assert.True(admob.isInterstitialReady());
	}

	[Fact]
	public void PrivacyButtonsOpenAndCloseThePanel() {
		Play("press Privacy OnPrivacyPolicyButton");
		Assert.NotNull(GameObject.Find("PrivacyPanel"));
		Play("press Privacy OnPrivacyOkButton");
		Assert.Null(GameObject.Find("PrivacyPanel"));
		Assert.Equal(2, Count("sound: lazer"));
	}
}
