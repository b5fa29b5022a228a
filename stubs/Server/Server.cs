// Stand-in of the game's server: the SOAP web service Service1.asmx that the game's client Service1
// calls (players, scores, feedback, gift codes, mail, version, channels), the network time page that
// NetTime reads and the level update files that LevelDataDownloader fetches. A console program on
// 127.0.0.1, everything in memory; the gift codes (gifts.txt), a new player's mails (mails.txt), the
// version published for each platform (versions.txt) and the level files (levels/) lie beside it.
// The closed-test activation (WidgetCloseTest) is a licence check: this stand-in holds no activation
// code and refuses every one.
// Start: Server.exe [--port N] (default 9499; 0 picks a free port). Tests: new Server().Start(0), Stop().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using ClientUse;

public class Server
{
    const string Ns = "http://webservice.valmetix.com/";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

    class User { public int Id, Score; public string Name, Password, ThirdPart; public List<Hashtable> Mails = new List<Hashtable>(); }

    readonly HttpListener listener = new HttpListener();
    readonly string folder = AppDomain.CurrentDomain.BaseDirectory;
    readonly List<User> users = new List<User>();
    readonly HashSet<int> usedMails = new HashSet<int>();
    int nextMailId = 1;
    ArrayList gifts;
    public readonly List<string> Suggestions = new List<string>(), Channels = new List<string>();

