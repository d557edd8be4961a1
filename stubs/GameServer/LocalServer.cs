// Stand-in for the game's lobby server and the level-editor server: one HttpListener on 127.0.0.1 answers /cop/rest/ (lobby) and /editor/ (levels) from what it was sent, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
    public class LocalServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly object sync = new object();
        readonly Random random = new Random();
        int lastId;
        readonly Dictionary<string, LobbyUser> users = new Dictionary<string, LobbyUser>();
        public readonly List<EditorLevel> Levels = new List<EditorLevel>();
        // While set, pings answer the error ServerOverloaded.
        public bool Overloaded;
        // Sent with every ping answer when not 0.
        public int StatisticsLevel;

        public LocalServer(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Loop);
        }

        public void Stop() => listener.Close();

        // A bonus (a BonusKind name) for the user's next ping.
        public void QueueBonus(string user, string bonusKind)
        {
            lock (sync) User(user).Bonuses.Add(bonusKind);
        }

        // A gift (type: a GiftType name) for the user's next ping.
        public void QueueGift(string user, string type, string from, string message)
        {
            lock (sync) User(user).Gifts.Add(new JsonObject { ["type"] = type, ["from"] = from, ["message"] = message });
        }

        // The save text the user last stored, "" when none.
        public string GetSave(string user)
        {
            lock (sync) return User(user).Save;
        }

        LobbyUser User(string user)
        {
            if (!users.TryGetValue(user ?? "", out var u)) users[user ?? ""] = u = new LobbyUser();
            return u;
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await listener.GetContextAsync(); } catch { return; }
                string answer;
                c.Response.StatusCode = 200;
                try
                {
                    var form = HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
                    var path = c.Request.Url.AbsolutePath;
                    lock (sync)
                        answer = path.StartsWith("/cop/rest/") ? Lobby(JsonNode.Parse(form["data"]).AsObject())
                            : path.StartsWith("/editor/") ? Editor(c.Request.QueryString, form) : null;
                    if (answer == null)
                    {
                        c.Response.StatusCode = 404;
                        answer = "Not found";
                    }
                }
                catch (Exception e)
                {
                    c.Response.StatusCode = 500;
                    answer = e.Message;
                }
                c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
                c.Response.Close();
            }
        }

        string Lobby(JsonObject r)
        {
            var u = User((string)r["user"]);
            switch ((string)r["action"])
            {
                case "ping":
                    if (Overloaded) return "error:ServerOverloaded";
                    if (u.Bonuses.Count == 0 && u.Gifts.Count == 0 && StatisticsLevel == 0) return "";
                    var p = new JsonObject
                    {
                        ["bonuses"] = new JsonArray(u.Bonuses.Select(b => JsonValue.Create(b)).ToArray()),
                        ["sl"] = StatisticsLevel,
                        ["gifts"] = new JsonArray(u.Gifts.ToArray()),
                    };
                    u.Bonuses.Clear();
                    u.Gifts.Clear();
                    return p.ToJsonString();
                case "loadSave":
                    return u.Save;
                case "save":
                    u.Save = (string)r["save"];
                    foreach (var campaign in r["levels"]["levels"].AsObject())
                        foreach (var s in campaign.Value["levelScores"].AsObject())
                            Record(u, campaign.Key, int.Parse(s.Key), (int)s.Value);
                    return "ok";
                case "lastLevel":
                    if ((bool)r["completed"]) Record(u, (string)r["campaign"], (int)r["level"], (int)r["scores"]);
                    return "ok";
                case "friendInfo":
                    return new JsonObject { ["campaigns"] = new JsonObject { ["levels"] = u.Levels.DeepClone() } }.ToJsonString();
            }
            return "error:UnknownAction";
        }

        static void Record(LobbyUser u, string campaign, int level, int score)
        {
            var c = (u.Levels[campaign] ??= new JsonObject { ["levelScores"] = new JsonObject(), ["lastLevel"] = 0 }).AsObject();
            var scores = c["levelScores"].AsObject();
            var key = level.ToString();
            scores[key] = Math.Max(score, scores[key] == null ? 0 : (int)scores[key]);
            c["lastLevel"] = Math.Max(level, (int)c["lastLevel"]);
        }

        string Editor(NameValueCollection q, NameValueCollection form)
        {
            string game = q["game"], action = q["action"];
            if (action == "publish")
            {
                var level = new EditorLevel { Game = game, Text = form["level"] };
                level.Id = level.Text.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("id="))?.Substring(3) ?? "";
                if (level.Id == "")
                {
                    // A new level gets its uid here: the text's "id=" line carries it.
                    level.Id = "L" + ++lastId;
                    level.Text = "id=" + level.Id + "\n" + string.Join("\n", level.Text.Split('\n').Where(l => !l.StartsWith("id=")));
                }
                Levels.RemoveAll(l => l.Game == game && l.Id == level.Id);
                Levels.Add(level);
                return level.Id;
            }
            if (action == "getRandomChecked" || action == "getRandomUnchecked")
            {
                var open = Levels.Where(l => l.Game == game && !l.Banned && l.Checked == (action == "getRandomChecked")).ToList();
                return open.Count == 0 ? "" : open[random.Next(open.Count)].Text;
            }
            var found = Levels.FirstOrDefault(l => l.Game == game && l.Id == q["uid"]);
            if (found == null) return null;
            switch (action)
            {
                case "markAsChecked": found.Checked = true; break;
                case "markAsBanned": found.Banned = true; break;
                case "rateAsChecked": found.CheckVotes++; break;
                case "rateAsBanned": found.BanVotes++; break;
                case "rate": found.Ratings.Add(int.Parse(q["rating"])); break;
                default: return null;
            }
            return "ok";
        }
    }
}
