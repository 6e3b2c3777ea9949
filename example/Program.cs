// Plays the engine's part: registers the scenes, loads the first, then reads frames from standard
// input: a key name (as KeyCode spells it) pressed for one frame, a key name and a count held for
// that many frames, or a bare count of idle frames. At the end of input the game quits.
using System;
using UnityEngine;

PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
Scenes.Register();
Engine.loaded = name => Console.WriteLine("== scene " + name);
Engine.LoadLevel(0);
Engine.Step();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) continue;
	if (int.TryParse(words[0], out int idle))
	{
		for (int i = 0; i < idle; i++) Engine.Step();
		continue;
	}
	KeyCode key = Enum.Parse<KeyCode>(words[0], true);
	int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
	Engine.Press(key);
	for (int i = 0; i < frames; i++) Engine.Step();
	Engine.Release(key);
}
Engine.Broadcast("OnApplicationQuit");
