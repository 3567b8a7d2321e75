// Stand-in for the game's four web servers (game server, stats server, high-score server and the
// studio's site): one small app that keeps everything in memory and answers in the text formats the
// scripts parse. The game reaches it through http_proxy; the paths of the four hosts do not clash,
// so it answers by path alone. Settings: --urls (default http://127.0.0.1:8080), CURRENT_VERSION.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public class GameServer
{
    class Challenge { public int id, score, status; public string user, challenger, game; }

    readonly object gate = new object();
    readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    readonly HashSet<Tuple<string, string>> requests = new HashSet<Tuple<string, string>>();
    readonly HashSet<Tuple<string, string>> blocks = new HashSet<Tuple<string, string>>();
    readonly List<Challenge> challenges = new List<Challenge>();
    readonly Dictionary<string, int> highScores = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, int> coins = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
    readonly Dictionary<string, string> stats = new Dictionary<string, string>();
    public readonly List<string> submitted = new List<string>();
    int nextChallenge = 1;

    /// <summary>While set, every request fails as an unreachable server's would (503).</summary>
    public bool down;

    /// <summary>The version the studio's site reports as current.</summary>
    public string currentVersion = Environment.GetEnvironmentVariable("CURRENT_VERSION") ?? "1.0";

    public static int Main(string[] args)
    {
        WebApplication app = new GameServer().Build(args);
        if (!args.Contains("--urls")) app.Urls.Add("http://127.0.0.1:8080");
        app.Run();
        return 0;
    }

    public WebApplication Build(string[] args)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        app.Run(Answer);
        return app;
    }

    async Task Answer(HttpContext context)
    {
        Dictionary<string, string> f = new Dictionary<string, string>();
        if (context.Request.HasFormContentType)
            foreach (KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> kv in await context.Request.ReadFormAsync()) f[kv.Key] = kv.Value.ToString();
        string reply = null;
        if (!down) lock (gate) reply = Reply(context.Request.Path.Value.TrimStart('/'), f);
        if (reply == null) context.Response.StatusCode = down ? 503 : 404;
        else await context.Response.WriteAsync(reply);
    }

    /// <summary>Forgets everything, as a newly started server.</summary>
    public void Clear()
    {
        lock (gate)
        {
            users.Clear(); requests.Clear(); blocks.Clear(); challenges.Clear(); highScores.Clear(); coins.Clear();
            prefs.Clear(); stats.Clear(); submitted.Clear(); down = false;
        }
    }

    static string Get(Dictionary<string, string> f, string key) { string v; return f.TryGetValue(key, out v) ? v : ""; }

    string Reply(string path, Dictionary<string, string> f)
    {
        switch (path)
        {
            case "newUser.php":
                if (users.ContainsKey(Get(f, "username"))) return "Username Taken";
                users[Get(f, "username")] = new[] { Get(f, "password"), Get(f, "gender") };
                return "User Created";
            case "checkLogin.php":
                string[] user;
                if (!users.TryGetValue(Get(f, "username"), out user) || user[0] != Get(f, "password")) return "Wrong username or password";
                return user[1];
            case "friendsList.php": return Friends(Get(f, "username").ToUpper());
            case "addRelationship.php":
                Tuple<string, string> pair = Tuple.Create(Get(f, "user1").ToUpper(), Get(f, "user2").ToUpper());
                if (Get(f, "block") == "True") blocks.Add(pair);
                else if (!requests.Remove(pair)) requests.Add(pair);
                return "Relationship changed";
            case "searchFriend.php":
                string[] found = users.Keys.Where(u => u.IndexOf(Get(f, "searchName"), StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
                return found.Length == 0 ? " " : string.Concat(found.Select(u => u + ","));
            case "AddChallenge.php":
                challenges.Add(new Challenge { id = nextChallenge++, user = Get(f, "user"), challenger = Get(f, "challengeUser"), game = Get(f, "game"),
                    score = Number(Get(f, "score")), status = Number(Get(f, "status")) });
                return "Challenge added";
            case "RemoveChallenge.php":
                challenges.RemoveAll(c => c.id == Number(Get(f, "id")));
                return "Challenge removed";
            case "UpdateChallenge.php":
                foreach (Challenge c in challenges.Where(c => c.id == Number(Get(f, "challengeID")))) c.status = Number(Get(f, "status"));
                return "Challenge updated";
            case "GetChallenges.php":
                IEnumerable<string> mine = challenges.Where(c => string.Equals(c.user, Get(f, "user"), StringComparison.OrdinalIgnoreCase) && c.game == Get(f, "game"))
                    .Select(c => c.id + "/" + c.challenger + "/" + c.status + "/" + c.score);
                // the client drops the last two characters of a reply that holds any
                return mine.Any() ? string.Join(",", mine) + ",\n" : "";
            case "setHighScore.php":
                int best;
                highScores.TryGetValue(Get(f, "username"), out best);
                highScores[Get(f, "username")] = Math.Max(best, Number(Get(f, "score")));
                return "High score set";
            case "getHighScore.php":
                return string.Concat(highScores.OrderByDescending(h => h.Value).Select(h => h.Key + "." + h.Value + ","));
            case "setTapCoins.php":
                coins[Get(f, "username")] = Number(Get(f, "tapCoins"));
                return "Coins set";
            case "getTapCoins.php":
                int have;
                coins.TryGetValue(Get(f, "username"), out have);
                return have.ToString(CultureInfo.InvariantCulture);
            case "setPref.php": prefs[Get(f, "key")] = Get(f, "value"); return Get(f, "value");
            case "getPref.php": string value; return prefs.TryGetValue(Get(f, "key"), out value) ? value : "";
            case "deletePref.php": prefs.Remove(Get(f, "key")); return "Deleted";
            case "AddStat.php": stats[Get(f, "devID")] = Get(f, "stats"); return "Stats added";
            case "GetStats.php": return stats.Count + "?" + string.Concat(stats.Select(s => s.Key + "|" + s.Value + ","));
            case "AddHighScore.php":
                submitted.Add(Get(f, "Name") + "/" + Get(f, "Email") + "/" + Get(f, "Score"));
                return "High score submitted";
            case "currentVersion.txt": return currentVersion;
            case "getAllUsers.php": return string.Join(",", users.Keys);
            default: return null;
        }
    }

    static int Number(string s) { int n; return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0; }

    /// <summary>"requests-friends-blocked": a request both ways is a friendship; an empty blocked part is "\t\t".</summary>
    string Friends(string me)
    {
        List<string> pending = new List<string>(), friends = new List<string>(), blocked = new List<string>();
        foreach (Tuple<string, string> r in requests)
        {
            if (r.Item1 == me && requests.Contains(Tuple.Create(r.Item2, me))) friends.Add(r.Item2);
            else if (r.Item1 == me) pending.Add(r.Item2 + " (Waiting for other user to accept)");
            else if (r.Item2 == me && !requests.Contains(Tuple.Create(me, r.Item1))) pending.Add(r.Item1 + " (Pending)");
        }
        foreach (Tuple<string, string> b in blocks)
        {
            if (b.Item1 == me) blocked.Add(b.Item2 + " (Blocked)");
            else if (b.Item2 == me) blocked.Add(b.Item1);
        }
        return string.Join(",", pending) + "-" + string.Join(",", friends) + "-" + (blocked.Count == 0 ? "\t\t" : string.Join(",", blocked));
    }
}
