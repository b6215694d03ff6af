/*
 * Drives the running site over HTTP and reads its MySQL tables and mail pickup folder, so tests
 * can check both what a page shows and what was stored or sent. A Site instance keeps one cookie
 * container, so a sign-in lasts across its calls. Every Get or Post stores the final URL and body
 * in Url and Html, and Post and Text work on whatever page was loaded last, so a page must be
 * fetched before it is posted back. The static helpers open a new connection for each query and
 * bind arguments as @arg1, @arg2 in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using MySql.Data.MySqlClient;

namespace galriVex.Tests
{
    /// <summary>A browser of the running site: cookies, GETs and WebForms post-backs.</summary>
    public class Site
    {
        /// <summary>
        /// The trailing slash is needed because Get appends the page path straight onto Root.
        /// </summary>
        public const string Root = "http://127.0.0.1/";
        public const string MailFolder = "/tmp/galrivex/mail";
        readonly HttpClient http;
        public string Html { get; private set; }
        public Uri Url { get; private set; }

        public Site()
        {
            // With Expect: 100-continue off, post-backs send their body at once instead of first
            // waiting for an interim reply from the server.
            ServicePointManager.Expect100Continue = false;
            // Redirects are followed, so Url ends on the page the site redirected to, and tests
            // read values such as op=view&id= from that URL.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            http.Timeout = TimeSpan.FromSeconds(120);
        }

        /// <summary>
        /// The page is relative to Root, so "usuarioslist.aspx" becomes Root + "usuarioslist.aspx";
        /// the call blocks on .Result until the response has been read.
        /// </summary>
        public string Get(string page)
        {
            return Read(http.GetAsync(Root + page).Result);
        }

        /// <summary>Posts the form of the current page back, with the hidden fields it holds and the given fields.</summary>
        public string Post(params string[] nameValues)
        {
            // Hidden fields are collected first and the given pairs are written afterwards, so a
            // given name replaces a hidden field of the same name. A trailing name with no value
            // is dropped by the i + 1 < Length check.
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                string name = Attr(m.Value, "name");
                // Values are HTML-decoded because the markup holds them encoded, and the server
                // expects the raw text back.
                if (name != null) form[name] = HttpUtility.HtmlDecode(Attr(m.Value, "value") ?? "");
            }
            for (int i = 0; i + 1 < nameValues.Length; i += 2) form[nameValues[i]] = nameValues[i + 1];
            // Only the first form's action is used; it is decoded so that &amp; in a query string
            // becomes &, then resolved against the current Url.
            string action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            Uri target = new Uri(Url, HttpUtility.HtmlDecode(action));
            return Read(http.PostAsync(target, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>Posts back as a click on the LinkButton or control with this UniqueID.</summary>
        public string PostEvent(string target, string argument, params string[] nameValues)
        {
            // The event fields are placed before nameValues, so they override the hidden
            // __EVENTTARGET and __EVENTARGUMENT, and later pairs can still override them.
            return Post(new[] { "__EVENTTARGET", target, "__EVENTARGUMENT", argument }.Concat(nameValues).ToArray());
        }

        /// <summary>The text of the content control with this ID, decoded.</summary>
        public string Text(string id)
        {
            // Captures the text between the element's opening tag and the next '<'. If no element
            // has this ID, the empty group gives "".
            return HttpUtility.HtmlDecode(Regex.Match(Html, "id=\"ctl00_ContentPlaceHolder1_" + id + "\"[^>]*>([^<]*)<").Groups[1].Value);
        }

        string Read(HttpResponseMessage r)
        {
            // After redirects, RequestMessage is the last request sent, so Url holds the address
            // of the page that was actually returned.
            Url = r.RequestMessage.RequestUri;
            Html = r.Content.ReadAsStringAsync().Result;
            return Html;
        }

        static string Attr(string tag, string name)
        {
            // The leading \s keeps, for example, "value" from matching inside a longer attribute
            // name. When the attribute is absent the method returns null, and Post turns that into
            // "".
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        public static string Unique(string prefix)
        {
            // For an 18-digit tick count only the last 10 digits are kept, so names made a moment
            // apart get different suffixes.
            return prefix + DateTime.Now.Ticks.ToString().Substring(8);
        }

        public static MySqlConnection Db(string catalog = "appdb06")
        {
            // The default catalog has its own connection string; any other catalog uses the other
            // server, with the database and the user both named after the catalog.
            string cs = catalog == "appdb06"
                ? "Server=mysql.db.example;Port=3306;Database=appdb06;Uid=appdb06;Pwd=YOUR_DB_PASSWORD;"
                : "Server=mysql.records.example;Port=3306;Database=" + catalog + ";Uid=" + catalog + ";Pwd=DB_PASSWORD;";
            var c = new MySqlConnection(cs);
            // The connection is returned open, and the caller must dispose it; Run does this with
            // using.
            c.Open();
            return c;
        }

        public static object Scalar(string sql, params object[] args)
        {
            return ScalarIn("appdb06", sql, args);
        }

        public static object ScalarIn(string catalog, string sql, params object[] args)
        {
            return Run(catalog, sql, args, cmd => cmd.ExecuteScalar());
        }

        public static int Execute(string catalog, string sql, params object[] args)
        {
            return Run(catalog, sql, args, cmd => cmd.ExecuteNonQuery());
        }

        static T Run<T>(string catalog, string sql, object[] args, Func<MySqlCommand, T> run)
        {
            using (var c = Db(catalog))
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                // Argument i is bound as @arg(i+1), so Scalar(sql, login) fills @arg1. The
                // connection and command are disposed as soon as run returns.
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@arg" + (i + 1), args[i]);
                return run(cmd);
            }
        }

        public static DateTime DueDate(int empresa)
        {
            return Convert.ToDateTime(Latest("proximovencimento", empresa));
        }

        /// <summary>A column of the company's newest version.</summary>
        public static object Latest(string column, int empresa)
        {
            // A company has one row per version, so the row with the highest version is read.
            return Scalar("select " + column + " from empresas where id = @arg1 order by version desc limit 1", empresa);
        }

        /// <summary>The newest mail in the pickup folder sent to this address, decoded, or null.</summary>
        public static string LastMailTo(string address)
        {
            if (!Directory.Exists(MailFolder)) return null;
            // Files are taken newest first, so the first match is the latest mail to that address.
            foreach (var f in new DirectoryInfo(MailFolder).GetFiles("*.eml").OrderByDescending(f => f.LastWriteTimeUtc))
            {
                string text = File.ReadAllText(f.FullName);
                // Multiline lets ^ match a To: header at the start of any line. The address is
                // escaped, so its dots match only literal dots.
                if (Regex.IsMatch(text, "^To: .*" + Regex.Escape(address), RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    return Decode(text);
            }
            return null;
        }

        static string Decode(string eml)
        {
            // Soft line breaks ("=" at the end of a line) are removed first, then each =XX becomes
            // the character with that hex code, so "=3D" becomes "=".
            if (eml.Contains("quoted-printable"))
                return Regex.Replace(eml.Replace("=\r\n", "").Replace("=\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            Match b = Regex.Match(eml, "base64\\s+([A-Za-z0-9+/=\\s]+)");
            // The decoded base64 text is appended after the raw mail rather than replacing it, so
            // callers can search headers and body in one string.
            if (b.Success) return eml + System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(b.Groups[1].Value, "\\s", "")));
            return eml;
        }
    }
}
