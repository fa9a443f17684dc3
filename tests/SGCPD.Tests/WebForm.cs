using System.Net;
using System.Text.RegularExpressions;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SGCPD.Tests;

/// <summary>A browser on the running site: one cookie jar, the last page's form, posted back as a browser does.</summary>
public class WebForm
{
    /// <summary>
    /// The tests need the site and its database on this machine at these addresses.
    /// </summary>
    public const string Site = "http://127.0.0.1:8080/";
    /// <summary>
    /// One cookie jar per instance keeps the sign-in across posts; separate instances are separate
    /// users.
    /// </summary>
    private readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri(Site) };

    public string Html { get; set; } = "";
    public Uri Url { get; private set; }

    public static WebForm SignIn(string user, string page)
    {
        WebForm web = new WebForm();
        // Only the user name is posted. ReturnUrl sends the login on to the page, and the redirect
        // is followed.
        web.Get("Login.aspx?ReturnUrl=" + page);
        web.Post(new() { ["txtUsuario"] = user }, "btnIngresar");
        return web;
    }

    public WebForm Get(string page)
    {
        HttpResponseMessage response = http.GetAsync(page).Result;
        Html = response.Content.ReadAsStringAsync().Result;
        // The request URI after followed redirects is the page actually shown, which Url and the
        // form action resolve against.
        Url = response.RequestMessage.RequestUri;
        return this;
    }

    /// <summary>Posts the form back with every input's value, the given ones changed (by control id, or the end of its name), and the pressed button or __EVENTTARGET.</summary>
    public WebForm Post(Dictionary<string, string> values = null, string button = null, string target = null, string argument = "", (string Field, string Name, byte[] Content)? file = null, string drop = null)
    {
        // The form is read from the current Html, so each post answers the last page received.
        Dictionary<string, string> fields = Fields();
        // Lets an unchecked box post nothing, as a browser does.
        if (drop != null) fields.Remove(drop);
        foreach (KeyValuePair<string, string> value in values ?? new())
        {
            fields[Name(value.Key)] = value.Value;
        }
        string pressed = button == null ? null : Name(button);
        // An image button posts name.x and name.y instead of its name; either way the server sees
        // which one was pressed.
        if (pressed != null && Regex.IsMatch(Html, "type=\"image\" name=\"" + Regex.Escape(pressed) + "\""))
        {
            fields[pressed + ".x"] = fields[pressed + ".y"] = "1";
        }
        else if (pressed != null)
        {
            // Only the name's presence matters for a click; the value is not checked.
            fields[pressed] = "x";
        }
        if (target != null)
        {
            fields["__EVENTTARGET"] = Name(target);
            // For example "Page$2" or "Select$0", as __doPostBack sends.
            fields["__EVENTARGUMENT"] = argument;
        }
        HttpContent content;
        if (file == null)
        {
            content = new FormUrlEncodedContent(fields);
        }
        else
        {
            MultipartFormDataContent multipart = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> field in fields) multipart.Add(new StringContent(field.Value), field.Key);
            multipart.Add(new ByteArrayContent(file.Value.Content), Name(file.Value.Field), file.Value.Name);
            content = multipart;
        }
        // The action is HTML-decoded because query ampersands appear as &amp;, and it resolves
        // against the current URL.
        string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
        HttpResponseMessage response = http.PostAsync(new Uri(Url, action), content).Result;
        Html = response.Content.ReadAsStringAsync().Result;
        Url = response.RequestMessage.RequestUri;
        return this;
    }

    /// <summary>The texts of the alerts the page shows.</summary>
    public List<string> Alerts()
    {
        // Reads single-quoted alert arguments with backslash escapes, so \' comes back as '.
        return Regex.Matches(Html, @"alert\('((?:[^'\\]|\\.)*)'\)").Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
    }

    /// <summary>The HTML of the grid's data row whose first cell holds the text, and its index among the data rows.</summary>
    public (int Index, string Html) Row(string grid, string firstCell)
    {
        // The match must end at a </table> followed by </div>, so a table nested in a cell does
        // not cut it short.
        string table = Regex.Match(Html, "<table[^>]*id=\"[^\"]*" + grid + "\"(.*?)</table>\\s*</div>", RegexOptions.Singleline).Groups[1].Value;
        // Rows whose first cell is a th are skipped, so the index counts data rows only.
        List<string> rows = Regex.Matches(table, "<tr[^>]*>\\s*<td[^>]*>(.*?)</tr>", RegexOptions.Singleline).Select(m => m.Value).ToList();
        int index = rows.FindIndex(r => Regex.Match(r, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Groups[1].Value.Trim() == firstCell);
        // An absent row fails with the grid and text named, not with an index error.
        Assert.True(index >= 0, "no row " + firstCell + " in " + grid);
        return (index, rows[index]);
    }

    /// <summary>The name of the check box in that grid row.</summary>
    public string CheckBoxName(string grid, string firstCell, string checkBox = "CheckBox1")
    {
        return WebUtility.HtmlDecode(Regex.Match(Row(grid, firstCell).Html, "name=\"([^\"]*" + checkBox + ")\"").Groups[1].Value);
    }

    /// <summary>Checks (or unchecks) the AutoPostBack check box of that grid row, as a click does.</summary>
    public WebForm Check(string grid, string firstCell, bool check = true, string checkBox = "CheckBox1")
    {
        string name = CheckBoxName(grid, firstCell, checkBox);
        Dictionary<string, string> values = new();
        if (check) values[name] = "on";
        // Targeting the box fires its change postback. Unchecking drops the field, since browsers
        // omit unchecked boxes.
        return Post(values, target: name, drop: check ? null : name);
    }

    /// <summary>Every name the form would post, with its value, as a browser builds it (disabled controls left out).</summary>
    public Dictionary<string, string> Fields()
    {
        Dictionary<string, string> fields = new();
        foreach (Match input in Regex.Matches(Html, "<input([^>]*)>"))
        {
            string a = input.Groups[1].Value;
            string name = Attr(a, "name"), type = Attr(a, "type") ?? "text";
            // Buttons are posted only when pressed, and files only through multipart.
            if (name == null || a.Contains("disabled") || type is "submit" or "image" or "button" or "file") continue;
            if ((type is "checkbox" or "radio") && !a.Contains("checked")) continue;
            // A checked box without a value posts "on", as browsers do.
            fields[name] = Attr(a, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            if (select.Groups[1].Value.Contains("disabled")) continue;
            MatchCollection options = Regex.Matches(select.Groups[2].Value, "<option([^>]*)>");
            // With nothing selected, a browser posts the first option.
            Match chosen = options.FirstOrDefault(o => o.Groups[1].Value.Contains("selected")) ?? options.FirstOrDefault();
            if (chosen != null) fields[Attr(select.Groups[1].Value, "name")] = Attr(chosen.Groups[1].Value, "value");
        }
        foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
        {
            // HTML parsing drops one newline right after <textarea>; the trim copies that.
            fields[Attr(area.Groups[1].Value, "name")] = WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\r', '\n');
        }
        return fields;
    }

    private string Name(string id)
    {
        MatchCollection names = Regex.Matches(WebUtility.HtmlDecode(Html), "name=\"([^\"]*)\"|__doPostBack\\('([^']*)'");
        // Names come from name attributes and __doPostBack targets, since link buttons have no
        // name. "ddlArea" matches "ctl00$ContentPlaceHolder1$ddlArea". The first match in the page
        // wins, and an unknown id is returned unchanged.
        return names.Select(m => m.Groups[1].Value + m.Groups[2].Value).FirstOrDefault(n => n == id || n.EndsWith("$" + id)) ?? id;
    }

    private static string Attr(string attributes, string name)
    {
        // Only double-quoted values are read, and the first occurrence wins.
        Match m = Regex.Match(attributes, "\\b" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }

    /// <summary>The mails written since the given time (the pickup folder of web.config), as text.</summary>
    public static List<string> Mails(DateTime since)
    {
        // Filtered by write time, because the folder is shared by all tests and never emptied.
        return Directory.GetFiles("/tmp/sgcpd/correo", "*.eml").Where(f => File.GetLastWriteTimeUtc(f) >= since).Select(File.ReadAllText).ToList();
    }

    /// <summary>Runs a query on a database of the site (sia unless named) and returns its first column of the first row.</summary>
    public static object Scalar(string sql, string database = "sia")
    {
        using NpgsqlConnection connection = new NpgsqlConnection($"Host=127.0.0.1;Database={database};Username=sia;Password=sia");
        connection.Open();
        // Returns the first column of the first row, null when no row comes back. Its type follows
        // the column, such as long for count(*).
        return new NpgsqlCommand(sql, connection).ExecuteScalar();
    }
}
