/*
 * Exercises the running shop end to end over HTTP: each Site is one visitor with its own cookies,
 * and Site.Admin or Site.User give a logged-in one. Tests add products through the admin forms,
 * then read the rendered pages as text with the white space between tags removed, so expected
 * snippets run tags together. All tests share one database, so product names carry a random suffix
 * from Unique, and a test that changes the admin password puts it back. Path is the path after
 * redirects, which lets a test check where a form sends the visitor.
 */
using Xunit;

public class SiteTests
{
    /// <summary>
    /// Appends the first eight hex characters of a new GUID, so "Phone" becomes "Phone" plus eight
    /// such characters and never matches names left by other tests in the shared database.
    /// </summary>
    static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 8); }

    [Fact]
    public void AddedProductsShowOnTheHomePageWithTheirPictures()
    {
        var admin = Site.Admin();
        string mobile = Unique("Phone"), laptop = Unique("Book");
        admin.Add("mob", mobile, "htc", "499.99");
        admin.Add("laptops", laptop, "hp");
        string home = new Site().Get("");
        // The price comes back exactly as posted, unrounded, right after the product's link text.
        Assert.Contains(mobile + "</a> Rs. 499.99", home);
        Assert.Contains(laptop, home);
        Assert.Contains("src=\"/images/laptops/" + laptop + ".png\"", home);
        // Get fails the test on a non-success status, so this checks that the uploaded picture is
        // served at the path the page links to.
        new Site().Get("images/laptops/" + laptop + ".png");
        // Add returns 0 when the name is missing from the list page, so a visitor who is not
        // logged in must not be able to add a product.
        Assert.Equal(0, new Site().Add("mob", Unique("Phone"), "htc"));
        // Even the admin's add must be refused when the picture file ends in .txt.
        Assert.Equal(0, admin.Add("mob", Unique("Phone"), "htc", "1", ".txt"));
    }

    [Fact]
    public void SignUpRefusesATakenEmail()
    {
        var site = Site.User(out string email);
        Assert.Contains("User Already Exists", site.Post("Home/adduser", "usname", "Other", "email", email, "mob", "1", "pass", "x"));
        // Path follows redirects, so the refusal must land on the signup page.
        Assert.Equal("/Home/signup", site.Path);
    }

    [Fact]
    public void LogInChecksThePairAndLogOutEndsIt()
    {
        var site = Site.User(out string email);
        Assert.Contains("Log out", site.Get(""));
        Assert.Contains("Log in</a>", site.Get("Home/logout"));
        Assert.Contains("Not Valid", site.Post("Home/login", "email", email, "pass", "wrong"));
        // Both a user and the admin get the same refusal for a wrong password.
        Assert.Contains("Not Valid", site.Post("Home/login", "email", "admin", "pass", "wrong"));
    }

    [Fact]
    public void AccountUpdatesChangeThePasswords()
    {
        var user = Site.User(out string email);
        user.Post("Home/updateUs", "email", email, "mob", "0311", "pass", "pw2");
        // A second user posting the first user's email must not change the first user's password:
        // only pw2 from the owner's own update may work below.
        Site.User(out _).Post("Home/updateUs", "email", email, "mob", "1", "pass", "other");
        Assert.Contains("Not Valid", new Site().Post("Home/login", "email", email, "pass", "pw"));
        Assert.Contains("Logged in: Tester", new Site().Post("Home/login", "email", email, "pass", "pw2"));

        var admin = Site.Admin();
        Assert.Contains("updateAd", admin.Get("Home/adminP"));
        // The finally block puts admin123 back even when an assertion fails, since every later
        // Site.Admin logs in with it.
        try
        {
            // A visitor who is not logged in posts a new admin password; the next line shows it
            // had no effect.
            new Site().Post("Home/updateAd", "pass", "stolen");
            Assert.Contains("Admin panel", new Site().Post("Home/login", "email", "admin", "pass", "admin123"));
            admin.Post("Home/updateAd", "pass", "secret2");
            Assert.Contains("Not Valid", new Site().Post("Home/login", "email", "admin", "pass", "admin123"));
            Assert.Contains("Admin panel", new Site().Post("Home/login", "email", "admin", "pass", "secret2"));
        }
        finally { admin.Post("Home/updateAd", "pass", "admin123"); }
    }

    [Fact]
    public void AdminEditsAndDeletesAMobile()
    {
        var admin = Site.Admin();
        string name = Unique("Phone");
        int id = admin.Add("mob", name, "samsung");
        Assert.Contains("value=\"" + name + "\"", admin.Get("Home/editMobiles/" + id));
        admin.Post("Home/editMobilesCheck/" + id, "name", name + "X", "desc", "d", "price", "750", "year", "2025", "model", "S9", "company", "samsung");
        // The anonymous delete must leave the row, so the edited name and price of 750 still show
        // below.
        new Site().Get("Home/deleteMobiles/" + id);
        Assert.Contains("<td>" + name + "X</td><td>750</td>", admin.Get("Home/viewMobiles"));
        // The picture keeps the file name it was uploaded under, even after the product is
        // renamed.
        Assert.Contains(name + ".png", admin.Get("Home/tryImg"));
        // The original name is a prefix of the edited one, so this proves the renamed row is gone
        // too.
        Assert.DoesNotContain(name, admin.Get("Home/deleteMobiles/" + id));
    }

    [Fact]
    public void AdminEditsAndDeletesALaptop()
    {
        var admin = Site.Admin();
        string name = Unique("Book");
        int id = admin.Add("laptops", name, "dell");
        // The form field here is displaySize, while Add posts the same value as display.
        admin.Post("Home/editLaptopsCheck/" + id, "name", name, "desc", "d", "price", "900", "year", "2025", "model", "L", "company", "dell",
            "ram", "32", "rom", "1T", "processor", "M3", "displaySize", "15.6");
        // The list shows ram, rom, display size and processor in that order.
        Assert.Contains("<td>32</td><td>1T</td><td>15.6</td><td>M3</td>", admin.Get("Home/viewLaptops"));
        Assert.DoesNotContain(name, admin.Get("Home/deleteLaptops/" + id));
    }

    [Fact]
    public void BrandPagesHoldOnlyTheirBrandAndSingleShowsOneProduct()
    {
        var admin = Site.Admin();
        string dell = Unique("Dell"), hp = Unique("Hp"), phone = Unique("Phone");
        int id = admin.Add("laptops", dell, "dell");
        admin.Add("laptops", hp, "hp");
        admin.Add("mob", phone, "Q-mobile");
        string page = new Site().Get("Home/dell_laptops");
        Assert.Contains(dell, page);
        Assert.DoesNotContain(hp, page);
        // Company Q-mobile is reached through the Q_mobiles page.
        Assert.Contains(phone, new Site().Get("Home/Q_mobiles"));
        Assert.DoesNotContain(phone, new Site().Get("Home/htc_mobiles"));
        // i7 is the processor Add posts for every product.
        Assert.Contains("processor: i7", new Site().Get("Home/single/" + id));
    }

    [Fact]
    public void CartTakesLoggedInUsersItemsAndOrdersThem()
    {
        var admin = Site.Admin();
        string phone = Unique("Phone"), book = Unique("Book");
        int id = admin.Add("mob", phone, "samsung", "200");
        int laptopId = admin.Add("laptops", book, "hp");
        var visitor = new Site();
        visitor.Get("");
        // The route segment joins the product id and its kind with a comma; a visitor who is not
        // logged in is sent to the login page instead of getting a cart row.
        visitor.Post("Home/addToCart/" + id + ",mobile", "quantity", "1");
        Assert.Equal("/Home/loginP", visitor.Path);

        var user = Site.User(out _);
        user.Get("Home/samsung_mobiles");
        Assert.Contains("Cart: 1", user.Post("Home/addToCart/" + id + ",mobile", "quantity", "3"));
        // After adding, the user returns to the page viewed just before.
        Assert.Equal("/Home/samsung_mobiles", user.Path);
        user.Get("Home/laptop");
        Assert.Contains("Cart: 2", user.Post("Home/addToCart/" + laptopId + ",laptop", "quantity", "1"));
        // The row total is quantity times price: 3 × 200 = 600.
        Assert.Contains("<td>" + phone + "</td><td>mobile</td><td>3</td><td>600</td>", user.Get("user/viewCart"));
        string cart = user.Get("Home/makeOrderCart");
        // Ordering the cart redirects back to the cart, which is then empty.
        Assert.Equal("/user/viewCart", user.Path);
        Assert.DoesNotContain("<td>mobile</td>", cart);
        string orders = admin.Get("Home/viewOrders");
        Assert.Contains(phone + "</td><td>3</td>", orders);
        Assert.Contains(book + "</td><td>1</td>", orders);
    }

    [Fact]
    public void OtherVisitorsLeaveAUsersCartAlone()
    {
        int id = Site.Admin().Add("laptops", Unique("Book"), "apple");
        var user = Site.User(out _);
        user.Get("Home/apple_laptops");
        user.Post("Home/addToCart/" + id + ",laptop", "quantity", "1");
        // An anonymous visit between the two users must not touch the first user's cart.
        new Site().Get("");
        var other = Site.User(out _);
        Assert.DoesNotContain("<td>laptop</td>", other.Get("user/viewCart"));
        // Ordering and logging out as the second user must leave the first user's laptop in their
        // cart.
        other.Get("Home/makeOrderCart");
        other.Get("Home/logout");
        Assert.Contains("<td>laptop</td>", user.Get("user/viewCart"));
    }

    [Fact]
    public void OrderOneProduct()
    {
        var admin = Site.Admin();
        string book = Unique("Book");
        int id = admin.Add("laptops", book, "samsung", "1500");
        var visitor = new Site();
        // Before logging in, the order page only asks the visitor to log in.
        Assert.Contains("Log in as a user to place an order", visitor.Get("Home/order/" + id));

        var user = Site.User(out string email);
        Assert.Contains("placeOrder/" + id, user.Get("Home/order/" + id));
        user.Post("Home/placeOrder/" + id, "email", email, "productName", book, "quantity", "2");
        Assert.Equal("/Home/laptop", user.Path);
        // The order total is 2 × 1500 = 3000, listed after the user's email.
        Assert.Contains(email + "</td><td>" + book + "</td><td>2</td><td>3000</td>", admin.Get("Home/viewOrders"));
        // A non-numeric quantity gives an error message instead of an order.
        Assert.Contains("could not be placed", user.Post("Home/placeOrder/" + id, "email", email, "productName", book, "quantity", "two"));
    }

    [Fact]
    public void AdminDeliversOneOrderAndDeletesAnother()
    {
        var admin = Site.Admin();
        string phone = Unique("Phone");
        int id = admin.Add("mob", phone, "htc");
        var user = Site.User(out string email);
        user.Get("Home/order/" + id);
        user.Post("Home/placeOrder/" + id, "email", email, "productName", phone, "quantity", "1");
        user.Post("Home/placeOrder/" + id, "email", email, "productName", phone + "B", "quantity", "1");
        string orders = admin.Get("Home/viewOrders");
        // Order ids in the order their deliver links appear on the page; after ids[1] is delivered
        // and ids[0] deleted, no order naming this phone may stay listed.
        var ids = System.Text.RegularExpressions.Regex.Matches(orders, "deliverOrder/(\\d+)").Select(m => m.Groups[1].Value).ToList();
        var visitor = new Site();
        // A visitor who is not logged in must not see any orders.
        Assert.DoesNotContain(email, visitor.Get("Home/viewOrders"));
        visitor.Get("Home/deleteOrder/" + ids[0]);
        admin.Get("Home/deliverOrder/" + ids[1]);
        orders = admin.Get("Home/deleteOrder/" + ids[0]);
        Assert.DoesNotContain(phone, orders);
        // The delivered order shows up among the sales.
        Assert.Contains(email + "</td><td>" + phone + "</td>", admin.Get("Home/viewSales"));
        Assert.DoesNotContain(email, visitor.Get("Home/viewSales"));
    }

    [Fact]
    public void AdminSearchFindsByIdAndNameOrSaysNotFound()
    {
        var admin = Site.Admin();
        string book = Unique("Book"), phone = Unique("Phone");
        int laptopId = admin.Add("laptops", book, "hp");
        int mobileId = admin.Add("mob", phone, "htc");
        Assert.Contains(book, admin.Post("Home/adminSearch", "category", "laptop", "searchBy", "id", "textBox", laptopId.ToString()));
        // A name search in lower case still finds the laptop.
        Assert.Contains(book, admin.Post("Home/adminSearch", "category", "laptop", "searchBy", "name", "textBox", book.ToLower()));
        Assert.Contains(phone, admin.Post("Home/adminSearch", "category", "mobile", "searchBy", "id", "textBox", mobileId.ToString()));
        // The search assumes no mobile has id 99999.
        Assert.Contains("Result Not found !", admin.Post("Home/adminSearch", "category", "mobile", "searchBy", "id", "textBox", "99999"));
        string found = admin.Post("Home/adminSearch", "category", "mobile", "searchBy", "name", "textBox", phone);
        Assert.Contains(phone, found);
        // A successful name search must not also show the not-found message.
        Assert.DoesNotContain("Result Not found !", found);
    }

    [Fact]
    public void ContactFormReturnsToContact()
    {
        var site = new Site();
        Assert.Contains("name=\"disc\"", site.Get("Home/contact"));
        site.Post("Home/contactUs", "name", "A", "email", "a@mail.example", "mobile", "1", "disc", "Hello");
        // Sending the contact form redirects back to the contact page.
        Assert.Equal("/Home/contact", site.Path);
    }

    [Fact]
    public void PlainPagesRenderInTheLayout()
    {
        // Each plain page must carry the layout's link to the laptop list.
        foreach (string page in new[] { "about", "store", "blog", "developer" })
            Assert.Contains("href=\"/Home/laptop\"", new Site().Get("Home/" + page));
    }
}
