using System.Net;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One visitor of the started site (run.sh test starts it on a fresh database), with its own cookies.
// Pages come back with the white space between tags taken out.
public class Site
{
    static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("SHOP_URL") ?? "http://127.0.0.1:8090/");
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Root };
    public string Path { get; private set; }

    public string Get(string path) { return Send(new HttpRequestMessage(HttpMethod.Get, path)); }

    public string Post(string path, params string[] fields)
    {
        var pairs = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < fields.Length; i += 2) pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
        return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(pairs) });
    }

    string Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        Path = response.RequestMessage.RequestUri.AbsolutePath;
        string body = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, request.RequestUri + ": " + body);
        return Regex.Replace(body, ">\\s+<", "><");
    }

    public static Site Admin()
    {
        var site = new Site();
        Assert.Contains("Admin panel", site.Post("Home/login", "email", "admin", "pass", "admin123"));
        return site;
    }

    // Signs a new user up and logs them in; hands out the user's email.
    public static Site User(out string email)
    {
        var site = new Site();
        email = Guid.NewGuid().ToString("N") + "@mail.example";
        site.Post("Home/adduser", "usname", "Tester", "email", email, "mob", "0300", "pass", "pw");
        Assert.Contains("Logged in: Tester", site.Post("Home/login", "email", email, "pass", "pw"));
        return site;
    }

    // Adds a mobile ("mob") or laptop ("laptops") with a picture through the admin's forms; returns its id, or 0 when it is not listed.
    public int Add(string kind, string name, string company, string price = "1000", string picture = ".png")
    {
        var form = new MultipartFormDataContent();
        foreach (var (field, value) in new[] { ("name", name), ("desc", "about " + name), ("price", price), ("year", "2024"),
                 ("model", "M1"), ("company", company), ("ram", "16"), ("rom", "512"), ("display", "14"), ("processor", "i7") })
            form.Add(new StringContent(value), field);
        form.Add(new ByteArrayContent(new byte[] { 137, 80, 78, 71 }), "file", name + picture);
        Send(new HttpRequestMessage(HttpMethod.Post, kind == "mob" ? "Home/check" : "Home/addLaptopsDB") { Content = form });
        string list = Get(kind == "mob" ? "Home/mobile" : "Home/laptop");
        int.TryParse(Regex.Match(list, "single/(\\d+)\">" + name + "<").Groups[1].Value, out int id);
        return id;
    }
}
