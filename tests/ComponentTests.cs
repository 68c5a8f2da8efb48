/*
 * Drives the game through GameSession.Play, which takes commands joined by newlines ("add", "set",
 * "wait", "press", "stick", "tilt", "show") and returns the printed output that each test then
 * searches for expected lines. The GoSheets tests work differently: they reset the engine, write a
 * sheet to a temp file, call GetCell directly and advance the engine themselves so the callbacks
 * can fire. The GameManager test runs an empty session first and then calls the level methods on
 * GameManager.instance from C#.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 18-20, 22 and 23: the other components, attached from the start (GoSheets and GameManager's
// calls from C#).
public class ComponentTests
{
	/// <summary>
	/// Controls, a constant holding several lines, can be passed as one argument because its lines
	/// simply become part of the joined script.
	/// </summary>
	static string Play(params string[] commands)
	{
		return GameSession.Play(string.Join("\n", commands));
	}

	[Fact]
	public void Job18_UIViewportFitsItsCameraBetweenTheCornersEveryFrame()
	{
		// The expected rects match the corners' spans as shares of the camera's view (19.25 wide,
		// 11.55 high), measured from its left and bottom edges. For the first check, x is
		// (−3+9.62)/19.25 ≈ 0.34, y is (−2+5.77)/11.55 ≈ 0.33, the width is 6/19.25 ≈ 0.31 and the
		// height is 4/11.55 ≈ 0.35.
		string o = Play("add TopLeft BoxCollider2D", "add BottomRight BoxCollider2D", "set TopLeft Transform position -3,2,0",
			"set BottomRight Transform position 3,-2,0", "add Viewport UIViewport", "set Viewport UIViewport topLeft TopLeft",
			"set Viewport UIViewport bottomRight BottomRight", "set Viewport UIViewport fullSize 10", "wait 0.1", "show Viewport",
			"set BottomRight Transform position 6,-4,0", "wait 0.1", "show Viewport");
		// The main camera (perspective, 60 degrees, 10 units away, 800x480) sees x -9.62..9.62, y -5.77..5.77.
		Assert.Contains("camera: rect 0.34,0.33,0.31,0.35 size 3.46", o);
		// After BottomRight moves to 6,−4, y becomes (−4+5.77)/11.55 ≈ 0.15, the width 9/19.25 ≈
		// 0.47 and the height 6/11.55 ≈ 0.52. Both sizes equal fullSize 10 times the height share:
		// 3.46, then 5.2.
		Assert.Contains("camera: rect 0.34,0.15,0.47,0.52 size 5.2", o);
	}

	// A sheet in a temp file, read through GoSheets.GetCell; returns the cells delivered.
	static List<string> Cells(GoSheets sheets, string url, params (int column, int row)[] cells)
	{
		var got = new List<string>();
		foreach (var (column, row) in cells)
		{
			sheets.GetCell(url, column, row, (u, c, r, v) => got.Add(c + "," + r + "=" + v));
			// The engine runs for 0.05 s after each request, before the next one is made, so the
			// read can complete and call back. Each delivered cell is stored as
			// "column,row=value".
			Engine.Run(0.05f);
		}
		return got;
	}

	/// <summary>
	/// The engine is reset before the Sheets object is made. The plain temp-file path is returned
	/// and later passed to GetCell as the url.
	/// </summary>
	static (GoSheets, string) Sheet(string text)
	{
		Engine.Reset();
		string file = Path.GetTempFileName();
		File.WriteAllText(file, text);
		return (new GameObject("Sheets").AddComponent<GoSheets>(), file);
	}

	[Fact]
	public void Job19_GoSheetsReadsACellOfATabSeparatedSheet()
	{
		var (sheets, file) = Sheet("Name\tScore\tLevel\nAna\t120\t3\n");
		// Columns come first and both indices start at 1: (2,2) is row 2, column 2, giving 120,
		// and (3,1) is the header Level.
		Assert.Equal(new[] { "2,2=120", "1,2=Ana", "3,1=Level" }, Cells(sheets, file, (2, 2), (1, 2), (3, 1)));
	}

	[Fact]
	public void GoSheetsReadsOneCharacterAndEmptyCells()
	{
		var (sheets, file) = Sheet("B\t9\t\nx\t\t7\n");
		// In "B\t9\t", the trailing tab yields an empty third cell. In "x\t\t7", the two adjacent
		// tabs leave column 2 empty.
		Assert.Equal(new[] { "1,1=B", "2,1=9", "3,1=", "2,2=", "3,2=7" }, Cells(sheets, file, (1, 1), (2, 1), (3, 1), (2, 2), (3, 2)));
	}

	[Fact]
	public void GoSheetsKeepsTheSheetUntilTheUrlChangesOrTheCacheIsCleared()
	{
		var (sheets, file) = Sheet("old\n");
		// This first read only loads "old"; its result is not part of the expected list.
		Cells(sheets, file, (1, 1));
		File.WriteAllText(file, "new\n");
		string url = new Uri(file).AbsoluteUri;
		// The path is the same one as before, so the sheet already held is used: this read still
		// gives "old", not the rewritten "new".
		var got = Cells(sheets, file, (1, 1));
		sheets.ClearCache();
		got.AddRange(Cells(sheets, file, (1, 1)));
		got.AddRange(Cells(sheets, url, (1, 1)));
		File.WriteAllText(file, "newer\n");
		got.AddRange(Cells(sheets, file, (1, 1)));
		Assert.Equal(new[] { "1,1=old", "1,1=new", "1,1=new", "1,1=newer" }, got);
	}

	[Fact]
	public void Job20_ReporterGUIDrawsTheLog()
	{
		string o = Play("wait 3.5", "press ButtonLevels", "wait 1", "add Log Reporter", "add Log ReporterGUI", "press W1Lvl2", "wait 0.1", "show");
		Assert.Contains("gui W: 0, L: 2 IS BLOCKED.", o);
	}

	/// <summary>
	/// Shared set-up for the SelectInput tests: two control groups, each a BoxCollider2D object,
	/// and five Joystick objects, all wired by name into one SelectInput on Input.
	/// </summary>
	const string Controls = "add AcelControls BoxCollider2D\nadd AcelButton Joystick\nadd BrakeButton Joystick\n"
		+ "add WheelControls BoxCollider2D\nadd Wheel Joystick\nadd AcelButton1 Joystick\nadd BrakeButton1 Joystick\nadd Input SelectInput\n"
		+ "set Input SelectInput Acel_Object AcelControls\nset Input SelectInput AcelButton AcelButton\nset Input SelectInput BrakeButton BrakeButton\n"
		+ "set Input SelectInput Joystick_Object WheelControls\nset Input SelectInput WheelJoystick Wheel\n"
		+ "set Input SelectInput AcelButton1 AcelButton1\nset Input SelectInput BrakeButton1 BrakeButton1";

	[Fact]
	public void Job22_SelectInputShowsTheChosenJoysticksAndReadsThem()
	{
		string o = Play(Controls, "set Input SelectInput UserInput Joystick", "wait 0.1", "show AcelControls", "show WheelControls",
			"stick 1 0", "set BrakeButton1 Joystick position 0,0", "wait 0.1", "show Input");
		// With UserInput set to Joystick, the wheel group is active and the accelerator group is
		// not.
		Assert.Contains("AcelControls at 0,0,0 turn 0,0,0 inactive", o);
		Assert.Contains("WheelControls at 0,0,0 turn 0,0,0 active", o);
		Assert.Contains("input: Joystick horizontal 0.5 vertical 1 brake 0", o);
	}

	[Fact]
	public void SelectInputDropsTiltInsideTheDeadZone()
	{
		string o = Play(Controls, "set Input SelectInput UserInput Acelerometer", "tilt 2 0 0", "wait 0.1", "show Input",
			"tilt 0.004 0 0", "set BrakeButton Joystick position 0,-1", "wait 0.1", "show Input");
		// A tilt of 2 reads as horizontal 0.4. The later tilt of 0.004 falls inside the dead zone
		// and reads as 0, while BrakeButton moved to 0,−1 gives brake 1.
		Assert.Contains("input: Acelerometer horizontal 0.4 vertical 0 brake 0", o);
		Assert.Contains("input: Acelerometer horizontal 0 vertical 0 brake 1", o);
	}

	[Fact]
	public void RotateTurnsAHundredDegreesASecondAroundY()
	{
		Assert.Contains("Wheel at 0,0,0 turn 0,100,0", Play("add Wheel Rotate", "wait 1", "show Wheel"));
	}

	[Fact]
	public void RotateLoadingTurnsAroundZByItsSpeed()
	{
		string o = Play("add Loading RotateLoading", "set Loading RotateLoading speed -0.5", "wait 1", "show Loading");
		Assert.Contains("Loading at 0,0,0 turn 0,0,110", o);
	}

	[Fact]
	public void ShowColliderHidesTheSpriteAndKeepsTheCollider()
	{
		string o = Play("add Hidden SpriteRenderer", "add Hidden BoxCollider2D", "add Hidden ShowCollider", "wait 0.1", "show Hidden");
		// Carriage returns are stripped so the expected "\n" sequence also matches Windows line
		// endings.
		Assert.Contains("SpriteRenderer (disabled)\n  BoxCollider2D\n", o.Replace("\r", ""));
	}

	[Fact]
	public void NGUISpriteAnimationShowsTheSecondSpriteForHalfItsPeriod()
	{
		string o = Play("add Blink UISprite", "set Blink UISprite spriteName arrow", "add Blink NGUISpriteAnimation",
			"set Blink NGUISpriteAnimation sprite1 arrow_lit", "set Blink NGUISpriteAnimation speed 1",
			"wait 0.9", "show Blink", "wait 0.5", "show Blink", "wait 0.5", "show Blink", "wait 0.5", "show Blink");
		// Shows are taken at 0.9, 1.4, 1.9 and 2.4 s, half a second apart. Only the output lines
		// starting with "  sprite: " are compared, with that ten-character prefix cut off.
		Assert.Equal(new[] { "arrow", "arrow_lit", "arrow", "arrow_lit" },
			Array.FindAll(o.Replace("\r", "").Split('\n'), l => l.StartsWith("  sprite: ")).Select(l => l.Substring(10)));
	}

	[Fact]
	public void DontdestroyKeepsItsObjectAcrossLoads()
	{
		string o = Play("add Keep dontdestroy", "add Lost BoxCollider2D", "wait 3.5", "show Keep", "show Lost");
		// Lost has no dontdestroy, so after the wait its show reports "error: no Lost", while Keep
		// is still listed.
		Assert.Contains("Keep at 0,0,0 turn 0,0,0 active", o);
		Assert.Contains("error: no Lost", o);
	}

	[Fact]
	public void PlayTestButtonLoadsTheMainMenuOnRelease()
	{
		Assert.Contains("scene 2", Play("add TestPlay PlayTestButton", "press TestPlay", "wait 0.1", "show"));
	}

	[Fact]
	public void BackButtonLoadsItsSceneOrQuitsOnRelease()
	{
		string o = Play("wait 3.5", "add Back BackButton", "set Back BackButton sceneToGo Settings", "press Back", "wait 0.1", "show",
			"add Quit BackButton", "set Quit BackButton sceneToGo Quit", "press Quit");
		Assert.Contains("scene 4", o);
		// QuitRequested is read from the engine's static state after Play returns, so it reflects
		// the Quit press made in this session.
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void GameManagerNextSceneStopsAtTheLastUnlockedLevelAndRollsOverWorlds()
	{
		// An empty script still runs a session; GameManager.instance is then read and driven
		// directly.
		Play();
		GameManager gm = GameManager.instance;
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(1);
		gm.levelUnlocked = 2;
		Assert.Equal(6, gm.GetNextScene());
		// The second call returns the main menu: the selection does not go past level 2, the last
		// unlocked one.
		Assert.Equal((int)GameManager.Scenes.MainMenu, gm.GetNextScene());
		// An older world's levels are all open, whatever the newest world's level counter says.
		gm.worldUnlocked = 2;
		gm.levelUnlocked = 1;
		gm.SetSelectedWorld(0);
		gm.SetSelectedLevel(4);
		// From level 4 of world 0, the next scene is 9 and the selected world moves on to 1,
		// rolling over into the next world.
		Assert.Equal(9, gm.GetNextScene());
		Assert.Equal(1, gm.GetSelectedWorld());
	}
}
