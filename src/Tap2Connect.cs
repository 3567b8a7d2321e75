/*
 * Connects the game to a remote web service for login, account creation, friends and chat,
 * challenges, leaderboards and coin balances, and keeps the results in static fields that other
 * scripts read. Most public static methods only start a coroutine on the instance that Start
 * registers, so Start must run before any of them is called. Each coroutine posts a WWWForm, waits
 * for the reply and stores the raw text in feedback. It then parses that text into shared lists
 * such as allFriends2, challengeList or highScoreData, and sets connectionStatus as it goes. A
 * successful login chains into fetching friends, challenges and coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;


public class Tap2Connect : MonoBehaviour
{
	
	/// <summary>
	/// Set in Start. Every static wrapper starts its coroutine on this object, so it is null for
	/// calls made before Start has run.
	/// </summary>
	public static Tap2Connect instance;
	
	public GameObject menuObject;	//points to the Canvas object in the menu
	
	private string LoginDatabase;
	
	/// <summary>
	/// Raw reply from the last login attempt; on success it is also written to PlayerPrefs under
	/// the gender key.
	/// </summary>
	public static string LoginFeedback;
	/// <summary>
	/// Kept in step with MainMenu3.TapCoins and the Long_Run_TapCoins pref by SetCoins and
	/// GetCoins.
	/// </summary>
	public static int tapCoins;
	
	public GUITexture LoginGT;
	
	public Texture2D[] LoginTextures;
	private bool showLoginUI;
	
	public GUITexture UISelection;	//Image containing the selection buttons for each sub-feature
	
	private bool closeLoginUI;
	
	public GUISkin tap2ConnectSkin;
	
	private bool hideUIEditor;
	
	private GUITexture TopUI;
	
	public Texture2D[] topUITextures;
	
	public theme Theme;	//visual theme
	
	public enum theme
	{
		blue = 0,
		green = 1,
		red = 2,
		orange = 3
	}
	
	public FeatureList[] features;
	
	[System.Serializable]
	public class FeatureList
	{
		public int FeatureID;	//Numerical ID of the feature
		public string FeatureName;	//Name of the feature
		public bool enabled;	//Whether or not the feature is enabled
		public int selectionX;	//Used for highlighting the selection button that is pulled down
		public Rect UIButtonRect;	//Location and size of the button
		public GUITexture[] UIElements;
	}
	
	/// <summary>
	/// Reset to 0 in Start.
	/// </summary>
	public int currentID;
	private int newID;
	
	private Vector2 touchPos;
	private Vector2 currentTouchPos;
	private float curScrollPos;
	
	private float curScrollPos2;
	
	// Leaderboard stuff
	[System.Serializable]
	public class HighScoreData
	{
		public string _user;
		public int _score;
		public int _level;
	
		public HighScoreData(string user, int score, int level)
		{
			_user = user;
			_score = score;
			_level = level;
		}
		
		/// <summary>
		/// Blank row that HSTextParser appends and then fills in.
		/// </summary>
		public HighScoreData ()
		{
			_user = string.Empty;
			_score = 0;
			_level = 0;
		}
	}
	
	// Friends
	[System.Serializable]
	public class Friend
	{
		private string ID;
		private string username;
		private int status;
		/// <summary>
		/// GetChat starts reading at messages.Count, so this count marks how many server messages
		/// have already been stored.
		/// </summary>
		public List<ChatMessage> messages = new List<ChatMessage>();
		
		public Friend (string id, string user, int stat)
		{
			ID = id;
			username = user;
			status = stat;
		}
		
		public string GetID ()
		{
			return ID;
		}
		
		public void SetID (string id)
		{
			ID = id;
		}
		
		public string GetUser ()
		{
			return username;
		}
		
		public void SetUser (string user)
		{
			username = user;
		}
		
		public int GetStatus()
		{
			return status;
		}
		
		public void SetStatus (int stat)
		{
			status = stat;
		}
	}
	
	public class ChatMessage
	{
		public string sender;
		public string message;
		public string timeStamp;
		
		public ChatMessage (string _sender, string _message, string _timeStamp)
		{
			sender = _sender;
			message = _message;
			timeStamp = _timeStamp;
		}
	}
	
	// Challenges
	public class Challenge
	{
		public int ID;
		public string challenger;
		public int status;
		public int score;
		
		/// <summary>
		/// Expects "ID/challenger/status/score" with at least four parts, e.g. "12/BOB/0/3400"
		/// gives ID 12, challenger BOB, status 0, score 3400; a non-numeric ID, status or score
		/// makes int.Parse throw.
		/// </summary>
		public Challenge (string challengeStr)
		{
			string[] temps = Regex.Split(challengeStr, "/");
			ID = int.Parse(temps[0]);
			challenger = temps[1];
			status = int.Parse(temps[2]);
			score = int.Parse(temps[3]);
		}
	}
	
	public List<string> friendsFilter = new List<string>();
	
	/// <summary>
	/// Text of the last parsed friends reply; CheckFriends skips rebuilding the lists when a new
	/// reply matches it. Start does not set it, so the first CheckFriends after launch always
	/// rebuilds.
	/// </summary>
	private static string friendText;
	public Texture2D[] friendsTextures;	//array of textures for the Friends section
	
	private static string[] onlineFriends;
	/// <summary>
	/// -1 means no friend is selected; otherwise it is a position in allFriends2, and SendMessages
	/// passes it to GetChat.
	/// </summary>
	public static int selectedFriendID = -1;
	
	public static int tempFriendID;
	
	/// <summary>
	/// Shared by nearly every coroutine, so it holds the reply of whichever request finished last.
	/// </summary>
	public static string feedback;
	
	public static string[] friendRequests;
	public static string[] friends;
	public static string[] blockedUsers;
	public static List<string> friendsSearch= new List<string>();
	
	/// <summary>
	/// allFriends and allFriends2 are filled in the same order, so one index names the same user in
	/// both; GetID and GetChat index allFriends2 by that position.
	/// </summary>
	public static List<Friend> allFriends2 = new List<Friend>();
	
	public static List<string> allFriends = new List<string>();
	/// <summary>
	/// Blocked-section entries without the "(Blocked)" suffix.
	/// </summary>
	public static List<string> blockFriends = new List<string>();
	
	/// <summary>
	/// Empty means logged out; only a successful Login sets it.
	/// </summary>
	public static string LoggedUser = string.Empty;
	/// <summary>
	/// Cleared by GetCoins after a successful coin fetch, and not cleared anywhere else in this
	/// class.
	/// </summary>
	public static bool loggingIn = false;
	
	public static string chatMessage = string.Empty;
	public static Vector2 friendChatScroll = Vector2.zero;
	
	/// <summary>
	/// GetChat resets this to 0, and checkMessages to false, each time it finishes.
	/// </summary>
	public static float UpdateChatTimer = 0;
	public static bool checkMessages = false;
	
	private bool altFriendOptions;
	private int altFriendsOptionsID;
	private int altFriendsID;
	
	public static string connectionStatus = string.Empty;
	
	public static string tempDate;
	
	public Texture2D NewsTest;
	public Texture2D leaderboardTexture;
	
	public static List<HighScoreData> highScoreData = new List<HighScoreData>();
	
	// Challenges
	public static List<Challenge> challengeList = new List<Challenge>();
	public static Challenge currChallenge;
	
	public static bool tapEnable = false;
	
	
	/// <summary>
	/// Rebuilds the friend lists from the reply CheckFriends cached in PlayerPrefs, so the lists
	/// are filled before any network answer arrives; the parsing repeats CheckFriends.
	/// </summary>
	private void Start()
	{
		instance = this;
		currentID = 0;
		
		if(PlayerPrefs.GetString("Tap2Connect_Friends") != string.Empty)
		{
			feedback = PlayerPrefs.GetString("Tap2Connect_Friends");
			allFriends.Clear();
			allFriends2.Clear();
			blockFriends.Clear();
			// The reply has three '-' separated sections (requests, friends, blocked), each
			// comma-separated; fewer than two '-' makes temps[2] out of range.
			string[] temps = System.Text.RegularExpressions.Regex.Split(feedback, "-");
			friendRequests = System.Text.RegularExpressions.Regex.Split(temps[0], ",");
			friends = System.Text.RegularExpressions.Regex.Split(temps[1], ",");
			blockedUsers = System.Text.RegularExpressions.Regex.Split(temps[2], ",");
			foreach(string s2 in friends)
			{
				// Skips empty entries, such as the one a trailing comma produces.
				if(s2 != string.Empty)
				{
					allFriends.Add(s2);	
					allFriends2.Add(new Friend("-1", s2, 2));
				}
			}
			// The suffix sets the status, e.g. "BOB (Pending)" becomes "BOB" with status 1. A
			// request carrying neither suffix is dropped.
			foreach(string s1 in friendRequests)
			{
				if(s1.Contains("Waiting"))
				{
					string temp = s1.Replace(" (Waiting for other user to accept)", string.Empty);
					allFriends.Add(temp);
					allFriends2.Add(new Friend("-1", temp, 0));
				}
				if(s1.Contains("Pending"))
				{
					string temp = s1.Replace(" (Pending)", string.Empty);
					allFriends.Add(temp);
					allFriends2.Add(new Friend("-1", temp, 1));
				}
			}
			// "(Blocked)" entries get status 3. Any other entry, including an empty one, unless it
			// is exactly two tabs, gets status 4 and is also added to blockFriends.
			foreach(string s3 in blockedUsers)
			{
				if(s3.Contains("Blocked"))
				{
					string temp = s3.Replace(" (Blocked)", string.Empty);
					allFriends.Add(temp);
					allFriends2.Add(new Friend("-1", temp, 3));
				}
				else if(s3!="\t\t")
				{
					allFriends2.Add(new Friend("-1", s3, 4));
					allFriends.Add(s3);
					blockFriends.Add(s3);
				}
			}
		}
	}
	
	
	//---------------------------------------------------------------------------------------//
	// CHALLENGE FUNCTIONS
	//---------------------------------------------------------------------------------------//
	
	public static void AddChallenge (string Challenger, string game, int score, int status)
	{
		// Sends Challenger as "user" and the logged-in name as "challengeUser"; the reply is only
		// printed.
		instance.StartCoroutine(SetChallenge(Challenger, game, score, status));
	}
	
	static IEnumerator SetChallenge (string Challenger, string game, int score, int status)
	{
		WWWForm form = new WWWForm();
		form.AddField ("user", Challenger);
		form.AddField ("challengeUser", LoggedUser);
		form.AddField ("game", game);
		form.AddField ("score", score.ToString());
		form.AddField ("status", status.ToString());
		
		WWW w = new WWW("http://www.game-server.example/AddChallenge.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			print (feedback);
		}
	}
	
	public static void DeleteChallenge (Challenge id)
	{
		// The entry leaves challengeList at once, before the server answers, so it is gone locally
		// even if the request fails.
		instance.StartCoroutine(RemoveChallenge(id.ID));
		challengeList.Remove(id);
	}
	
	static IEnumerator RemoveChallenge (int id)
	{
		WWWForm form = new WWWForm();
		form.AddField ("id", id.ToString());
		
		WWW w = new WWW("http://www.game-server.example/RemoveChallenge.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			print (feedback);
		}
	}
	
	public static void FindChallenges (string game)
	{
		instance.StartCoroutine(GetChallenges(game));
	}

	/// <summary>
	/// Takes the user name from the Tap_2_Connect_User pref rather than LoggedUser.
	/// </summary>
	static IEnumerator GetChallenges(string game)
	{
		WWWForm form = new WWWForm();
		form.AddField ("user", PlayerPrefs.GetString("Tap_2_Connect_User"));
		form.AddField ("game", game);
		
		WWW w = new WWW("http://www.game-server.example/GetChallenges.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			connectionStatus = "Getting Challenges";
			// A reply of 0 or 1 characters leaves challengeList as it was, without clearing it.
			// Longer replies lose their last two characters and are then split on commas into
			// Challenge strings.
			if (feedback.Length>1)
			{
				feedback = feedback.Remove(feedback.Length-2, 2);
				string[] temp = Regex.Split(feedback, ",");
				challengeList.Clear ();
				foreach(string s in temp)
				{
					Challenge cha = new Challenge(s);
					challengeList.Add(cha);
				}
			}
			// Set after any reply that has no network error, even when no challenges were parsed.
			MainMenu3.checkedChallenges = true;
			connectionStatus = "Challenges Recieved";
		}
	}
	
	static IEnumerator UpdateChallenge (int id, int status)
	{
		WWWForm form = new WWWForm();
		form.AddField ("challengeID", id);
		form.AddField ("status", status);
		
		WWW w = new WWW("http://www.game-server.example/UpdateChallenge.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			print (feedback);
		}
	}
	
	
	public static void EditChallenge (int id, int status)
	{
		instance.StartCoroutine(UpdateChallenge(id, status));
	}
	
	
	//---------------------------------------------------------------------------------------//
	// PARSE HIGH SCORE
	//---------------------------------------------------------------------------------------//
	public static void HSTextParser(string text)
    {
        string temp = string.Empty;
        int stage = 0;
        int count = 0;
		
		highScoreData.Clear();
        highScoreData.Add(new HighScoreData());
		
        for(int i =0; i < text.Length; i++)
        {
            if(stage == 0)
            {
                if(text[i] != '.')
                {
                    temp = string.Concat(temp,text[i]);
                }
            }
            if(stage == 1)
            {
                if(text[i] != ',')
                {
                    temp = string.Concat(temp,text[i]);
                }
            }
            if (text[i] == '.')
            {
                highScoreData[count]._user = temp;
                stage = 1;
                temp = string.Empty;
            }
            if (text[i] == ',')
            {
                highScoreData[count]._score = int.Parse(temp);
                temp = string.Empty;
                highScoreData.Add(new HighScoreData());
                count++;
                stage = 0;
            }
        }
		
		// Removes the trailing placeholder. If the text does not end with ',', this drops the last
		// user's row instead, and empty text leaves the list empty.
		highScoreData.RemoveAt(highScoreData.Count - 1);
    }
	
	
	//---------------------------------------------------------------------------------------//
	// LOGIN FUNCTIONS
	//---------------------------------------------------------------------------------------//
	
	public static bool isLoggedIn()
	{
		if(LoggedUser != string.Empty)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Login chains into GetFriends, FindChallenges and GetTapCoins, which then run at the same
	/// time and all write feedback.
	/// </summary>
	public static void LoginUser (string user, string password)
	{
		instance.StartCoroutine(Login(user, password));
	}
	
	static IEnumerator Login (string user, string password)
	{
		connectionStatus = "Checking Login";
		
		WWWForm form = new WWWForm();
		form.AddField ("username", user);
		form.AddField ("password", password);
		
		WWW w = new WWW("http://www.game-server.example/checkLogin.php", form);
		yield return w;
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			LoginFeedback = w.text;
			// Any reply without "Wrong" counts as success. On a network error, connectionStatus
			// stays "Checking Login".
			if(!LoginFeedback.Contains("Wrong"))
			{
				PlayerPrefs.SetString("Tap_2_Connect_Gender", LoginFeedback);
				connectionStatus = "Login Successful";
				LoggedUser = user;
				// GetFriends reads the name from the Tap_2_Connect_User pref, not from the user
				// just logged in, so that pref must already hold it.
				GetFriends();
				FindChallenges("Long Run");
				GetTapCoins();
			}
			else
			{
				connectionStatus = "Login Failed";
			}
		}
		w.Dispose();
	}
	
	public static string CreateURL = "http://www.game-server.example/newUser.php";
	
	public static void CreateUser (string user, string pass, string gender)
	{
		instance.StartCoroutine(Create(user, pass, gender));
	}
	
	static IEnumerator Create (string user, string pass, string gender)
	{
		connectionStatus = "Creating User";
		
		WWWForm form = new WWWForm();
		form.AddField ("username", user);
		form.AddField ("password", pass);
		form.AddField ("gender", gender);
		
		WWW w = new WWW(CreateURL, form);
		yield return w;
		if (w.error != null)
		{
			print (w.error);
			connectionStatus = "Error Creating User";
		}
		else if(w.text == "Username Taken")
		{
			connectionStatus = "User Taken";
		}
		else
		{
			connectionStatus = "Creating User Successful";
		}
		w.Dispose();
	}
	
	
	
	//---------------------------------------------------------------------------------------//
	// SEARCH FUNCTIONS
	//---------------------------------------------------------------------------------------//
	public static string searchURL = "http://www.game-server.example/searchFriend.php";
	
	public static void SearchUsers (string user)
	{
		instance.StartCoroutine (searchUsers(user));
	}
	
	static IEnumerator searchUsers (string user)
	{
		// Cleared before the request, so the list stays empty while waiting and after an error.
		friendsSearch.Clear();
		
		WWWForm form = new WWWForm();
		form.AddField ("searchName", user);
		
		WWW w = new WWW(searchURL, form);
		yield return w;
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			// A single-space reply means no matches.
			if(w.text != " ")
			{
				onlineFriends = System.Text.RegularExpressions.Regex.Split(w.text, ",");
				foreach(string s in onlineFriends)
				{
					// Only the search result is upper-cased, so the stored user name must already
					// be upper-case to be filtered out.
					if(s.ToUpper() != PlayerPrefs.GetString("Tap_2_Connect_User"))
					{
						Debug.Log ("ADDING - " + s);
						friendsSearch.Add(s);
					}
				}
				// Drops the last item, e.g. "ANN,BOB," splits to ANN, BOB and an empty string, and
				// the empty string is removed.
				friendsSearch.RemoveAt(friendsSearch.Count - 1);
			}
		}
		w.Dispose();
	}
	
	
	
	//---------------------------------------------------------------------------------------//
	// LEADERBOARD FUNCTIONS
	//---------------------------------------------------------------------------------------//
	
	public static void GetHighScore(int level)
	{
		instance.StartCoroutine(GetHighScoreI(level));
	}
	
	public static void SetHighScore(string user, int score)
	{
		instance.StartCoroutine(SetHighScoreI(user, score));
	}
	
	static IEnumerator GetHighScoreI (int levelNum)
	{
		WWWForm www = new WWWForm();
		www.AddField ("level", levelNum);
		
		WWW w = new WWW("http://www.game-server.example/getHighScore.php", www);
		yield return w;
		if (w.error == null)
		{
			// Replaces highScoreData only on success; after an error the previous rows remain.
			HSTextParser(w.text);
			print (w.text);
		}
		else
		{
			print (w.error);
		}	
	}
	
	static IEnumerator SetHighScoreI (string user, int score)
	{
		WWWForm www = new WWWForm();
		www.AddField("username", user);
		www.AddField("score", score);
		
		WWW w = new WWW("http://www.game-server.example/setHighScore.php", www);
		yield return w;
		if (w.error == null)
		{
			print (w.text);
		}
		else
		{
			print (w.error);
		}
	}
	
	
	//---------------------------------------------------------------------------------------//
	// TAPCOIN
	//---------------------------------------------------------------------------------------//
	public static void SetTapCoins ()
	{
		instance.StartCoroutine(SetCoins());
	}
	
	static IEnumerator SetCoins ()
	{
		// The value is cached locally before posting, so the local balance stays changed even if
		// the post fails.
		tapCoins = MainMenu3.TapCoins;
		PlayerPrefs.SetInt("Long_Run_TapCoins", tapCoins);
		WWWForm form = new WWWForm();
		form.AddField ("username", LoggedUser);
		form.AddField ("tapCoins", tapCoins);
		
		WWW w = new WWW("http://www.game-server.example/setTapCoins.php", form);
		yield return w;
		if (w.error != null)
		{
			print ("Error sending message");
		}
	}
	
	public static void GetTapCoins ()
	{
		instance.StartCoroutine(GetCoins());
	}
	
	static IEnumerator GetCoins ()
	{
		WWWForm form = new WWWForm();
		form.AddField ("username", LoggedUser);
		
		WWW w = new WWW("http://www.game-server.example/getTapCoins.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			// int.Parse throws if the reply is not a plain integer, and loggingIn then stays true.
			tapCoins = int.Parse(feedback);
			MainMenu3.TapCoins = tapCoins;
			PlayerPrefs.SetInt("Long_Run_TapCoins", tapCoins);
			loggingIn=false;
		}
	}
	//---------------------------------------------------------------------------------------//
	// FRIENDS & CHAT
	//---------------------------------------------------------------------------------------//
	public static void Activate ()
	{
		tapEnable = true;
	}
	
	public static void AddFriend (string friend)
	{
		// Only AddFriend upper-cases the friend name. RemoveFriend sends the same request with
		// block false, leaving the name as given.
		instance.StartCoroutine(ChangeFriends(PlayerPrefs.GetString("Tap_2_Connect_User").ToUpper(), friend.ToUpper(), false));
	}
	
	public static void RemoveFriend (string friend)
	{
		instance.StartCoroutine(ChangeFriends(PlayerPrefs.GetString("Tap_2_Connect_User").ToUpper(), friend, false));
	}
	
	public static void BlockUser(string friend)
	{
		instance.StartCoroutine(ChangeFriends(PlayerPrefs.GetString("Tap_2_Connect_User").ToUpper(), friend, true));
	}
	
	public static void GetFriends()
	{
		instance.StartCoroutine(CheckFriends(PlayerPrefs.GetString("Tap_2_Connect_User")));
	}
	
	static IEnumerator CheckFriends(string user)
	{
		connectionStatus = "Getting Friends";
		WWWForm www = new WWWForm();
		www.AddField("username", user);
		
		WWW w = new WWW("http://www.game-server.example/friendsList.php",www);
		yield return w;
		if (w.error == null)
		{
			// The reply is cached for Start before the comparison below, so the cache always holds
			// the latest reply.
			feedback = w.text;
			
			PlayerPrefs.SetString("Tap2Connect_Friends", feedback);
			
			if(feedback != friendText)
			{
				allFriends.Clear();
				allFriends2.Clear();
				blockFriends.Clear();
				
				friendText = w.text;
				
				string[] temps = System.Text.RegularExpressions.Regex.Split(feedback, "-");
				
				friendRequests = System.Text.RegularExpressions.Regex.Split(temps[0], ",");
				friends = System.Text.RegularExpressions.Regex.Split(temps[1], ",");
				blockedUsers = System.Text.RegularExpressions.Regex.Split(temps[2], ",");
				
				foreach(string s2 in friends)
				{
					if(s2 != string.Empty)
					{
						allFriends.Add(s2);	
						allFriends2.Add(new Friend("-1", s2, 2));
					}
				}
				
				foreach(string s1 in friendRequests)
				{
					if(s1.Contains("Waiting"))
					{
						string temp = s1.Replace(" (Waiting for other user to accept)", string.Empty);
						allFriends.Add(temp);
						allFriends2.Add(new Friend("-1", temp, 0));
					}
					if(s1.Contains("Pending"))
					{
						string temp = s1.Replace(" (Pending)", string.Empty);
						allFriends.Add(temp);
						allFriends2.Add(new Friend("-1", temp, 1));
					}
				}
				
				foreach(string s3 in blockedUsers)
				{
					if(s3.Contains("Blocked"))
					{
						string temp = s3.Replace(" (Blocked)", string.Empty);
						allFriends.Add(temp);
						allFriends2.Add(new Friend("-1", temp, 3));
					}
					else if(s3!="\t\t")
					{
						allFriends2.Add(new Friend("-1", s3, 4));
						allFriends.Add(s3);
						blockFriends.Add(s3);
					}
				}
			}
			
			// Reported as success even when the lists were left unchanged because the text matched
			// friendText.
			connectionStatus = "Got Friends";
			MainMenu3.checkedFriends = true;
		}
		else
		{
			connectionStatus = "Error Getting Friends";
			print (w.error);
		}
	}
	
	static IEnumerator ChangeFriends(string user, string friend, bool block)
	{
		WWWForm www = new WWWForm();
		www.AddField("user1", user);
		www.AddField("user2", friend);
		// bool.ToString sends "True" or "False".
		www.AddField("block", block.ToString());
		
		WWW w = new WWW("http://www.game-server.example/addRelationship.php",www);
		yield return w;
		feedback = w.text;
		if (w.error == null)
		{
			print (feedback);			
			// Refetches the list so the relationship change shows up locally.
			GetFriends();
		}
	}
	
	/// <summary>
	/// friendID is a position in allFriends2, so it must still name the same friend when the reply
	/// arrives; a list rebuild in between would move it.
	/// </summary>
	static IEnumerator GetID (string friend, int friendID)
	{
		WWWForm form = new WWWForm();
		form.AddField ("username", LoggedUser);
		form.AddField ("username2", friend);
		
		WWW w = new WWW("http://www.game-server.example/getRelationshipID.php", form);
		yield return w;
		feedback = w.text;
		if (w.error == null)
		{
			allFriends2[friendID].SetID(feedback);
			instance.StartCoroutine(GetChat(allFriends2[friendID].GetID(), friendID));
		}
	}
	
	static IEnumerator GetChat (string chatID2, int friendID)
	{
		WWWForm form = new WWWForm();
		form.AddField ("ID", chatID2);
		
		WWW w = new WWW("http://www.game-server.example/getChat.php", form);
		yield return w;
		feedback = w.text;
		if (w.error == null)
		{
			// A reply equal to this fixed marker string is left unparsed, and no messages are
			// added.
			if(feedback != "231291220310")
			{
				// One token separates messages and another separates sender, text and time inside
				// a message. The last split element is never read, and the loop starts at the
				// stored count, so only new messages are appended.
				string[] temps = System.Text.RegularExpressions.Regex.Split(feedback, "220310");
				for(int i = allFriends2[friendID].messages.Count; i < temps.Length-1; i++)
				{
					string[] temps2 = System.Text.RegularExpressions.Regex.Split(temps[i], "231291");
					
					if(temps2[0] != string.Empty)
					{
						Debug.Log (temps2[2][0]);
						tempDate = string.Empty;
						// Keeps characters from index 11 up to the fourth from the end; e.g. a
						// 22-character field keeps indices 11 through 18.
						for(int j=0; j<temps2[2].Length; j++)
						{
							if(j>10 && j<(temps2[2].Length-3))
							{
								tempDate += temps2[2][j];
							}
						}
						// Set from the count before the add, e.g. 3 stored messages give a y
						// offset of 279.
						friendChatScroll = new Vector2(0,((allFriends2[friendID].messages.Count)*93));
						allFriends2[friendID].messages.Add(new ChatMessage(temps2[0],temps2[1], tempDate));
					}
				}
			}
		}
		else
		{
			// A network error starts the same request again at once, with no delay or limit.
			instance.StartCoroutine(GetChat(chatID2, friendID));
		}
		checkMessages = false;
		UpdateChatTimer = 0;
	}
	
	static IEnumerator SendMessages(string id, string message)
	{
		WWWForm form = new WWWForm();
		form.AddField ("ID", id);
		form.AddField ("user", LoggedUser);
		form.AddField ("message", message);
		
		WWW w = new WWW("http://www.game-server.example/sendChat.php", form);
		yield return w;
		feedback = w.text;
		if (w.error != null)
		{
			print ("Error sending message");
		}
		else
		{
			chatMessage = string.Empty;
			// Reloads the chat at selectedFriendID, so id must belong to the friend that is
			// currently selected.
			instance.StartCoroutine(GetChat(id, selectedFriendID));
		}
	}
}
