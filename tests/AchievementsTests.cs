/*
 * Runs Achievements as Unity would, calling its private Start by reflection and Update with a set
 * frame time. Each test then checks what reached PlayGamesService and what stayed in PlayerPrefs.
 * xUnit builds a new instance for each test, so each test gets a fresh Achievements, and the
 * constructor clears the static state that all tests share. Tests toggle Online, SignedIn and
 * Delayed between calls to make reports fail or answer late.
 */
using System.Reflection;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Runs Achievements as Unity would, against the stand-ins in stubs/, whose state is reset for each test.
public class AchievementsTests
{
    private readonly Achievements achievements = new Achievements();

    /// <summary>
    /// Runs before each test; with Social.Active null the player stays signed out until a platform
    /// is activated.
    /// </summary>
    public AchievementsTests()
    {
        PlayerPrefs.DeleteAll();
        PlayGamesService.Reset();
        Social.Active = null;
        SceneManager.LoadScene("Menu");
    }

    /// <summary>
    /// GetMethod returns null if Start is renamed or made public, and Invoke then throws
    /// NullReferenceException.
    /// </summary>
    private void Start() =>
        typeof(Achievements).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(achievements, null);

    /// <summary>
    /// Succeeds because Reset leaves Online true; tests that go offline do so after this call.
    /// </summary>
    private static void SignIn()
    {
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(success => Assert.True(success));
    }

    [Fact]
    public void StartSendsStoredProgressAndUnlocksTheSceneWhenSignedIn()
    {
        PlayerPrefs.SetInt("10Points", 3);
        PlayerPrefs.SetInt("ALLLevelsMax", 2);
        SceneManager.LoadScene("Scene45");

        // There is no SignIn here, yet steps land in Steps only after the platform's Authenticate
        // has run while online, so the test expects Start itself to sign in. It also expects Start
        // to send both counts, unlock the scene and keep only its marker key.
        Start();

        Assert.Equal(3, PlayGamesService.Steps["ACHIEVEMENT_ID_10_POINTS"]);
        Assert.Equal(2, PlayGamesService.Steps["ACHIEVEMENT_ID_ALL_LEVELS_MAX"]);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_SCENE45" }, PlayGamesService.Unlocked);
        Assert.Equal(new[] { "Scene45" }, PlayerPrefs.All.Keys);
    }

    [Fact]
    public void UpdateSendsStoredProgressEveryTenSecondsOnceSignedIn()
    {
        // Offline during Start, so no sign-in succeeds there; the player signs in through the
        // Authenticate call below.
        PlayGamesService.Online = false;
        Start();
        PlayGamesService.Online = true;
        PlayerPrefs.SetInt("3Levels", 4);
        Social.localUser.Authenticate(success => { });

        Time.deltaTime = 1f;
        // Ten 1 s frames add up to 10 s and send nothing; the test expects the 4 stored steps only
        // on the eleventh Update, with the key then deleted.
        for (int frame = 0; frame < 10; frame++)
        {
            achievements.Update();
        }
        Assert.Empty(PlayGamesService.Steps);

        achievements.Update();
        Assert.Equal(4, PlayGamesService.Steps["ACHIEVEMENT_ID_3_LEVELS"]);
        Assert.False(PlayerPrefs.HasKey("3Levels"));
    }

    [Fact]
    public void CheckLevelUnlocksTheSceneOnce()
    {
        SignIn();
        SceneManager.LoadScene("Scene90");

        achievements.CheckLevel();
        Assert.Equal(new[] { "ACHIEVEMENT_ID_SCENE90" }, PlayGamesService.Unlocked);
        Assert.True(PlayerPrefs.HasKey("Scene90"));

        // Once Unlocked is cleared, a second report would show up again, so the empty set shows
        // that the Scene90 marker blocks it.
        PlayGamesService.Unlocked.Clear();
        achievements.CheckLevel();
        Assert.Empty(PlayGamesService.Unlocked);
    }

    [Fact]
    public void AddProgressSendsEachCountInOneIncrementAndKeepsItOnFailure()
    {
        SignIn();
        PlayerPrefs.SetInt("100Points", 5);
        PlayerPrefs.SetInt("50Levels", 2);
        PlayGamesService.Online = false;

        // Offline, the report fails and the stored 5 stays; once online again, each count goes out
        // whole (5 and 2) and its key is deleted.
        achievements.AddProgress();
        Assert.Empty(PlayGamesService.Steps);
        Assert.Equal(5, PlayerPrefs.GetInt("100Points"));

        PlayGamesService.Online = true;
        achievements.AddProgress();
        Assert.Equal(5, PlayGamesService.Steps["ACHIEVEMENT_ID_100_POINTS"]);
        Assert.Equal(2, PlayGamesService.Steps["ACHIEVEMENT_ID_50_LEVELS"]);
        Assert.Empty(PlayerPrefs.All);

        // A step stored while a flush of its count is still pending stays for the next pass.
        PlayerPrefs.SetInt("10Points", 3);
        // The increment's answer is queued. While it waits, AddPoint stores 1, and the late
        // success must leave that 1 stored rather than delete the key.
        PlayGamesService.Delayed = true;
        achievements.AddProgress();
        PlayGamesService.Delayed = false;
        PlayGamesService.Online = false;
        achievements.AddPoint(1);
        PlayGamesService.AnswerPending();
        Assert.Equal(3, PlayGamesService.Steps["ACHIEVEMENT_ID_10_POINTS"]);
        Assert.Equal(1, PlayerPrefs.GetInt("10Points"));
    }

