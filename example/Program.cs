// Plays Unity's part for Achievements: reads one host event a line from standard input.
using System.Globalization;
using System.Reflection;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;

// Drives one Achievements object from standard input, one command per line, until input ends. The
// first word picks an action. The object and the static service, prefs and scene state last across
// lines, so each command sees what earlier ones did. Start runs only at the first wait, ahead of
// its frames, so commands given before that reach Achievements unstarted.
var achievements = new Achievements();
bool started = false;
string line;
while ((line = Console.ReadLine()) != null)
{
    // At most two parts, both trimmed: "scene My Level" gives ["scene", "My Level"], and a blank
    // line gives none, which falls to the default case as an unknown command.
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    switch (words.Length == 0 ? "" : words[0])
    {
        case "online":
        case "offline":
            PlayGamesService.Online = words[0] == "online";
            break;
        case "signin":
            // With no platform active, Social.localUser is the signed-out user and this prints
            // sign-in failed, as it does while offline.
            Social.localUser.Authenticate(success => Console.WriteLine(success ? "signed in" : "sign-in failed"));
            break;
        case "scene" when words.Length == 2:
            SceneManager.LoadScene(words[1]);
            break;
        // Invariant culture, so "2.5" parses the same on any locale; a missing or unparsable
        // number falls through to the default case.
        case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            if (!started)
            {
                // Unity calls Start once, by its name, before the first frame.
                typeof(Achievements).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(achievements, null);
                started = true;
            }
            Time.deltaTime = 0.1f;
            // Fixed 0.1 s frames: "wait 2" runs 20 Update calls, while "wait 0.04" and any
            // negative time run none.
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int frame = 0; frame < frames; frame++)
            {
                achievements.Update();
            }
            break;
        case "point":
            achievements.AddPoint(1);
            break;
        case "level":
            achievements.AddLevel(1);
            break;
        case "levelmax":
            achievements.AddLevelMax(1);
            break;
        case "fail":
            achievements.FailFirtstLevel();
            break;
        case "prefs":
            foreach (var pref in PlayerPrefs.All)
            {
                Console.WriteLine($"{pref.Key}={pref.Value}");
            }
            break;
        case "server":
            foreach (string id in PlayGamesService.Unlocked)
            {
                Console.WriteLine($"{id} unlocked");
            }
            foreach (var steps in PlayGamesService.Steps)
            {
                Console.WriteLine($"{steps.Key} {steps.Value}");
            }
            break;
        default:
            Console.WriteLine($"not known: {line}");
            break;
    }
}
