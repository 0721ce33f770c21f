// Replacement for the event's JSON-RPC API server (Api.asmx/TechSummit2016) and for Microsoft
// Graph's /v1.0/me, which cannot be reached here. Its state is read from data.json at start and
// changes live in memory until it stops.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace PelsaRix.Server
{
    public sealed class EventServer : IDisposable
    {
        const int Sent = 2, None = 3;

        private readonly HttpListener listener = new HttpListener();
        private readonly object state = new object();
        private readonly JsonArray registrants, sessions, questions, choices;
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, HashSet<string>> participants = new Dictionary<string, HashSet<string>>();
        private readonly Dictionary<string, HashSet<string>> admissions = new Dictionary<string, HashSet<string>>();
        private readonly HashSet<string> answered = new HashSet<string>();

        /// <summary>Every answer received, as sent.</summary>
        public List<JsonObject> Answers { get; } = new List<JsonObject>();

        /// <summary>Listens on the given address, e.g. http://127.0.0.1:5080, with the data of the given file.</summary>
        public EventServer(string url, string dataPath)
        {
            var data = JsonNode.Parse(File.ReadAllText(dataPath));
            registrants = data["registrants"].AsArray();
            sessions = data["sessions"].AsArray();
            questions = data["questions"].AsArray();
            choices = data["choices"].AsArray();
            foreach (var registrant in registrants)
            {
                var id = (string)registrant["Info"]["RegistersID"];
                participants[id] = registrant["Participate"].AsArray().Select(s => (string)s).ToHashSet();
                admissions[id] = registrant["Admission"].AsArray().Select(s => (string)s).ToHashSet();
            }
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            string reply;
            if (request.HttpMethod == "GET" && path == "/v1.0/me")
            {
                reply = Me(request.Headers["Authorization"]);
                if (reply == null)
                {
                    // A missing or unreadable token gives a 401 with an empty body here, whereas
                    // Graph answers a 401 with a JSON error object in its body.
                    context.Response.StatusCode = 401;
                    return;
                }
            }
            else if (request.HttpMethod == "POST" && path == "/Api.asmx/TechSummit2016")
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var envelope = JsonNode.Parse(body);
                JsonObject result;
                lock (state)
                {
                    result = Call((string)envelope["Method"], (string)envelope["AccessToken"], envelope["Params"]?[0]?.AsObject() ?? new JsonObject());
                }
                reply = new JsonObject { ["JsonRPC"] = "2.0", ["Id"] = (string)envelope["Id"], ["Result"] = new JsonArray(result) }.ToJsonString();
            }
            else
            {
                context.Response.StatusCode = 404;
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Graph's profile: the account id that the sign-in stand-in put in the token.</summary>
        private static string Me(string authorization)
        {
            // The word before the first space is dropped and never checked, so any scheme passes,
            // not only the Bearer that Graph requires. The rest is read as base64 text, while
            // Graph accepts only a valid OAuth access token issued by the Microsoft identity
            // platform.
            var token = authorization?.Split(' ', 2).ElementAtOrDefault(1);
            if (string.IsNullOrWhiteSpace(token))
            {
                return null;
            }
            try
            {
                // The reply carries only an "id" property set to the decoded token text. Graph's
                // /v1.0/me returns the user's profile with properties such as displayName, mail
                // and userPrincipalName, and its id is the user's directory object id. Query
                // options such as $select are ignored here because only the path is matched,
                // unlike Graph, which honours them.
                return new JsonObject { ["id"] = Encoding.UTF8.GetString(Convert.FromBase64String(token)) }.ToJsonString();
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static JsonObject Ok(JsonObject result = null)
        {
            result = result ?? new JsonObject();
            result["Status"] = "1";
            return result;
        }

        private static JsonObject Error(string code, string message) => new JsonObject
        {
            ["Status"] = "0",
            ["ErrorInfo"] = new JsonArray(new JsonObject { ["Code"] = code, ["Message"] = message })
        };

        private JsonObject Call(string method, string token, JsonObject p)
        {
            if (method == "Login")
            {
                var registrant = registrants.FirstOrDefault(r => (string)r["MsAccount"] == (string)p["MsAcountId"]);
                if (registrant == null)
                {
                    return Error("E002001", "Registrant not found.");
                }
                var newToken = Guid.NewGuid().ToString("N");
                var id = (string)registrant["Info"]["RegistersID"];
                tokens[newToken] = id;
                return Ok(new JsonObject { ["Token"] = newToken, ["RegistersID"] = id });
            }
            if (token == null || !tokens.TryGetValue(token, out var user))
            {
                return Error("E001001", "Invalid access token.");
            }
            switch (method)
            {
                case "Logout":
                    tokens.Remove(token);
                    return Ok();
                case "GetRegisterInfo":
                    var info = Registrant((string)p["RegistersID"]);
                    if (info == null)
                    {
                        return Error("E003001", "No data.");
                    }
                    var result = Ok(info["Info"].DeepClone().AsObject());
                    result["NyukinFlag"] = (string)info["NyukinFlag"];
                    return result;
                case "GetSessionInfo":
                    return Ok(new JsonObject { ["SessionList"] = sessions.DeepClone() });
                case "GetParticipateSession":
                    var joined = Joined((string)p["RegistersID"]);
                    if (joined.Count == 0)
                    {
                        return Error("E003001", "No data.");
                    }
                    return Ok(new JsonObject { ["SessionList"] = new JsonArray(joined.Select(Key).ToArray()) });
                case "AddParticipateSession":
                    return Participate((string)p["RegistersID"], p["SessionList"].AsArray(), true);
                case "DeleteParticipateSession":
                    return Participate((string)p["RegistersID"], p["SessionList"].AsArray(), false);
                case "GetSessionEntrantsNum":
                    var listed = p["SessionList"]?.AsArray().Select(s => (string)s["SessionID"]).ToList() ?? new List<string>();
                    var counts = sessions.Where(s => listed.Count == 0 || listed.Contains((string)s["SessionID"]))
                        .Select(s => { var key = Key(s); key["EntrantsNum"] = Entrants((string)s["SessionID"]); return (JsonNode)key; });
                    return Ok(new JsonObject { ["SessionList"] = new JsonArray(counts.ToArray()) });
                case "AddSessionAdmission":
                    Attended((string)p["RegistersID"]).Add((string)p["SessionID"]);
                    return Ok();
                case "GetSessionAdmission":
                    return Ok(new JsonObject { ["TheDayStatus"] = answered.Contains(p["RegistersID"] + "/" + p["SessionID"]) ? Sent : None });
                case "GetEnquete":
                    return Enquete((string)p["RegistersID"]);
                case "InsertAnswer":
                    foreach (var answer in p["AnswerList"].AsArray())
                    {
                        Answers.Add(answer.DeepClone().AsObject());
                        answered.Add(user + "/" + answer["SessionID"]);
                    }
                    return Ok();
                default:
                    return Error("E001002", "Unknown method.");
            }
        }

        private JsonNode Registrant(string id) => registrants.FirstOrDefault(r => (string)r["Info"]["RegistersID"] == id);

        private HashSet<string> Joined(string id) => participants.TryGetValue(id ?? "", out var set) ? set : new HashSet<string>();

        private HashSet<string> Attended(string id) => admissions.TryGetValue(id ?? "", out var set) ? set : admissions[id ?? ""] = new HashSet<string>();

        private int Entrants(string sessionId) => participants.Values.Count(set => set.Contains(sessionId));

        private JsonObject Key(string sessionId) => Key(sessions.First(s => (string)s["SessionID"] == sessionId));

        private static JsonObject Key(JsonNode session) => new JsonObject { ["HallID"] = (string)session["HallID"], ["SessionID"] = (string)session["SessionID"] };

        /// <summary>Joins or leaves sessions; a session whose participants reach its Stock refuses another.</summary>
        private JsonObject Participate(string id, JsonArray list, bool join)
        {
            if (Registrant(id) == null)
            {
                return Error("E003001", "No data.");
            }
            if (!participants.TryGetValue(id, out var joined))
            {
                participants[id] = joined = new HashSet<string>();
            }
            foreach (var item in list)
            {
                var sessionId = (string)item["SessionID"];
                var session = sessions.FirstOrDefault(s => (string)s["SessionID"] == sessionId);
                if (session == null)
                {
                    return Error("E003001", "No data.");
                }
                if (join && !joined.Contains(sessionId) && Entrants(sessionId) >= (int)session["Stock"])
                {
                    return Error("E004001", "The session is full.");
                }
            }
            foreach (var item in list)
            {
                if (join)
                {
                    joined.Add((string)item["SessionID"]);
                }
                else
                {
                    joined.Remove((string)item["SessionID"]);
                }
            }
            return Ok();
        }

        /// <summary>The surveys of the sessions a registrant attended and of the whole event ("-1").</summary>
        private JsonObject Enquete(string id)
        {
            var surveyed = Attended(id).Append("-1").ToList();
            var admissionList = surveyed.Select(sessionId =>
            {
                var session = sessionId == "-1" ? new JsonObject { ["SessionID"] = "-1" } : Key(sessionId);
                session["TheDayStatus"] = answered.Contains(id + "/" + sessionId) ? Sent : None;
                return (JsonNode)session;
            });
            var questionList = questions.Where(q => surveyed.Contains((string)q["SessionID"])).ToList();
            var questionIds = questionList.Select(q => (string)q["QuestionID"]).ToHashSet();
            return Ok(new JsonObject
            {
                ["SessionAdmissionList"] = new JsonArray(admissionList.ToArray()),
                ["QuestionList"] = new JsonArray(questionList.Select(q => q.DeepClone()).ToArray()),
                ["AnswerList"] = new JsonArray(choices.Where(c => questionIds.Contains((string)c["QuestionID"])).Select(c => c.DeepClone()).ToArray())
            });
        }
    }
}
