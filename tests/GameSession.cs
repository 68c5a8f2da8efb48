using System.IO;

// Plays typed commands through the start, from the preload scene, on a fresh saved game.
public static class GameSession
{
	public static string Play(string commands, bool freshSave = true)
	{
		var prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId + ".prefs");
		if (freshSave) File.Delete(prefs);
		UnityEngine.PlayerPrefs.FilePath = prefs;
		var output = new StringWriter();
		GameConsole.Run(new StringReader(commands), output);
		return output.ToString();
	}
}
