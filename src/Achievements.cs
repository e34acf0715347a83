/*
 * Reports Google Play Games achievements and keeps in PlayerPrefs any increments it could not
 * send, so they can be sent later. Start activates the platform and requests sign-in. Update then
 * runs a ten-second timer that, while the local user is authenticated, calls CheckLevel for
 * one-off scene unlocks and AddProgress to send stored increments. AddPoint, AddLevel and
 * AddLevelMax, called from elsewhere, step their incremental achievements by one, or add one to a
 * per-achievement PlayerPrefs counter when the user is signed out or a report fails. PlayerPrefs
 * is the only shared state: a flag key's presence marks an unlock as done, and counter keys hold
 * steps still owed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using UnityEngine.SceneManagement;
using GooglePlayGames.BasicApi;

/// <summary>
/// Holds no state besides the two timer fields; everything persistent lives in PlayerPrefs, so
/// every instance and every scene load reads the same flags and pending counts. Update only runs
/// while this component is enabled on an active object.
/// </summary>
public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Seconds left until the next report pass in Update; starting at 10 means the first timed pass
    /// comes about ten seconds after the component starts updating.
    /// </summary>
    private float time = 10f;
    /// <summary>
    /// Value the countdown is reset to after each pass, giving one pass roughly every ten seconds
    /// whether or not the user was authenticated.
    /// </summary>
    private float timeStore = 10f;


    // Start is called before the first frame update
    void Start()
    {
        // Activation comes before the Social calls below so that Social routes them to the Play
        // Games implementation; the increment calls also use PlayGamesPlatform.Instance directly.
        PlayGamesPlatform.Activate();
        // The sign-in result is ignored here; whether anything is sent depends only on
        // Social.localUser.authenticated at the moment of each later check.
        Social.localUser.Authenticate(success =>
        {
        });

        // Runs one report pass at once if the user is already signed in at this point; otherwise
        // nothing is sent until a timer pass in Update finds the user authenticated.
        if (Social.localUser.authenticated)
        {
            CheckLevel();
            AddProgress();
        }
    }

    /// <summary>
    /// Drives the retry loop: each time the countdown reaches zero it runs CheckLevel and then
    /// AddProgress if the user is signed in, so scene unlocks and stored increments are retried for
    /// as long as the component runs.
    /// </summary>
    public void Update()
    {
        // Uses <= because time falls by a frame's length each step and rarely lands exactly on
        // zero; with 0.016 s frames it goes from 0.008 to -0.008 without firing, and the pass runs
        // on the next frame.
        if (time <= 0)
        {
            if (Social.localUser.authenticated)
            {
                CheckLevel();
                AddProgress();
            }
            // The reset also happens when the user is not authenticated, so a signed-out period
            // only skips that pass and the timer keeps cycling.
            time = timeStore;
        }
        // Subtracting after the check means that on a pass frame the new countdown already starts
        // below the reset value, for example 10 - 0.016 = 9.984 with 0.016 s frames.
        time -= Time.deltaTime;
    }

    /* -------------------- Achievements Level Passed -------------------- */
    public void CheckLevel()
    {
        // Unlocks the one-off achievements tied to reaching a named scene. For each of three scene
        // names, it reports full progress only if the active scene has that name and that name's
        // flag key is not yet stored. The flag is written only in the success callback, so each
        // call made in that scene repeats the report until one succeeds.
        if (Social.localUser.authenticated)
        {
            if (!PlayerPrefs.HasKey("Scene45"))
            {
                if (SceneManager.GetActiveScene().name == "Scene45")
                {
                    // 100.0 is full progress, which unlocks a standard achievement; the callback
                    // runs later, once the service answers.
                    Social.ReportProgress("ACHIEVEMENT_ID_SCENE45", 100.0, (bool success) =>
                    {
                        if (success)
                        {
                            // The stored value is never read; HasKey alone is the test, so 0
                            // serves as a marker as well as any other value.
                            PlayerPrefs.SetInt("Scene45", 0);
                        }
                    });
                }
            }

            // Same check-and-flag pattern as above, for the second scene name.
            if (!PlayerPrefs.HasKey("Scene90"))
            {
                if (SceneManager.GetActiveScene().name == "Scene90")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_SCENE90", 100.0, (bool success) =>
                    {
                        if (success)
                        {
                            PlayerPrefs.SetInt("Scene90", 0);
                        }
                    });
                }
            }

            // Same pattern again; in all three blocks the flag key has the same text as the scene
            // name it guards.
            if (!PlayerPrefs.HasKey("Secret"))
            {
                if (SceneManager.GetActiveScene().name == "Secret")
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_SECRET", 100.0, (bool success) =>
                    {
                        if (success)
                        {
                            PlayerPrefs.SetInt("Secret", 0);
                        }
                    });
                }
            }
        }
    }

    /* -------------------- Achievements Extra Points -------------------- */
    public void AddProgress()
    {
        // Drains the pending counters that AddPoint, AddLevel and AddLevelMax leave in
        // PlayerPrefs, making one IncrementAchievement call for each key present. It does not
        // check sign-in itself: in this class it is called only from Start and Update, after an
        // authenticated check, and a new caller should do the same. Within this class these keys
        // are only ever written with values of 1 or more, so each call sends a positive step
        // count.
        if (PlayerPrefs.HasKey("10Points"))
        {
            // The stored value is the number of increments still owed, so it is sent in one call.
            // On success, only the count sent is taken off, and the key is deleted once nothing is
            // left: steps stored while the report was pending stay. A failed report keeps the
            // whole count for the next ten-second pass.
            int sent = PlayerPrefs.GetInt("10Points");
            // Each block declares its own sent, so each callback keeps the count read for its own
            // key and is not affected by the other blocks.
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_POINTS", sent, (bool success) =>
            {
                if (success)
                {
                    // Worked case: 3 is sent and the key still holds 3 on success, so 3 > 3 is
                    // false and the key is deleted; if a failed single increment had raised it to
                    // 5 in the meantime, it becomes 5 - 3 = 2 instead.
                    if (PlayerPrefs.GetInt("10Points") > sent)
                    {
                        PlayerPrefs.SetInt("10Points", PlayerPrefs.GetInt("10Points") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("10Points");
                    }
                }
            });
        }
        // The remaining point blocks repeat the 10Points pattern with their own key and
        // achievement ID; a key and its ID must change together, because that key's count is sent
        // to that ID.
        if (PlayerPrefs.HasKey("100Points"))
        {
            int sent = PlayerPrefs.GetInt("100Points");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_POINTS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("100Points") > sent)
                    {
                        PlayerPrefs.SetInt("100Points", PlayerPrefs.GetInt("100Points") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("100Points");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("1000Points"))
        {
            int sent = PlayerPrefs.GetInt("1000Points");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_1000_POINTS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("1000Points") > sent)
                    {
                        PlayerPrefs.SetInt("1000Points", PlayerPrefs.GetInt("1000Points") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("1000Points");
                    }
                }
            });
        }
        // Last of the point counters; these four keys are the same four that AddPoint writes.
        if (PlayerPrefs.HasKey("2500Points"))
        {
            int sent = PlayerPrefs.GetInt("2500Points");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_2500_POINTS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("2500Points") > sent)
                    {
                        PlayerPrefs.SetInt("2500Points", PlayerPrefs.GetInt("2500Points") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("2500Points");
                    }
                }
            });
        }


        /* -------------------- Achievements Level Complete -------------------- */
        if (PlayerPrefs.HasKey("3Levels"))
        {
            // Counters for the level achievements, written by AddLevel; the drain arithmetic is
            // the same as for points, so a change to one block's logic has to be repeated in every
            // block.
            int sent = PlayerPrefs.GetInt("3Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_3_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("3Levels") > sent)
                    {
                        PlayerPrefs.SetInt("3Levels", PlayerPrefs.GetInt("3Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("3Levels");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("10Levels"))
        {
            int sent = PlayerPrefs.GetInt("10Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("10Levels") > sent)
                    {
                        PlayerPrefs.SetInt("10Levels", PlayerPrefs.GetInt("10Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("10Levels");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("25Levels"))
        {
            int sent = PlayerPrefs.GetInt("25Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_25_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("25Levels") > sent)
                    {
                        PlayerPrefs.SetInt("25Levels", PlayerPrefs.GetInt("25Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("25Levels");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("50Levels"))
        {
            int sent = PlayerPrefs.GetInt("50Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_50_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("50Levels") > sent)
                    {
                        PlayerPrefs.SetInt("50Levels", PlayerPrefs.GetInt("50Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("50Levels");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("75Levels"))
        {
            int sent = PlayerPrefs.GetInt("75Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_75_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("75Levels") > sent)
                    {
                        PlayerPrefs.SetInt("75Levels", PlayerPrefs.GetInt("75Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("75Levels");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("100Levels"))
        {
            int sent = PlayerPrefs.GetInt("100Levels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("100Levels") > sent)
                    {
                        PlayerPrefs.SetInt("100Levels", PlayerPrefs.GetInt("100Levels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("100Levels");
                    }
                }
            });
        }
        // The all-levels counter gets one step per AddLevel call, like the numbered counters;
        // nothing in this class knows how many levels exist.
        if (PlayerPrefs.HasKey("ALLLevels"))
        {
            int sent = PlayerPrefs.GetInt("ALLLevels");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ALL_LEVELS", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("ALLLevels") > sent)
                    {
                        PlayerPrefs.SetInt("ALLLevels", PlayerPrefs.GetInt("ALLLevels") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("ALLLevels");
                    }
                }
            });
        }

        /* -------------------- Achievements Level Complete Max -------------------- */

        if (PlayerPrefs.HasKey("3LevelsMax"))
        {
            // Counters written by AddLevelMax; the Max suffix on both key and ID keeps them apart
            // from the plain level counters.
            int sent = PlayerPrefs.GetInt("3LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_3_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("3LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("3LevelsMax", PlayerPrefs.GetInt("3LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("3LevelsMax");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("10LevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("10LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("10LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("10LevelsMax", PlayerPrefs.GetInt("10LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("10LevelsMax");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("25LevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("25LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_25_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("25LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("25LevelsMax", PlayerPrefs.GetInt("25LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("25LevelsMax");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("50LevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("50LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_50_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("50LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("50LevelsMax", PlayerPrefs.GetInt("50LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("50LevelsMax");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("75LevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("75LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_75_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("75LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("75LevelsMax", PlayerPrefs.GetInt("75LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("75LevelsMax");
                    }
                }
            });
        }
        if (PlayerPrefs.HasKey("100LevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("100LevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("100LevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("100LevelsMax", PlayerPrefs.GetInt("100LevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("100LevelsMax");
                    }
                }
            });
        }
        // Last counter drained; the order of the blocks has no effect, because each key is read,
        // sent and settled on its own.
        if (PlayerPrefs.HasKey("ALLLevelsMax"))
        {
            int sent = PlayerPrefs.GetInt("ALLLevelsMax");
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ALL_LEVELS_MAX", sent, (bool success) =>
            {
                if (success)
                {
                    if (PlayerPrefs.GetInt("ALLLevelsMax") > sent)
                    {
                        PlayerPrefs.SetInt("ALLLevelsMax", PlayerPrefs.GetInt("ALLLevelsMax") - sent);
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("ALLLevelsMax");
                    }
                }
            });
        }
    }

    /* -------------------- Achievements Point Collected -------------------- */
    public void AddPoint(int amount)
    {
        // Records one collected point against the first-point unlock and the four incremental
        // point achievements. When signed in, it sends each step at once and adds one to that
        // achievement's PlayerPrefs counter only if the report fails. When signed out, it adds one
        // to all four counters directly. Either way, stored counts wait for the next authenticated
        // AddProgress pass.
        if (Social.localUser.authenticated)
        {
            // The first-point unlock is tried only while signed in; a signed-out call leaves no
            // record of it, so it is first attempted on a later call made while authenticated.
            if (!PlayerPrefs.HasKey("FirstPoint"))
            {
                Social.ReportProgress("ACHIEVEMENT_ID_FIRST_POINT", 100.0, (bool success) =>
                {
                    if (success)
                    {
                        PlayerPrefs.SetInt("FirstPoint", 0);
                    }
                });
            }

            // Each increment is sent on its own, so one can fail while others succeed, and only
            // the failed ones are stored for retry; four failures in one call add 1 to each of the
            // four keys.
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_POINTS", 1, (bool success) =>
            {
                if (!success)
                {
                    // A missing key means nothing is owed, because AddProgress deletes a key once
                    // its count has been sent, so the count starts again at 1.
                    if (PlayerPrefs.HasKey("10Points"))
                    {
                        PlayerPrefs.SetInt("10Points", PlayerPrefs.GetInt("10Points") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("10Points", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_POINTS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("100Points"))
                    {
                        PlayerPrefs.SetInt("100Points", PlayerPrefs.GetInt("100Points") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("100Points", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_1000_POINTS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("1000Points"))
                    {
                        PlayerPrefs.SetInt("1000Points", PlayerPrefs.GetInt("1000Points") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("1000Points", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_2500_POINTS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("2500Points"))
                    {
                        PlayerPrefs.SetInt("2500Points", PlayerPrefs.GetInt("2500Points") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("2500Points", 1);
                    }
                }
            });
        }
        else
        {
            //If not authenticated, we save the score in the player prefs

            if (PlayerPrefs.HasKey("10Points"))
            {
                // With no signed-in user nothing is sent at all; three points collected while
                // signed out leave 3 in each of the four keys, and the next authenticated
                // AddProgress pass sends 3 to each achievement in a single call.
                PlayerPrefs.SetInt("10Points", PlayerPrefs.GetInt("10Points") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("10Points", 1);
            }

            if (PlayerPrefs.HasKey("100Points"))
            {
                PlayerPrefs.SetInt("100Points", PlayerPrefs.GetInt("100Points") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("100Points", 1);
            }

            if (PlayerPrefs.HasKey("1000Points"))
            {
                PlayerPrefs.SetInt("1000Points", PlayerPrefs.GetInt("1000Points") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("1000Points", 1);
            }

            if (PlayerPrefs.HasKey("2500Points"))
            {
                PlayerPrefs.SetInt("2500Points", PlayerPrefs.GetInt("2500Points") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("2500Points", 1);
            }
        }
    }

    /* -------------------- Achievements Level Complete -------------------- */
    public void AddLevel(int amount)
    {
        // Follows the same flow as AddPoint for a finished level: a first-level unlock while
        // signed in, then one step for each of the seven level achievements. Failed or signed-out
        // steps go to the matching PlayerPrefs counters, which AddProgress sends later.
        if (Social.localUser.authenticated)
        {
            // Guarded by its own flag key, so after one successful report this unlock is not sent
            // again from here.
            if (!PlayerPrefs.HasKey("FirstLevel"))
            {
                Social.ReportProgress("ACHIEVEMENT_ID_FIRST_LEVEL", 100.0, (bool success) =>
                {
                    if (success)
                    {
                        PlayerPrefs.SetInt("FirstLevel", 0);
                    }
                });
            }

            // Steps are sent one per achievement and settled separately; a failure on one leaves
            // the others untouched.
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_3_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("3Levels"))
                    {
                        PlayerPrefs.SetInt("3Levels", PlayerPrefs.GetInt("3Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("3Levels", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("10Levels"))
                    {
                        PlayerPrefs.SetInt("10Levels", PlayerPrefs.GetInt("10Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("10Levels", 1);
                    }
                }

            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_25_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("25Levels"))
                    {
                        PlayerPrefs.SetInt("25Levels", PlayerPrefs.GetInt("25Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("25Levels", 1);
                    }
                }

            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_50_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("50Levels"))
                    {
                        PlayerPrefs.SetInt("50Levels", PlayerPrefs.GetInt("50Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("50Levels", 1);
                    }
                }

            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_75_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("75Levels"))
                    {
                        PlayerPrefs.SetInt("75Levels", PlayerPrefs.GetInt("75Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("75Levels", 1);
                    }
                }

            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("100Levels"))
                    {
                        PlayerPrefs.SetInt("100Levels", PlayerPrefs.GetInt("100Levels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("100Levels", 1);
                    }
                }

            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ALL_LEVELS", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("ALLLevels"))
                    {
                        PlayerPrefs.SetInt("ALLLevels", PlayerPrefs.GetInt("ALLLevels") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ALLLevels", 1);
                    }
                }

            });
        }
        else
        {
            // Signed-out path: all seven counters rise by one, just as if every report above had
            // failed, but the first-level unlock is not recorded.
            if (PlayerPrefs.HasKey("3Levels"))
            {
                PlayerPrefs.SetInt("3Levels", PlayerPrefs.GetInt("3Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("3Levels", 1);
            }

            if (PlayerPrefs.HasKey("10Levels"))
            {
                PlayerPrefs.SetInt("10Levels", PlayerPrefs.GetInt("10Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("10Levels", 1);
            }

            if (PlayerPrefs.HasKey("25Levels"))
            {
                PlayerPrefs.SetInt("25Levels", PlayerPrefs.GetInt("25Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("25Levels", 1);
            }


            if (PlayerPrefs.HasKey("50Levels"))
            {
                PlayerPrefs.SetInt("50Levels", PlayerPrefs.GetInt("50Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("50Levels", 1);
            }


            if (PlayerPrefs.HasKey("75Levels"))
            {
                PlayerPrefs.SetInt("75Levels", PlayerPrefs.GetInt("75Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("75Levels", 1);
            }


            if (PlayerPrefs.HasKey("100Levels"))
            {
                PlayerPrefs.SetInt("100Levels", PlayerPrefs.GetInt("100Levels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("100Levels", 1);
            }


            if (PlayerPrefs.HasKey("ALLLevels"))
            {
                PlayerPrefs.SetInt("ALLLevels", PlayerPrefs.GetInt("ALLLevels") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("ALLLevels", 1);
            }
        }
    }

    /* -------------------- Achievements Level Complete -------------------- */
    public void AddLevelMax(int amount)
    {
        // Same flow as AddLevel, but for the Max group of seven achievements and its own first
        // unlock. Its counters use keys with the Max suffix, so the two groups never share a
        // count.
        if (Social.localUser.authenticated)
        {
            // FirstLevelMax is a separate flag from FirstLevel, so each first unlock is tracked
            // and retried on its own.
            if (!PlayerPrefs.HasKey("FirstLevelMax"))
            {
                Social.ReportProgress("ACHIEVEMENT_ID_FIRST_LEVEL_MAX", 100.0, (bool success) =>
                {
                    if (success)
                    {
                        PlayerPrefs.SetInt("FirstLevelMax", 0);
                    }
                });
            }

            // On failure the step goes to the 3LevelsMax counter, which AddProgress sends to this
            // same ID; the key-and-ID pairs in this method and in AddProgress must match.
            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_3_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("3LevelsMax"))
                    {
                        PlayerPrefs.SetInt("3LevelsMax", PlayerPrefs.GetInt("3LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("3LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_10_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("10LevelsMax"))
                    {
                        PlayerPrefs.SetInt("10LevelsMax", PlayerPrefs.GetInt("10LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("10LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_25_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("25LevelsMax"))
                    {
                        PlayerPrefs.SetInt("25LevelsMax", PlayerPrefs.GetInt("25LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("25LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_50_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("50LevelsMax"))
                    {
                        PlayerPrefs.SetInt("50LevelsMax", PlayerPrefs.GetInt("50LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("50LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_75_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("75LevelsMax"))
                    {
                        PlayerPrefs.SetInt("75LevelsMax", PlayerPrefs.GetInt("75LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("75LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_100_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("100LevelsMax"))
                    {
                        PlayerPrefs.SetInt("100LevelsMax", PlayerPrefs.GetInt("100LevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("100LevelsMax", 1);
                    }
                }
            });

            PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ALL_LEVELS_MAX", 1, (bool success) =>
            {
                if (!success)
                {
                    if (PlayerPrefs.HasKey("ALLLevelsMax"))
                    {
                        PlayerPrefs.SetInt("ALLLevelsMax", PlayerPrefs.GetInt("ALLLevelsMax") + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ALLLevelsMax", 1);
                    }
                }
            });
        }
        else
        {
            // Signed-out path for the Max group; counts build up here until AddProgress runs after
            // sign-in.
            if (PlayerPrefs.HasKey("3LevelsMax"))
            {
                PlayerPrefs.SetInt("3LevelsMax", PlayerPrefs.GetInt("3LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("3LevelsMax", 1);
            }

            if (PlayerPrefs.HasKey("10LevelsMax"))
            {
                PlayerPrefs.SetInt("10LevelsMax", PlayerPrefs.GetInt("10LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("10LevelsMax", 1);
            }

            if (PlayerPrefs.HasKey("25LevelsMax"))
            {
                PlayerPrefs.SetInt("25LevelsMax", PlayerPrefs.GetInt("25LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("25LevelsMax", 1);
            }


            if (PlayerPrefs.HasKey("50LevelsMax"))
            {
                PlayerPrefs.SetInt("50LevelsMax", PlayerPrefs.GetInt("50LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("50LevelsMax", 1);
            }


            if (PlayerPrefs.HasKey("75LevelsMax"))
            {
                PlayerPrefs.SetInt("75LevelsMax", PlayerPrefs.GetInt("75LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("75LevelsMax", 1);
            }


            if (PlayerPrefs.HasKey("100LevelsMax"))
            {
                PlayerPrefs.SetInt("100LevelsMax", PlayerPrefs.GetInt("100LevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("100LevelsMax", 1);
            }

            if (PlayerPrefs.HasKey("ALLLevelsMax"))
            {
                PlayerPrefs.SetInt("ALLLevelsMax", PlayerPrefs.GetInt("ALLLevelsMax") + 1);
            }
            else
            {
                PlayerPrefs.SetInt("ALLLevelsMax", 1);
            }
        }
    }

    /* -------------------- Achievements Fail First -------------------- */
    public void FailFirtstLevel()
    {
        // Reports the first-level-fail unlock only when its flag key is absent, the user is signed
        // in and the active scene is named Scene1. Unlike the counters, nothing is stored when the
        // user is signed out, so a failure in that scene counts only if it happens while
        // authenticated.
        if ((!PlayerPrefs.HasKey("FirstLevelFail")) && (Social.localUser.authenticated))
        {
            if (SceneManager.GetActiveScene().name == "Scene1")
            {
                // Full progress unlocks it; the flag is set only in the success callback, so after
                // a failed report the next call in Scene1 tries again.
                Social.ReportProgress("ACHIEVEMENT_ID_FIRST_LEVEL_FAIL", 100.0, (bool success) =>
                {
                    if (success)
                    {
                        PlayerPrefs.SetInt("FirstLevelFail", 0);
                    }
                });
            }
        }
    }
}