    [Theory]
    [InlineData("ACHIEVEMENT_ID_FIRST_POINT", "FirstPoint",
        new[] { "ACHIEVEMENT_ID_10_POINTS", "ACHIEVEMENT_ID_100_POINTS", "ACHIEVEMENT_ID_1000_POINTS", "ACHIEVEMENT_ID_2500_POINTS" },
        new[] { "10Points", "100Points", "1000Points", "2500Points" })]
    [InlineData("ACHIEVEMENT_ID_FIRST_LEVEL", "FirstLevel",
        new[] { "ACHIEVEMENT_ID_3_LEVELS", "ACHIEVEMENT_ID_10_LEVELS", "ACHIEVEMENT_ID_25_LEVELS", "ACHIEVEMENT_ID_50_LEVELS", "ACHIEVEMENT_ID_75_LEVELS", "ACHIEVEMENT_ID_100_LEVELS", "ACHIEVEMENT_ID_ALL_LEVELS" },
        new[] { "3Levels", "10Levels", "25Levels", "50Levels", "75Levels", "100Levels", "ALLLevels" })]
    [InlineData("ACHIEVEMENT_ID_FIRST_LEVEL_MAX", "FirstLevelMax",
        new[] { "ACHIEVEMENT_ID_3_LEVELS_MAX", "ACHIEVEMENT_ID_10_LEVELS_MAX", "ACHIEVEMENT_ID_25_LEVELS_MAX", "ACHIEVEMENT_ID_50_LEVELS_MAX", "ACHIEVEMENT_ID_75_LEVELS_MAX", "ACHIEVEMENT_ID_100_LEVELS_MAX", "ACHIEVEMENT_ID_ALL_LEVELS_MAX" },
        new[] { "3LevelsMax", "10LevelsMax", "25LevelsMax", "50LevelsMax", "75LevelsMax", "100LevelsMax", "ALLLevelsMax" })]
    public void AddPointLevelAndLevelMaxUnlockFirstStepEachCountAndStoreWhatCannotBeSent(string firstId, string firstKey, string[] ids, string[] keys)
    {
        // The first marker key names the job: AddPoint, AddLevel or AddLevelMax.
        Action<int> add = firstKey switch { "FirstPoint" => achievements.AddPoint, "FirstLevel" => achievements.AddLevel, _ => achievements.AddLevelMax };
        // GetInt and GetValueOrDefault give 0 for absent keys and ids; Each uses keys.Length for
        // both, which each row allows, with as many ids as keys (4, 7, 7).
        int[] Stored() => keys.Select(PlayerPrefs.GetInt).ToArray();
        int[] Sent() => ids.Select(id => PlayGamesService.Steps.GetValueOrDefault(id)).ToArray();
        int[] Each(int value) => Enumerable.Repeat(value, keys.Length).ToArray();

        SignIn();
        // Signed in, one call unlocks the first achievement, sends 1 to each count id and stores
        // only the first marker key.
        add(1);
        Assert.Equal(new[] { firstId }, PlayGamesService.Unlocked);
        Assert.Equal(Each(1), Sent());
        Assert.Equal(new[] { firstKey }, PlayerPrefs.All.Keys);

        PlayGamesService.Online = false;
        add(1);
        Assert.Equal(Each(1), Stored());

        PlayGamesService.Online = true;
        // Online but signed out is still unreachable: the stored counts rise to 2 and the sent
        // counts stay at 1.
        PlayGamesService.SignedIn = false;
        add(1);
        Assert.Equal(Each(2), Stored());
        Assert.Equal(Each(1), Sent());
    }

    [Fact]
    public void FailFirtstLevelUnlocksOnlyInSceneOne()
    {
        SignIn();
        SceneManager.LoadScene("Scene2");
        achievements.FailFirtstLevel();
        Assert.Empty(PlayGamesService.Unlocked);

        SceneManager.LoadScene("Scene1");
        achievements.FailFirtstLevel();
        Assert.Equal(new[] { "ACHIEVEMENT_ID_FIRST_LEVEL_FAIL" }, PlayGamesService.Unlocked);
        Assert.True(PlayerPrefs.HasKey("FirstLevelFail"));
    }

    [Fact]
    public void RejectedUnlockWritesNoMarkerAndIsTriedAgain()
    {
        SignIn();
        SceneManager.LoadScene("Secret");
        // The test expects the id ACHIEVEMENT_ID_SECRET from this scene name. Offline, the unlock
        // fails and no marker is written, so the next CheckLevel tries again and succeeds.
        PlayGamesService.Online = false;
        achievements.CheckLevel();
        Assert.Empty(PlayerPrefs.All);

        PlayGamesService.Online = true;
        achievements.CheckLevel();
        Assert.Equal(new[] { "ACHIEVEMENT_ID_SECRET" }, PlayGamesService.Unlocked);
        Assert.True(PlayerPrefs.HasKey("Secret"));
    }
}
