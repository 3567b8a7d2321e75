/*
 * Runs the death flow for a run in two stages, drawn with immediate-mode GUI in OnGUI once the
 * player has been dead for more than a second. The first stage offers a revive, paid for from a
 * stored revive count or with 2,500 TapCoins. Skipping it reports scores and achievements and
 * moves to the results stage. The results stage updates the local top-ten table and statistics
 * once per death, can post a name, email and distance through a web form, and reloads scene 0
 * either to restart or to return to the menu. Static fields carry state into the reloaded scene
 * and to other scripts.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameOver : MonoBehaviour
{
	/// <summary>
	/// Horizontal swipe offset of the results screen's bottom area; Update changes it while the
	/// finger moves and snaps it to a page when released.
	/// </summary>
	private Vector2 BottomscrollPosition;
	private Vector2 currentTouchPos;
	private Vector2 touchPos;
	private bool scrolling;
	/// <summary>
	/// These three fields are set from input in Update; touchPos and curScrollPos hold the press
	/// point and offset that each drag is measured from.
	/// </summary>
	private float currentSwipePos;
	private float curScrollPos;
	public Font[] menuFonts;
	public Texture2D[] reviveAssets;
	public Texture2D gameOverGTRevive;
	public Texture2D gameOverGT;
	public Texture2D gameOverGTSubmit;
	public Rect Button1;
	public Rect Button2;
	/// <summary>
	/// Text of the ten-row table that Highscores rebuilds from PlayerPrefs.
	/// </summary>
	private string highscores;
	/// <summary>
	/// Static so the text typed into the submit fields stays after the scene is reloaded.
	/// </summary>
	public static string highScoreName = "NAME HERE";
	public static string highScoreEmail = "EMAIL HERE";
	public GUISkin menuSkin;
	private bool challenge;
	/// <summary>
	/// Coins from this scene's deaths; Highscores adds UI.collectedCoins to it, and the exit
	/// buttons credit it to MainMenu3.TapCoins.
	/// </summary>
	private int coinsEarnt;
	/// <summary>
	/// Set by Revive and cleared after the skip-revive reports; it chooses which leaderboard and
	/// achievement calls run for the run.
	/// </summary>
	public static bool usedRevive;
	public static int totalDistance;
	public static bool restart;
	/// <summary>
	/// True while the revive offer is shown; false once the player skips it and the results screen
	/// is drawn.
	/// </summary>
	private bool inRevive = true;
	/// <summary>
	/// While true, the submit panel is drawn and the three results buttons are hidden; only a
	/// successful upload or the cancel button clears it.
	/// </summary>
	private bool submitScore;
	/// <summary>
	/// Seconds spent dead on the revive stage; OnGUI waits until it passes 1 before drawing
	/// anything.
	/// </summary>
	private float showTimer;
	/// <summary>
	/// Guards Highscores so its table and stats work runs once per death even though OnGUI calls it
	/// every GUI event.
	/// </summary>
	private bool first = true;
	private bool showAd;
	public Texture2D[] soundIcons;

	private void Awake()
	{
		// Turns off the GUILayout pass for OnGUI; every control here is placed with an explicit
		// Rect, so no layout is needed.
		base.useGUILayout = false;
	}

	/// <summary>
	/// Sends the name, email and score as POST form fields and waits for the response; a success
	/// closes the submit panel, and an error is only printed, so the panel stays open for another
	/// try.
	/// </summary>
	private IEnumerator SetHighScore(string name, string email, string score)
	{
		WWWForm www = new WWWForm();
		www.AddField("Name", name);
		www.AddField("Email", email);
		www.AddField("Score", score);
		WWW w = new WWW("http://www.highscores.example/AddHighScore.php", www);
		yield return w;
		if (w.error == null)
		{
			this.submitScore = false;
		}
		else
		{
			print(w.error);
		}
	}

	/// <summary>
	/// Runs once per death: the first call seeds the table if needed, inserts this run, rebuilds
	/// the display text, and then adds distance and coins to the statistics and saves them.
	/// </summary>
	private void Highscores()
	{
		if (this.first && PlayerController2.dead)
		{
			// A missing Score1 key marks a first launch, so ten default rows from 1000 down to 100
			// are written before any sort.
			if (!PlayerPrefs.HasKey("Score1"))
			{
				PlayerPrefs.SetInt("Score1", 1000);
				PlayerPrefs.SetInt("Score2", 900);
				PlayerPrefs.SetInt("Score3", 800);
				PlayerPrefs.SetInt("Score4", 700);
				PlayerPrefs.SetInt("Score5", 600);
				PlayerPrefs.SetInt("Score6", 500);
				PlayerPrefs.SetInt("Score7", 400);
				PlayerPrefs.SetInt("Score8", 300);
				PlayerPrefs.SetInt("Score9", 200);
				PlayerPrefs.SetInt("Score10", 100);
				PlayerPrefs.SetString("Name1", "Alex");
				PlayerPrefs.SetString("Name2", "Sam");
				PlayerPrefs.SetString("Name3", "Robin");
				PlayerPrefs.SetString("Name4", "Casey");
				PlayerPrefs.SetString("Name5", "Jordan");
				PlayerPrefs.SetString("Name6", "Taylor");
				PlayerPrefs.SetString("Name7", "Morgan");
				PlayerPrefs.SetString("Name8", "Riley");
				PlayerPrefs.SetString("Name9", "Quinn");
				PlayerPrefs.SetString("Name10", "Jamie");
			}
			// SortScores must run before the text is built, so the table shown already includes
			// this run.
			this.SortScores();
			this.highscores = string.Empty;
			for (int i = 0; i < 10; i++)
			{
				this.highscores = string.Concat(this.highscores, (i + 1).ToString(), ". ", PlayerPrefs.GetString(string.Concat("Name", (i + 1).ToString())));
				// Pads each name with one "..." per character short of ten, so a three-letter name
				// gets seven groups (21 dots) and a name of ten or more characters gets none.
				for (int j = PlayerPrefs.GetString(string.Concat("Name", (i + 1).ToString())).Length; j < 10; j++)
				{
					this.highscores = string.Concat(this.highscores, "...");
				}
				this.highscores = string.Concat(this.highscores, PlayerPrefs.GetInt(string.Concat("Score", (i + 1).ToString())), "\n");
			}
			// Distance is rounded here, so a run of 649.5 m adds 650 to the overall distance.
			Statistics.overallDistance.num += Mathf.RoundToInt(UI.distanceRun);
			this.coinsEarnt += UI.collectedCoins;
			if (Statistics.highestCoins.num < this.coinsEarnt)
			{
				Statistics.highestCoins.num = this.coinsEarnt;
			}
			Statistics.SaveAll();
			// A logged-in user has the distance sent through Tap2Connect; otherwise this death's
			// coins are added straight to the stored TapCoins balance.
			if (Tap2Connect.LoggedUser != string.Empty)
			{
				Tap2Connect.SetHighScore(Tap2Connect.LoggedUser, Mathf.RoundToInt(UI.distanceRun));
			}
			else
			{
				PlayerPrefs.SetInt("Long_Run_TapCoins", PlayerPrefs.GetInt("Long_Run_TapCoins") + this.coinsEarnt);
			}
			this.first = false;
		}
	}

	/// <summary>
	/// Does nothing until the player is dead, not respawning, and the revive stage has counted more
	/// than one second; then it blurs the camera and draws either the revive offer or the results
	/// screen.
	/// </summary>
	private void OnGUI()
	{
		GUI.skin = this.menuSkin;
		if (PlayerController2.dead && !PlayerController2.respawn && this.showTimer > 1f)
		{
			Camera.main.GetComponent<BlurEffect>().enabled = true;
			if (!this.inRevive)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.gameOverGT);
				// Invisible buttons over the background art; each rect is a position on a
				// 1280-by-800-style layout scaled by UI.aspectRatio.
				if (GUI.Button(new Rect(10f * UI.aspectRatio.x, 683f * UI.aspectRatio.y, 106f * UI.aspectRatio.x, 106f * UI.aspectRatio.y), string.Empty))
				{
					Social.ShowAchievementsUI();
				}
				if (GUI.Button(new Rect(134f * UI.aspectRatio.x, 683f * UI.aspectRatio.y, 106f * UI.aspectRatio.x, 106f * UI.aspectRatio.y), string.Empty))
				{
					Social.ShowLeaderboardUI();
				}
				if (this.showAd)
				{
					this.showAd = false;
				}
				// Only raises the stored best run; a shorter run leaves it unchanged.
				if (Statistics.highestRun.num < Mathf.RoundToInt(UI.distanceRun))
				{
					Statistics.highestRun.num = Mathf.RoundToInt(UI.distanceRun);
					print("New Highscore");
				}
				this.Highscores();
				GUI.color = Color.white;
				GUI.color = Color.clear;
				// Restart: spends one run of the equipped gadget and ability, warns when few are
				// left, falls back to the first entry when one hits zero, credits coins, resets
				// the run's static flags, and reloads scene 0 with inMenu false and restart set.
				if (!this.submitScore && GUI.Button(new Rect(659f * UI.aspectRatio.x, 365f * UI.aspectRatio.y, 621f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), string.Empty))
				{
					// Counts stop at zero, so a gadget or ability with no runs left never goes
					// negative.
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) > 0)
					{
						PlayerPrefs.SetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns"), PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) - 1);
					}
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) > 0)
					{
						PlayerPrefs.SetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns"), PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) - 1);
					}
					if (MainMenu3.trackStats && GoogleAnalytics.instance)
					{
						GoogleAnalytics.instance.LogScreen("Playing Game");
					}
					if (MainMenu3.firstGadget != null && PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) > 0)
					{
						if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) > 1)
						{
							Notification.DrawNotification("GADGET", string.Concat("Your ", MainMenu3.firstGadget.name, " will run out in ", PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")), " turns"), Notification.NotificationType.UpdateCheck, 2);
						}
						if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) == 1)
						{
							Notification.DrawNotification("GADGET", string.Concat("Your ", MainMenu3.firstGadget.name, " will run out in one turn"), Notification.NotificationType.UpdateCheck, 2);
						}
					}
					// When the count reaches zero, the first gadget in the Main Menu object's list
					// replaces the equipped one in MainMenu3 and GadgetHandler, and the saved
					// choice index is set to 0 to match.
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) == 0)
					{
						Notification.DrawNotification("GADGET", string.Concat("Your ", MainMenu3.firstGadget.name, " has been used up, changing to Baton"), Notification.NotificationType.UpdateCheck, 2);
						MainMenu3.firstGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						GadgetHandler.firstGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						GadgetHandler.currentGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						PlayerPrefs.SetInt("LongRun_FirstGadget", 0);
						GadgetHandler.UpdateGadgets();
					}
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) == 0)
					{
						MainMenu3.ability = GameObject.Find("Main Menu").GetComponent<MainMenu3>().abilities[0];
						PlayerPrefs.SetInt("LongRun_Ability", 0);
					}
					MainMenu3.TapCoins += this.coinsEarnt;
					Tap2Connect.SetTapCoins();
					this.first = true;
					MainMenu3.inMenu = false;
					PlayerController2.dead = false;
					UI.missComp = false;
					PlayerController2.bootsActive = false;
					MissileLauncher.alert = false;
					GameOver.restart = true;
					LevelGeneration.blockerOn = true;
					LevelGeneration.laserOn = true;
					LevelGeneration.steamOn = true;
					PlayerController2.slideDistance = 0f;
					PlayerController2.slide = false;
					PlayerController2.jump = false;
					if (Tap2Connect.currChallenge != null)
					{
						Tap2Connect.DeleteChallenge(Tap2Connect.currChallenge);
						Tap2Connect.currChallenge = null;
					}
					// The cooldown is taken after any fallback above, so it matches the gadget the
					// next run starts with.
					UI.coolDownTimerOne = MainMenu3.firstGadget.cooldownTime;
					Application.LoadLevel(0);
				}
				// Opens the submit panel; the three results buttons stop drawing until it closes.
				if (!this.submitScore && GUI.Button(new Rect(659f * UI.aspectRatio.x, 239f * UI.aspectRatio.y, 621f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), string.Empty))
				{
					this.submitScore = true;
				}
				// Return to menu: the same run, fallback and coin steps as restart, but it resets
				// the time scale and reloads scene 0 with inMenu true.
				if (!this.submitScore && GUI.Button(new Rect(659f * UI.aspectRatio.x, 490f * UI.aspectRatio.y, 621f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), string.Empty))
				{
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) > 0)
					{
						PlayerPrefs.SetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns"), PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) - 1);
					}
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) > 0)
					{
						PlayerPrefs.SetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns"), PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) - 1);
					}
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.firstGadget.name, "-GadgetRuns")) == 0)
					{
						Notification.DrawNotification("GADGET", string.Concat("Your ", MainMenu3.firstGadget.name, " has been used up, changing to Baton"), Notification.NotificationType.UpdateCheck, 2);
						MainMenu3.firstGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						GadgetHandler.firstGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						GadgetHandler.currentGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[0];
						PlayerPrefs.SetInt("LongRun_FirstGadget", 0);
						GadgetHandler.UpdateGadgets();
					}
					if (PlayerPrefs.GetInt(string.Concat(MainMenu3.ability.name, "-AbilityRuns")) == 0)
					{
						MainMenu3.ability = GameObject.Find("Main Menu").GetComponent<MainMenu3>().abilities[0];
						PlayerPrefs.SetInt("LongRun_Ability", 0);
					}
					if (MainMenu3.trackStats && GoogleAnalytics.instance)
					{
						GoogleAnalytics.instance.LogScreen("Main Menu");
					}
					MainMenu3.TapCoins += this.coinsEarnt;
					Tap2Connect.SetTapCoins();
					UI.missComp = false;
					MissileLauncher.alert = false;
					this.first = true;
					Time.timeScale = 1f;
					PlayerController2.dead = false;
					MainMenu3.inMenu = true;
					Application.LoadLevel(0);
					LevelGeneration.blockerOn = true;
					LevelGeneration.laserOn = true;
					LevelGeneration.steamOn = true;
					PlayerController2.slide = false;
					PlayerController2.jump = false;
					PlayerController2.slideDistance = 0f;
				}
				GUI.color = Color.white;
				this.DrawBottomBar();
				// The submit panel covers the results screen; its text fields write straight into
				// the static name and email each frame.
				if (this.submitScore)
				{
					Debug.Log(Input.mousePosition);
					GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.gameOverGTSubmit);
					GUI.skin.label.font = this.menuFonts[3];
					GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
					GUI.color = new Color32(53, 53, 53, 255);
					GUI.skin.label.alignment = TextAnchor.MiddleCenter;
					GUI.Label(new Rect(540f * UI.aspectRatio.x, 259f * UI.aspectRatio.y, 200f * UI.aspectRatio.x, 70f * UI.aspectRatio.y), string.Concat(Mathf.FloorToInt(UI.distanceRun), "M"));
					GameOver.highScoreName = GUI.TextField(new Rect(560f * UI.aspectRatio.x, 352f * UI.aspectRatio.y, 460f * UI.aspectRatio.x, 56f * UI.aspectRatio.y), GameOver.highScoreName);
					GameOver.highScoreEmail = GUI.TextField(new Rect(560f * UI.aspectRatio.x, 434f * UI.aspectRatio.y, 460f * UI.aspectRatio.x, 56f * UI.aspectRatio.y), GameOver.highScoreEmail);
					// Cancel only closes the panel; submit starts one upload per press and leaves
					// the panel open until the upload succeeds.
					if (GUI.Button(new Rect(245f * UI.aspectRatio.x, 530f * UI.aspectRatio.y, 235f * UI.aspectRatio.x, 68f * UI.aspectRatio.y), string.Empty))
					{
						this.submitScore = false;
					}
					if (GUI.Button(new Rect(780f * UI.aspectRatio.x, 530f * UI.aspectRatio.y, 235f * UI.aspectRatio.x, 68f * UI.aspectRatio.y), string.Empty))
					{
						base.StartCoroutine(this.SetHighScore(GameOver.highScoreName, GameOver.highScoreEmail, Mathf.FloorToInt(UI.distanceRun).ToString()));
					}
				}
			}
			else
			{
				// Revive stage: shows the current TapCoins balance, formatted with thousands
				// separators, above the revive offer.
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.gameOverGTRevive);
				GUI.skin.label.font = this.menuFonts[0];
				GUI.skin.label.fontSize = Mathf.FloorToInt(60 * UI.aspectRatio.y);
				GUI.skin.label.alignment = TextAnchor.MiddleLeft;
				GUI.color = new Color32(250, 199, 86, 255);
				GUI.Label(new Rect(580f * UI.aspectRatio.x, 50f * UI.aspectRatio.y, 500f * UI.aspectRatio.x, 70f * UI.aspectRatio.y), MainMenu3.TapCoins.ToString("n0"));
				GUI.color = Color.white;
				// The 2,500 price tag is shown only when no stored revive exists.
				if (PlayerPrefs.GetInt("respawn") == 0)
				{
					GUI.DrawTexture(new Rect(560f * UI.aspectRatio.x, 410f * UI.aspectRatio.y, 50f * UI.aspectRatio.x, 50f * UI.aspectRatio.y), this.reviveAssets[3]);
					GUI.skin.label.font = this.menuFonts[0];
					GUI.skin.label.fontSize = Mathf.FloorToInt(35 * UI.aspectRatio.y);
					GUI.color = new Color32(250, 199, 86, 255);
					GUI.skin.label.alignment = TextAnchor.MiddleLeft;
					GUI.Label(new Rect(615f * UI.aspectRatio.x, 410f * UI.aspectRatio.y, 200f * UI.aspectRatio.x, 50f * UI.aspectRatio.y), "2,500");
				}
				GUI.color = Color.clear;
				// Skipping the revive reports this run's distance, coins and achievement progress
				// to the active social platform, outside the editor only, and then switches to the
				// results screen.
				if (GUI.Button(new Rect(659f * UI.aspectRatio.x, 675f * UI.aspectRatio.y, 621f * UI.aspectRatio.x, 125f * UI.aspectRatio.y), string.Empty))
				{
					print(PlayerController2.slideDistance);
					if (!Application.isEditor)
					{
                        Social.ReportScore(Mathf.RoundToInt(UI.distanceRun), "YOUR_PLAY_GAMES_ID_1", delegate(bool success)
						{
						});
                        Social.ReportScore(UI.collectedCoins, "YOUR_PLAY_GAMES_ID_2", delegate(bool success)
						{
						});
						if (UI.collectedCoins >= 1000)
						{
                            Social.ReportProgress("YOUR_PLAY_GAMES_ID_3", 100, delegate(bool success)
							{
							});
						}
						if (UI.collectedCoins >= 1000 && MainMenu3.firstGadget.name != "Bot")
						{
                            Social.ReportProgress("YOUR_PLAY_GAMES_ID_4", 100, delegate(bool success)
							{
							});
						}
						if (UI.distanceRun >= 3000f)
						{
                            Social.ReportProgress("YOUR_PLAY_GAMES_ID_5", 100, delegate(bool success)
							{
							});
						}
						// A revived run posts only the distance achievement, while a run without a
						// revive also posts to a separate leaderboard and its own 3,000 m
						// achievement.
						if (GameOver.usedRevive)
						{
							if (UI.distanceRun >= 3000f)
							{
                                Social.ReportProgress("YOUR_PLAY_GAMES_ID_5", 100, delegate(bool success)
								{
								});
							}
						}
						else
						{
                            Social.ReportScore(Mathf.RoundToInt(UI.distanceRun), "YOUR_PLAY_GAMES_ID_6", delegate(bool success)
							{
							});
							if (UI.distanceRun >= 3000f)
							{
                                Social.ReportProgress("YOUR_PLAY_GAMES_ID_7", 100, delegate(bool success)
								{
								});
							}
						}
                        Social.ReportProgress("YOUR_PLAY_GAMES_ID_8", 100, delegate(bool success)
						{
						});
						if (UI.collectedCoins > 0)
						{
                            Social.ReportProgress("YOUR_PLAY_GAMES_ID_9", 100, delegate(bool success)
							{
							});
						}
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_10", Mathf.RoundToInt(UI.distanceRun), delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_11", Mathf.RoundToInt(PlayerController2.slideDistance), delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_12", Mathf.RoundToInt(UI.collectedCoins), delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_13", 1, delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_14", 1, delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_15", 1, delegate(bool success)
						{
						});
						((GooglePlayGames.PlayGamesPlatform)Social.Active).IncrementAchievement("YOUR_PLAY_GAMES_ID_16", 1, delegate(bool success)
						{
						});
					}
					if (MainMenu3.trackStats && GoogleAnalytics.instance)
					{
						GoogleAnalytics.instance.LogScreen(string.Concat("Ran - ", UI.distanceRun, "/ Coins Collected - ", UI.collectedCoins, "/ Died on prefab ", LevelGeneration.currentLevelPiece.name));
					}
					// Leaving the revive stage also stops showTimer, which Update advances only
					// while inRevive is true.
					this.inRevive = false;
					GameOver.usedRevive = false;
				}
				// With no stored revive, a balance of at least 2,500 is charged and saved, and one
				// revive is added; Revive then takes it back off, so the counter ends where it
				// began. With too few coins nothing happens.
				if (GUI.Button(new Rect(473f * UI.aspectRatio.x, 180f * UI.aspectRatio.y, 347f * UI.aspectRatio.x, 343f * UI.aspectRatio.y), string.Empty))
				{
					if (PlayerPrefs.GetInt("respawn") <= 0)
					{
						if (MainMenu3.TapCoins - 2500 >= 0)
						{
							MainMenu3.TapCoins -= 2500;
							PlayerPrefs.SetInt("Long_Run_TapCoins", MainMenu3.TapCoins);
							PlayerPrefs.SetInt("respawn", PlayerPrefs.GetInt("respawn") + 1);
							this.Revive();
						}
					}
					else
					{
						this.Revive();
					}
				}
				GUI.color = Color.white;
				// The badge under the revive button shows a stored revive first, then the
				// affordable state, then the unaffordable one.
				if (PlayerPrefs.GetInt("respawn") > 0)
				{
					GUI.DrawTexture(new Rect(473f * UI.aspectRatio.x, 465f * UI.aspectRatio.y, 343f * UI.aspectRatio.x, 58f * UI.aspectRatio.y), this.reviveAssets[2]);
				}
				else if (MainMenu3.TapCoins - 2500 >= 0)
				{
					GUI.DrawTexture(new Rect(473f * UI.aspectRatio.x, 465f * UI.aspectRatio.y, 343f * UI.aspectRatio.x, 58f * UI.aspectRatio.y), this.reviveAssets[0]);
				}
				else
				{
					GUI.DrawTexture(new Rect(473f * UI.aspectRatio.x, 465f * UI.aspectRatio.y, 343f * UI.aspectRatio.x, 58f * UI.aspectRatio.y), this.reviveAssets[1]);
				}
			}
		}
	}

	/// <summary>
	/// Brings the player back: marks the run as revived, counts it in statistics, removes the blur,
	/// uses up one stored revive if any, and resets first so the next death runs Highscores again.
	/// </summary>
	private void Revive()
	{
		GameOver.usedRevive = true;
		Statistics.revives.num++;
		Camera.main.GetComponent<BlurEffect>().enabled = false;
		if (PlayerPrefs.GetInt("respawn") > 0)
		{
			PlayerPrefs.SetInt("respawn", PlayerPrefs.GetInt("respawn") - 1);
		}
		PlayerController2.respawn = true;
		this.first = true;
		CameraController.guardTakedown = false;
		UI.coolDownTimerOne = MainMenu3.firstGadget.cooldownTime;
	}

	/// <summary>
	/// Puts this run into the ten-row table. The descending loop leaves rank at the highest slot
	/// whose score is below the distance; with scores 1000 to 100 and a run of 650, rank becomes 5.
	/// Rows 5 to 10 then shift down one place, the old row 10 drops off, and the new row takes
	/// Tap2Connect.LoggedUser as its name. A tie ranks below the existing entry, and rank 11 means
	/// the run made no change.
	/// </summary>
	private void SortScores()
	{
		int rank = 11;
		for (int i = 10; i > 0; i--)
		{
			if (PlayerPrefs.GetInt(string.Concat("Score", i.ToString())) < Mathf.RoundToInt(UI.distanceRun))
			{
				rank = i;
			}
		}
		int score = Mathf.RoundToInt(UI.distanceRun);
		string user = Tap2Connect.LoggedUser;
		for (int j = rank; j < 11; j++)
		{
			int nextScore = PlayerPrefs.GetInt(string.Concat("Score", j.ToString()));
			string nextUser = PlayerPrefs.GetString(string.Concat("Name", j.ToString()));
			PlayerPrefs.SetString(string.Concat("Name", j.ToString()), user);
			PlayerPrefs.SetInt(string.Concat("Score", j.ToString()), score);
			score = nextScore;
			user = nextUser;
		}
	}

	/// <summary>
	/// Sets up each loaded scene on the revive stage, with the submit panel closed and the
	/// once-per-load ad flag set.
	/// </summary>
	private void Start()
	{
		this.showAd = true;
		this.submitScore = false;
		this.inRevive = true;
	}

	/// <summary>
	/// On the results screen it turns drags into horizontal scrolling and eases the offset to a
	/// page after release; on the revive stage it counts time dead and refreshes the gadgets.
	/// </summary>
	private void Update()
	{
		if (!this.inRevive)
		{
			if (Input.GetMouseButtonDown(0))
			{
				this.touchPos = Input.mousePosition;
				this.curScrollPos = this.BottomscrollPosition.x;
			}
			if (Input.GetMouseButtonUp(0))
			{
				this.scrolling = false;
			}
			if (!this.submitScore && Input.GetMouseButton(0))
			{
				this.currentTouchPos = Input.mousePosition;
				// Drags of one pixel or less are ignored; larger ones move the offset twice the
				// finger distance in the opposite direction from where it was at the press.
				if (new Rect(0f, 0f, Screen.width, Screen.height).Contains(Input.mousePosition) && Mathf.Abs(this.touchPos.x - this.currentTouchPos.x) > 1f)
				{
					this.BottomscrollPosition = new Vector2(this.curScrollPos - ((this.currentTouchPos.x - this.touchPos.x) * 2f), this.BottomscrollPosition.y);
					this.scrolling = true;
				}
			}
			// After release the offset eases toward 0, 1280 or 2560 scaled, whichever side of the
			// 640 or 1920 midpoints it is on; each frame closes 3 times deltaTime of the gap,
			// about 5% at 60 fps.
			if (!Input.GetMouseButton(0))
			{
				if (this.BottomscrollPosition.x < 640f * UI.aspectRatio.x)
				{
					this.BottomscrollPosition = new Vector2(Mathf.Lerp(this.BottomscrollPosition.x, 0f, 3f * Time.deltaTime), this.BottomscrollPosition.y);
				}
				if (this.BottomscrollPosition.x > 640f * UI.aspectRatio.x && this.BottomscrollPosition.x < 1920f * UI.aspectRatio.x)
				{
					this.BottomscrollPosition = new Vector2(Mathf.Lerp(this.BottomscrollPosition.x, 1280f * UI.aspectRatio.x, 3f * Time.deltaTime), this.BottomscrollPosition.y);
				}
				if (this.BottomscrollPosition.x > 1920f * UI.aspectRatio.x)
				{
					this.BottomscrollPosition = new Vector2(Mathf.Lerp(this.BottomscrollPosition.x, 2560f * UI.aspectRatio.x, 3f * Time.deltaTime), this.BottomscrollPosition.y);
				}
			}
		}
		else if (PlayerController2.dead)
		{
			this.showTimer += 1f * Time.deltaTime;
			GadgetHandler.UpdateGadgets();
		}
	}

	/// <summary>
	/// Draws the coins and distance captions in the bottom bar, setting the font, size, color and
	/// alignment before each label.
	/// </summary>
	private void DrawBottomBar()
	{
		GUI.skin.label.font = this.menuFonts[1];
		GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
		GUI.color = new Color32(239, 239, 239, 255);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(505f * UI.aspectRatio.x, 660f * UI.aspectRatio.y, 270f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), "You Collected");
		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(570f * UI.aspectRatio.x, 710f * UI.aspectRatio.y, 50f * UI.aspectRatio.x, 50f * UI.aspectRatio.y), this.reviveAssets[3]);
		GUI.skin.label.font = this.menuFonts[0];
		GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
		GUI.color = new Color32(255, 187, 51, 255);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label(new Rect(630f * UI.aspectRatio.x, 720f * UI.aspectRatio.y, 270f * UI.aspectRatio.x, 50f * UI.aspectRatio.y), this.coinsEarnt.ToString());
		GUI.skin.label.font = this.menuFonts[1];
		GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
		GUI.color = new Color32(239, 239, 239, 255);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(1000f * UI.aspectRatio.x, 660f * UI.aspectRatio.y, 270f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), "This Run");
		GUI.skin.label.font = this.menuFonts[0];
		GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
		GUI.color = new Color32(88, 193, 241, 255);
		// The distance is floored here, so 649.7 shows as 649m, while the table and statistics use
		// the rounded 650.
		GUI.Label(new Rect(1000f * UI.aspectRatio.x, 690f * UI.aspectRatio.y, 270f * UI.aspectRatio.x, 50f * UI.aspectRatio.y), string.Concat(Mathf.FloorToInt(UI.distanceRun), "m"));
	}
}