    public static int Main(string[] args)
    {
        int port = args.Length == 2 && args[0] == "--port" ? int.Parse(args[1]) : 9499;
        Console.WriteLine("server on http://127.0.0.1:" + new Server().Start(port));
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>Starts answering on 127.0.0.1:port (0: a free port) and returns the port.</summary>
    public int Start(int port)
    {
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        gifts = TableParams.DecodeFromString2ArrayList_noEncypt(File.ReadAllText(Path.Combine(folder, "gifts.txt")));
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
        return port;
    }

    public void Stop()
    {
        listener.Close();
    }

    void Loop()
    {
        while (true)
        {
            HttpListenerContext c;
            try { c = listener.GetContext(); }
            catch (Exception) { return; }
            try
            {
                byte[] body = Answer(c.Request, c.Response);
                if (body == null)
                    c.Response.StatusCode = 404;
                else
                    c.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                c.Response.StatusCode = 500;
            }
            c.Response.Close();
        }
    }

    byte[] Answer(HttpListenerRequest req, HttpListenerResponse res)
    {
        string path = req.Url.AbsolutePath;
        if (req.HttpMethod == "POST" && path == "/Service1.asmx")
        {
            res.ContentType = "text/xml; charset=utf-8";
            return Encoding.UTF8.GetBytes(Soap11(req));
        }
        if (path == "/time.asp")
        {
            DateTime n = DateTime.Now;
            return Encoding.UTF8.GetBytes(string.Format("t0=new Date().getTime();nyear={0};nmonth={1};nday={2};nwday={3};nhrs={4};nmin={5};nsec={6};",
                n.Year, n.Month, n.Day, (int)n.DayOfWeek, n.Hour, n.Minute, n.Second));
        }
        string file = Path.Combine(folder, "levels", Path.GetFileName(path));
        return path.StartsWith("/levels/") && File.Exists(file) ? File.ReadAllBytes(file) : null;
    }

    /// <summary>A SOAP 1.1 call, document/literal wrapped: the operation named by SOAPAction, its arguments the wrapper's children.</summary>
    string Soap11(HttpListenerRequest req)
    {
        string op = req.Headers["SOAPAction"].Trim('"').Substring(Ns.Length);
        XElement call = XDocument.Load(req.InputStream).Root.Element(Soap + "Body").Element(XName.Get(op, Ns));
        Func<string, string> arg = name => (string)call.Element(XName.Get(name, Ns));
        object result = Call(op, arg);
        XElement response = new XElement(XName.Get(op + "Response", Ns));
        if (result != null)
            response.Add(new XElement(XName.Get(op + "Result", Ns), result));
        return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body", response))).ToString();
    }

    object Call(string op, Func<string, string> arg)
    {
        switch (op)
        {
            case "HelloWorld": return "Hello World";
            case "SubmitChannelInfo":
                Channels.Add(arg("channelName") + " " + arg("deviceUniqueIdentifier"));
                return 0;
            case "CheckVersion":
            {
                // The version published for the platform in versions.txt, read at each call.
                object version = TableParams.DecodeFromString_noEncypt(File.ReadAllText(Path.Combine(folder, "versions.txt")))[arg("platformName")];
                return version == null ? "" : TableParams.ToJson(new Hashtable { { "versionNum", version } });
            }
            case "Register": return Register(TableParams.DecodeFromString_Encypt(arg("str")));
            case "Login":
            {
                TableParams t = TableParams.DecodeFromString_Encypt(arg("str"));
                User u = users.Find(x => x.Name == (string)t["name"] && x.Password == (string)t["password"]);
                return u == null ? "" : TableParams.Encrypt(TableParams.ToJson(Row(u, true)));
            }
            case "DoSdkLogin":
            {
                TableParams t = TableParams.DecodeFromString_Encypt(arg("strSource"));
                if (string.IsNullOrEmpty((string)t["thirdPartID"]) || string.IsNullOrEmpty((string)t["thirdPartSDK"]))
                    return "";
                string thirdPart = t["thirdPartSDK"] + ":" + t["thirdPartID"];
                User u = users.Find(x => x.ThirdPart == thirdPart) ?? NewUser((string)t["name"], new Random().Next(100000, 1000000).ToString());
                u.ThirdPart = thirdPart;
                return TableParams.Encrypt(TableParams.ToJson(Row(u, true)));
            }
            case "GetRank": return Rank((int)TableParams.DecodeFromString_Encypt(arg("strSource"))["limit"]);
            case "ShowTable": return Rank(users.Count);
            case "UploadScore":
            {
                TableParams t = TableParams.DecodeFromString_Encypt(arg("strSource"));
                User u = Find(t);
                if (u == null)
                    return 1;
                u.Score = Math.Max(u.Score, Convert.ToInt32(t["score"]));
                return 0;
            }
            case "SubmitSuggestion":
            {
                TableParams t = TableParams.DecodeFromString_Encypt(arg("strSource"));
                User u = Find(t);
                if (u == null)
                    return 1;
                Suggestions.Add(u.Id + ": " + t["suggestion"]);
                return 0;
            }
            case "UseGiftCode": return UseGiftCode(arg("gameName"), arg("codeNo"), arg("justCheck") == "true");
            case "ReceiveMail":
            {
                User u = users.Find(x => x.Id.ToString() == arg("userID") && x.Password == arg("password"));
                if (u == null)
                    return "";
                return TableParams.ToJson(u.Mails.Where(m => !usedMails.Contains((int)m["id"])).Take(int.Parse(arg("limit"))).ToList());
            }
            case "HasUsedMails":
            {
                TableParams t = TableParams.DecodeFromString_Encypt(arg("strSource"));
                for (int i = 0; i < (int)t["count"]; i++)
                    usedMails.Add((int)t[i.ToString()]);
                return null;
            }
        }
        throw new ArgumentException("no operation " + op);
    }

    /// <summary>A new name gets an id above 0 and the mails of mails.txt; a taken name gives -1.</summary>
    int Register(TableParams t)
    {
        if (users.Exists(x => x.Name == (string)t["name"]))
            return -1;
        return NewUser((string)t["name"], (string)t["password"]).Id;
    }

    User NewUser(string name, string password)
    {
        User u = new User { Id = users.Count + 1, Name = name, Password = password };
        foreach (Hashtable m in TableParams.DecodeFromString2ArrayList_noEncypt(File.ReadAllText(Path.Combine(folder, "mails.txt"))))
        {
            m["id"] = nextMailId++;
            u.Mails.Add(m);
        }
        users.Add(u);
        return u;
    }

    /// <summary>The user whose id and password the table names, or null.</summary>
    User Find(TableParams t)
    {
        return users.Find(x => x.Id.ToString() == Convert.ToString(t["id"]) && x.Password == Convert.ToString(t["password"]));
    }

    static Hashtable Row(User u, bool withPassword)
    {
        Hashtable row = new Hashtable { { "id", u.Id }, { "name", u.Name }, { "score", u.Score } };
        if (withPassword)
            row["password"] = u.Password;
        return row;
    }

    string Rank(int limit)
    {
        return TableParams.Encrypt(TableParams.ToJson(users.OrderByDescending(u => u.Score).Take(limit).Select(u => Row(u, false)).ToList()));
    }

    /// <summary>0 accepted (marked used unless justCheck), 1 used, 2 unknown, 3 a code of another game.</summary>
    int UseGiftCode(string gameName, string code, bool justCheck)
    {
        foreach (Hashtable g in gifts)
        {
            if ((string)g["code"] != code)
                continue;
            if ((string)g["game"] != gameName)
                return 3;
            if ((bool)g["used"])
                return 1;
            if (!justCheck)
                g["used"] = true;
            return 0;
        }
        return 2;
    }
}
