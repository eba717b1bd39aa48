/*
 * Smoke tests for the running API, all sent through the shared fixture's HTTP client. They check
 * that the status route returns the literal text true, that the Swagger page and JSON document are
 * served and list known routes, and that an unsupported day count for ExpiredDate is rejected.
 */
using System.Net;

namespace LorvaTec.Tests;

[Collection("api")]
public class StartTests(ApiFixture api)
{
    [Fact]
    public async Task J1_Statu_answers_true()
    {
        Assert.Equal("true", await api.Client.GetStringAsync("api/Sklads/Statu"));
    }

    [Fact]
    public async Task J2_swagger_page_and_document_list_the_routes()
    {
        var page = await api.Client.GetAsync("swagger/index.html");
        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        var document = await api.Client.GetStringAsync("swagger/v1/swagger.json");
        Assert.Contains("/api/Sklads/Statu", document);
        Assert.Contains("/api/ShoppingList/pdf", document);
    }

    [Fact]
    public async Task ExpiredDate_refuses_days_other_than_7_15_30_before_the_database()
    {
        // A day count of 8 is outside the allowed set. It comes back as a 500 whose body carries
        // the validation message, not as a 400.
        var response = await api.Client.GetAsync("api/Sklads/ExpiredDate/8");
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("Days only accept 7,15 or 30", await response.Content.ReadAsStringAsync());
    }
}
