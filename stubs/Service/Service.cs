// Stand-in for the RenmeRia web service and the trade data service, which can't be reached here.
// An HttpListener serving both on one prefix; every answer is XML built from the CSV files in the
// data folder (users.csv, bonds.csv, prices.csv, trades.csv), read once at start. The program keeps the
// tokens it hands out in a file, so that, like the real service, it still knows them after a restart.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace RenmeRiaService
{
    public class Service
    {
        const string DateFormat = "MM/dd/yyyy";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        // The fields only premium users see; the add-in marks the same ones in Constants.bondFields.
        static readonly HashSet<string> PremiumFields = new HashSet<string> {
            "estimated_price", "estimated_price_type", "renmeria_estimated_price", "renmeria_estimated_price_type",
            "rich_cheap", "rich_cheap_percentage" };

        class Price { public DateTime Date; public string Value, Type; }
        class Trade { public DateTime Date; public string Time, Price, Yield, Amount, Type; }

        readonly HttpListener listener = new HttpListener();
        readonly List<string[]> users;                                       // name, password, email
        readonly Dictionary<string, Dictionary<string, string>> bonds;        // CUSIP -> field -> value
        readonly Dictionary<string, List<Price>> prices;                      // CUSIP -> history by date
        readonly Dictionary<string, List<Trade>> trades;                      // CUSIP -> trades
        readonly ConcurrentDictionary<string, string> tokens = new ConcurrentDictionary<string, string>();
        readonly string tokenFile;                                           // null: tokens last as long as this instance
        readonly ConcurrentDictionary<string, bool> premium = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public Service(string prefix, string dataDir, string tokenFile = null)
        {
            listener.Prefixes.Add(prefix);
            this.tokenFile = tokenFile;
            if (tokenFile != null && File.Exists(tokenFile))
                foreach (string[] pair in File.ReadAllLines(tokenFile).Select(l => l.Split(',')).Where(p => p.Length == 2))
                    tokens[pair[0]] = pair[1];
            users = ReadCsv(Path.Combine(dataDir, "users.csv")).Select(r => new[] { r["name"], r["password"], r["email"] }).ToList();
            bonds = ReadCsv(Path.Combine(dataDir, "bonds.csv")).ToDictionary(r => r["cusip"].ToUpperInvariant());
            prices = ReadCsv(Path.Combine(dataDir, "prices.csv"))
                .Select(r => new { Cusip = r["cusip"].ToUpperInvariant(), P = new Price { Date = ParseDate(r["date"]).Value, Value = r["price"], Type = r["price_type"] } })
                .GroupBy(x => x.Cusip).ToDictionary(g => g.Key, g => g.Select(x => x.P).OrderBy(p => p.Date).ToList());
            trades = ReadCsv(Path.Combine(dataDir, "trades.csv"))
                .Select(r => new { Cusip = r["cusip"].ToUpperInvariant(), T = new Trade { Date = ParseDate(r["date"]).Value, Time = r["time"], Price = r["price"], Yield = r["yield"], Amount = r["amount"], Type = r["type"] } })
                .GroupBy(x => x.Cusip).ToDictionary(g => g.Key, g => g.Select(x => x.T).ToList());
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        // Test-only: the user's next login reports user_type 2.
        public void MarkPremium(string username)
        {
            premium[username] = true;
        }

        void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // stopped
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            int status = 200;
            XElement answer;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                NameValueCollection form = HttpUtility.ParseQueryString(body);
                switch (context.Request.Url.AbsolutePath.TrimEnd('/'))
                {
                    case "/api/authorization/request": answer = Login(form["username"], form["password"]); break;
                    case "/api/authorization/reset": answer = Reset(form["username"]); break;
                    case "/api/bonds/details": answer = Details(form); break;
                    case "/api/bonds/history": answer = History(form); break;
                    default: status = 404; answer = Error("unknown method"); break;
                }
            }
            catch (Exception e)
            {
                status = 500;
                answer = Error(e.Message);
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.OutputStream.Close();
            }
            catch (Exception) { } // the client went away
        }

        XElement Login(string username, string password)
        {
            string[] user = users.FirstOrDefault(u => string.Equals(u[0], username, StringComparison.OrdinalIgnoreCase) && u[1] == password);
            if (user == null)
                return new XElement("response", new XElement("access_token", ""));
            byte[] random = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(random);
            string token = string.Concat(random.Select(b => b.ToString("x2")));
            tokens[token] = user[0];
            if (tokenFile != null)
                lock (tokens) File.AppendAllText(tokenFile, token + "," + user[0] + Environment.NewLine);
            return new XElement("response", new XElement("access_token", token), new XElement("user_type", premium.ContainsKey(user[0]) ? 2 : 1));
        }

        XElement Reset(string username)
        {
            bool known = users.Any(u => string.Equals(u[0], username, StringComparison.OrdinalIgnoreCase));
            return new XElement("response", new XElement("status", known ? "sent" : "unknown"));
        }

        XElement Details(NameValueCollection form)
        {
            string user;
            if (!tokens.TryGetValue(form["access_token"] ?? "", out user))
                return Error("invalid access_token");
            bool isPremium = premium.ContainsKey(user);
            string[] cusips = Split(form["cusip"]);
            string[] dates = (form["renmeria_estimated_price"] ?? "").Split(',');
            string[] fields = Split(form["fields"]).Select(f => f.ToLowerInvariant()).Distinct().ToArray();
            var response = new XElement("response");
            var done = new HashSet<string>();
            for (int i = 0; i < cusips.Length; i++)
            {
                string cusip = cusips[i].ToUpperInvariant();
                Dictionary<string, string> bond;
                if (!bonds.TryGetValue(cusip, out bond) || !done.Add(cusip))
                    continue;
                // The estimate on the asked date, else the latest before it; no date asks for today.
                DateTime? asked = i < dates.Length && dates[i].Trim() != "" ? ParseDate(dates[i]) : DateTime.Today;
                List<Price> history;
                Price price = asked == null || !prices.TryGetValue(cusip, out history) ? null : history.LastOrDefault(p => p.Date <= asked.Value);
                var item = new XElement("item", new XElement("cusip", cusip));
                foreach (string field in fields)
                {
                    string value;
                    if (field == "renmeria_estimated_price") value = price == null ? "" : price.Value;
                    else if (field == "renmeria_estimated_price_type") value = price == null ? "" : price.Type;
                    else if (field == "date") value = price == null ? "" : price.Date.ToString(DateFormat, Inv);
                    else if (field == "cusip" || !bond.TryGetValue(field, out value)) continue;
                    if (!isPremium && (PremiumFields.Contains(field) || field.StartsWith("stress_test_")))
                        value = "";
                    item.Add(new XElement(field, value));
                }
                response.Add(item);
            }
            return response;
        }

        XElement History(NameValueCollection form)
        {
            if (!tokens.ContainsKey(form["access_token"] ?? ""))
                return Error("invalid access_token");
            var periods = new List<Tuple<DateTime, DateTime>>();
            if (form["date_filter"] != null)
            {
                foreach (string code in Split(form["date_filter"]))
                {
                    var period = Period(code);
                    if (period == null)
                        return Error("invalid date_filter");
                    periods.Add(period);
                }
            }
            else
            {
                DateTime? start = ParseDate(form["date_range_start"]), end = ParseDate(form["date_range_end"]);
                if (start == null || end == null)
                    return Error("invalid date range");
                periods.Add(Tuple.Create(start.Value, end.Value));
            }
            List<Trade> found;
            var response = new XElement("response");
            if (!trades.TryGetValue((form["cusip"] ?? "").Trim().ToUpperInvariant(), out found))
                return response;
            foreach (Trade t in found.Where(t => periods.Any(p => t.Date >= p.Item1 && t.Date <= p.Item2))
                                     .OrderByDescending(t => t.Date).ThenByDescending(t => t.Time))
            {
                response.Add(new XElement("item",
                    new XElement("date", t.Date.ToString(DateFormat, Inv)), new XElement("time", t.Time),
                    new XElement("price", t.Price), new XElement("yield", t.Yield),
                    new XElement("amount", t.Amount), new XElement("type", t.Type)));
            }
            return response;
        }

        // date_filter codes, counted from today; weeks start on Sunday.
        static Tuple<DateTime, DateTime> Period(string code)
        {
            DateTime today = DateTime.Today;
            DateTime week = today.AddDays(-(int)today.DayOfWeek);
            DateTime month = new DateTime(today.Year, today.Month, 1);
            switch (code)
            {
                case "1": return Tuple.Create(today, today);
                case "2": return Tuple.Create(today.AddDays(-1), today.AddDays(-1));
                case "3": return Tuple.Create(week, today);
                case "4": return Tuple.Create(week.AddDays(-7), week.AddDays(-1));
                case "5": return Tuple.Create(month, today);
                case "6": return Tuple.Create(month.AddMonths(-1), month.AddDays(-1));
                case "7": return Tuple.Create(new DateTime(today.Year, 1, 1), today);
                case "8": return Tuple.Create(new DateTime(today.Year - 1, 1, 1), new DateTime(today.Year - 1, 12, 31));
                case "9": return Tuple.Create(DateTime.MinValue, DateTime.MaxValue);
                default: return null;
            }
        }

        static XElement Error(string message)
        {
            return new XElement("response", new XElement("error", message));
        }

        static string[] Split(string list)
        {
            return (list ?? "").Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
        }

        static DateTime? ParseDate(string text)
        {
            DateTime date;
            return DateTime.TryParseExact((text ?? "").Trim(), new[] { DateFormat, "M/d/yyyy" }, Inv, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        // A header line, then one record a line; values hold no commas.
        static List<Dictionary<string, string>> ReadCsv(string path)
        {
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim() != "").ToArray();
            string[] header = lines[0].Split(',').Select(h => h.Trim()).ToArray();
            return lines.Skip(1).Select(line =>
            {
                string[] cells = line.Split(',');
                var row = new Dictionary<string, string>();
                for (int i = 0; i < header.Length; i++)
                    row[header[i]] = i < cells.Length ? cells[i].Trim() : "";
                return row;
            }).ToList();
        }

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8765/";
            var service = new Service(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"),
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tokens.txt"));
            service.Start();
            Console.WriteLine("RenmeRia service stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
