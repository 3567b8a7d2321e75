/*
 * Posts forms to two server scripts from coroutines: one fetches a user's relationships and
 * formats them as text, and the other records a relationship, optionally a block, between two
 * users. Each successful reply is stored in feedback and printed. A failed request leaves every
 * field as it was.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class Friends : MonoBehaviour {
    string feedback;
    WWW www;
    WWW www2;
    string friendURL = "http://www.game-server.example/friendsList.php";
    string addFriendURL = "http://www.game-server.example/addRelationship.php";
    string user = "Username";
    string user2 = "Username";
    string user3 = "Username";


    string[] otherUsers;
    string[] friendRequests;
    string[] blocked;
    string output;
    bool blocking;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator CheckFriends()
    {
        WWWForm getFriends = new WWWForm();
        getFriends.AddField("username", user);

        www = new WWW(friendURL, getFriends);

        yield return www;

        if (www.error == null)
        {
            feedback = www.text;

            print(feedback);
            // The reply is split on dashes into requests, friends and blocked, in that order, and
            // then each part is split on commas. For example, a,b-c- gives requests a and b,
            // friend c, and one empty blocked entry.
            string[] temps = Regex.Split(feedback, "-");
            friendRequests = Regex.Split(temps[0], ",");
            otherUsers = Regex.Split(temps[1], ",");
            blocked = Regex.Split(temps[2], ",");

            // output is rebuilt from scratch on each successful reply, with one name per line
            // under each heading.
            output = "Friend Requests: \n";
            foreach (string s in friendRequests)
            {
                output += s + "\n";
            }
            output += "Friends: \n";
            foreach (string s in otherUsers)
            {
                output += s + "\n";
            }
            output += "Blocked: \n";
            foreach (string s in blocked)
            {
                output += s + "\n";
            }
        }
    }

    IEnumerator AddFriends()
    {
        WWWForm addFriends = new WWWForm();
        addFriends.AddField("user1", user2);
        addFriends.AddField("user2", user3);
        // bool.ToString sends the words True or False.
        addFriends.AddField("block", blocking.ToString());
        www2 = new WWW(addFriendURL, addFriends);
        yield return www2;

        if (www2.error == null)
        {
            feedback = www2.text;
            print(feedback);
        }
    }
}
