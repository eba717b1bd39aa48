/*
 * Tests for the Users endpoints, all sent through the fixture's HTTP client. CreateUser posts a
 * user under a fresh id and requires the body to be exactly OK. Login posts an id and password,
 * and Granted reads back which right ids are switched on. Each test builds its own users so they
 * do not depend on one another. The superuser and validator tests also query the Sklad database
 * directly through api.Scalar.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;

namespace LorvaTec.Tests;

/// <summary>Users (J56–J63).</summary>
[Collection("api")]
public class UsersTests(ApiFixture api)
{
    /// <summary>
    /// The counter is static because xUnit makes a new class instance for each test.
    /// Interlocked.Increment keeps ids unique even when tests run at once, and the first user
    /// created gets id 101.
    /// </summary>
    private static int next = 100;
    private HttpClient Client => api.Client;

    /// <summary>
    /// The password goes into both password fields so the confirmation always matches. Each right
    /// is sent as an ID with Value true, so CreateUser("p", 4, 6) grants rights 4 and 6 only.
    /// </summary>
    private async Task<int> CreateUser(string password, params int[] rights)
    {
        var id = Interlocked.Increment(ref next);
        var response = await Client.PostAsJsonAsync("api/Users", new
        {
            Id = id, Username = "user" + id, Password = password, ComfirmPassword = password,
            UserRights = rights.Select(r => new { ID = r, Value = true })
        });
        Assert.Equal("OK", await response.Content.ReadAsStringAsync());
        return id;
    }

    /// <summary>
    /// Keeps the userRights entries whose value is true and returns their ids in response order.
    /// For example, entries {id 4, true} and {id 5, false} yield just 4.
    /// </summary>
    private static IEnumerable<int> Granted(JsonNode user) =>
        user["userRights"].AsArray().Where(r => (bool)r["value"]).Select(r => (int)r["id"]);

    private async Task<HttpResponseMessage> Login(int id, string password) =>
        await Client.PostAsJsonAsync("api/Users/Login", new { Id = id, Password = password });

    [Fact]
    public async Task J56_J58_create_then_log_in_gives_the_user_with_its_rights_and_a_wrong_password_is_refused()
    {
        var id = await CreateUser("tajne", 4, 6);
        var user = await (await Login(id, "tajne")).Content.ReadFromJsonAsync<JsonObject>();
        Assert.Equal("user" + id, (string)user["username"]);
        // Assert.Equal compares sequences in order, so the rights must come back as 4 and then 6.
        Assert.Equal(new[] { 4, 6 }, Granted(user));
        Assert.Equal(HttpStatusCode.BadRequest, (await Login(id, "wrong")).StatusCode);

        // Reusing an existing id under a different name must be refused with 400 and an "is Exist"
        // message.
        var taken = await Client.PostAsJsonAsync("api/Users", new { Id = id, Username = "again", Password = "x", ComfirmPassword = "x" });
        Assert.Equal(HttpStatusCode.BadRequest, taken.StatusCode);
        Assert.Contains("is Exist", await taken.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task J57_superuser_has_id_1_and_the_management_rights()
    {
        // The superuser is created only when no row with Id 1 exists yet, so the test also passes
        // when that user is already present.
        if (api.Scalar<int>("Sklad", "select count(*) from Users where Id=1") == 0)
            Assert.Equal("OK", await (await Client.PostAsync("api/Users/Superuser", null)).Content.ReadAsStringAsync());
        var users = await Client.GetFromJsonAsync<JsonArray>("api/Users");
        var admin = users.Single(u => (int)u["id"] == 1);
        Assert.Equal("admin", (string)admin["username"]);
        // Enumerable.Range(8, 7) is the seven ids 8 through 14.
        Assert.Equal(Enumerable.Range(8, 7), Granted(admin));
    }

    [Fact]
    public async Task J59_all_users_are_listed()
    {
        var id = await CreateUser("a");
        var users = await Client.GetFromJsonAsync<JsonArray>("api/Users");
        Assert.Contains(users, u => (int)u["id"] == id);
    }

    [Fact]
    public async Task J60_name_and_password_change_only_with_the_old_password()
    {
        var id = await CreateUser("old");
        // A wrong old password is refused. The same change with the right old password then
        // succeeds, and logging in with the new password confirms that both the name and the
        // password changed.
        var wrong = await Client.PutAsJsonAsync("api/Users", new { Id = id, Name = "renamed", OldPassword = "nope", NewPassword = "new" });
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Client.PutAsJsonAsync("api/Users", new { Id = id, Name = "renamed", OldPassword = "old", NewPassword = "new" })).StatusCode);
        var user = await (await Login(id, "new")).Content.ReadFromJsonAsync<JsonObject>();
        Assert.Equal("renamed", (string)user["username"]);
    }

    [Fact]
    public async Task J61_name_and_rights_read_back_as_set_and_an_unknown_id_is_refused()
    {
        var id = await CreateUser("p", 1);
        // The user starts with right 1. Reading back exactly 3 and 5 shows the rights list was
        // replaced rather than added to.
        var response = await Client.PutAsJsonAsync("api/Users/Rights", new { Id = id, Username = "cashier", MaxPasswordTryTime = 3, UserRights = new[] { new { ID = 3, Value = true }, new { ID = 5, Value = true } } });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var user = (await Client.GetFromJsonAsync<JsonArray>("api/Users")).Single(u => (int)u["id"] == id);
        Assert.Equal("cashier", (string)user["username"]);
        Assert.Equal(3, (int)user["maxPasswordTryTime"]);
        Assert.Equal(new[] { 3, 5 }, Granted(user));

        var unknown = await Client.PutAsJsonAsync("api/Users/Rights", new { Id = 99999, Username = "x", UserRights = new object[0] });
        Assert.Contains("99999 is not exist", await unknown.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task J62_after_a_reset_the_user_logs_in_with_the_Base64_of_its_id()
    {
        var id = await CreateUser("forgotten");
        Assert.Equal("OK", await (await Client.PutAsync($"api/Users/{id}", null)).Content.ReadAsStringAsync());
        // After the reset the password is the Base64 of the id's decimal text in UTF-8. For id
        // 101, the text "101" encodes to MTAx.
        Assert.Equal(HttpStatusCode.OK, (await Login(id, Convert.ToBase64String(Encoding.UTF8.GetBytes(id.ToString())))).StatusCode);
        Assert.Contains("99999 is not exist", await (await Client.PutAsync("api/Users/99999", null)).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task J63_delete_removes_the_user_and_an_unknown_id_is_refused()
    {
        var id = await CreateUser("p");
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/Users/{id}")).Content.ReadAsStringAsync());
        Assert.DoesNotContain(await Client.GetFromJsonAsync<JsonArray>("api/Users"), u => (int)u["id"] == id);
        Assert.Contains("99999 is not exist", await (await Client.DeleteAsync("api/Users/99999")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Validators_refuse_id_0_empty_name_and_empty_password()
    {
        // Id 0 counts as missing and an empty password is refused, each with its own validator
        // message.
        Assert.Contains("Id is required!", await (await Client.PostAsJsonAsync("api/Users/Login", new { Id = 0, Password = "x" })).Content.ReadAsStringAsync());
        Assert.Contains("Passwords is required!", await (await Client.PostAsJsonAsync("api/Users/Login", new { Id = 5, Password = "" })).Content.ReadAsStringAsync());
        Assert.Contains("Id is required!", await (await Client.DeleteAsync("api/Users/0")).Content.ReadAsStringAsync());
        var nameless = await Client.PostAsJsonAsync("api/Users", new { Id = 77777, Username = "", Password = "x", ComfirmPassword = "x" });
        Assert.Equal(HttpStatusCode.BadRequest, nameless.StatusCode);
        var passwordless = await Client.PostAsJsonAsync("api/Users", new { Id = 77777, Username = "x", Password = "", ComfirmPassword = "" });
        // An empty password ends in a 500, while an empty name gave a 400. The count query then
        // confirms that neither attempt stored a row for id 77777.
        Assert.Equal(HttpStatusCode.InternalServerError, passwordless.StatusCode);
        Assert.Equal(0, api.Scalar<int>("Sklad", "select count(*) from Users where Id=77777"));
    }
}
