/*
 * Drives the ShoppingList endpoints: creating lists with their lines, adding, replacing and
 * deleting lines, deleting lists, renaming user prefixes, the printed flag and the PDF delivery
 * note. NewList posts a summary with lines and parses the new id from the "OK <id>" reply; Suma
 * then reads the stored total straight from ShoppingListSummary in the "Shop" database, so the
 * tests check what the server computed, not what the client sent. User gives each test its own
 * ByUser value so lists from different tests do not mix. The PDF test first creates a stock
 * product through api/Sklads and afterwards reads its Surplus from the "Sklad" database, so this
 * class also depends on the stock endpoints.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json.Nodes;

namespace LorvaTec.Tests;

/// <summary>Shopping lists and the delivery-note PDF (J31–J40).</summary>
[Collection("api")]
public class ShoppingListTests(ApiFixture api)
{
    /// <summary>
    /// Shared across tests; Interlocked.Increment gives each caller a distinct value even when
    /// tests run at the same time.
    /// </summary>
    private static int next;
    private HttpClient Client => api.Client;

    /// <summary>
    /// All three prices are equal, so the line carries no discount; the barcode defaults to "111"
    /// and ProductCode is "P" plus the id.
    /// </summary>
    private static object Line(int id, string name, decimal price, float quantity, string barcode = "111") => new
    {
        Id = id, ProductName = name, PriceBeforeDiscount = price, PriceAfterDiscount = price, PriceOriginal = price,
        Barcode = barcode, ProductCode = "P" + id, Quantity = quantity, DateCreate = DateTime.Now
    };

    private async Task<int> NewList(string byUser, params object[] lines)
    {
        // Suma 1 is sent because a zero Suma is refused (see the last test); the stored total is
        // worked out from the lines, as J31 shows with 12.5.
        var response = await Client.PostAsJsonAsync("api/ShoppingList", new { ByUser = byUser, Suma = 1, ShoppingLists = lines });
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(text.StartsWith("OK "), text);
        return int.Parse(text[3..]);
    }

    private decimal Suma(int id) => api.Scalar<decimal>("Shop", "select Suma from ShoppingListSummary where DocumentId=@id", new { id });

    /// <summary>
    /// For example, counter 3 gives "T3_" plus the first six hex characters of a new Guid, so names
    /// stay unique across runs too.
    /// </summary>
    private static string User() => "T" + Interlocked.Increment(ref next) + "_" + Guid.NewGuid().ToString("N")[..6];

    [Fact]
    public async Task J31_J35_new_list_totals_its_lines_and_gives_them_back()
    {
        var id = await NewList(User(), Line(1, "Pivo", 1.5m, 4), Line(2, "Syr", 3.25m, 2));
        // The stored total is 1.5 × 4 + 3.25 × 2 = 6 + 6.5 = 12.5.
        Assert.Equal(12.5m, Suma(id));
        var lines = await Client.GetFromJsonAsync<JsonArray>("api/ShoppingList/id?id=" + id);
        Assert.Equal(new[] { "Pivo", "Syr" }, lines.Select(l => (string)l["productName"]).OrderBy(n => n));
    }

    [Fact]
    public async Task J32_add_one_product_raises_the_total_or_starts_a_list()
    {
        var user = User();
        var id = await NewList(user, Line(1, "Pivo", 1.5m, 2));
        var added = await Client.PostAsJsonAsync($"api/ShoppingList/{id}", new { DocumentId = id, Id = 2, ProductName = "Vino", PriceAfterDiscount = 6m, Quantity = 1.5f, ByUser = user, DateCreate = DateTime.Now });
        Assert.Equal("OK", await added.Content.ReadAsStringAsync());
        // The list started at 1.5 × 2 = 3, and the added line of 6 × 1.5 = 9 raises it to 12.
        Assert.Equal(12m, Suma(id));

        // Posting a single product to document 0 starts a new list, and the reply carries its id
        // as "OK <id>".
        var started = await Client.PostAsJsonAsync("api/ShoppingList/0", new { DocumentId = 0, Id = 1, ProductName = "Voda", PriceAfterDiscount = 0.5m, Quantity = 6, ByUser = user, DateCreate = DateTime.Now });
        var text = await started.Content.ReadAsStringAsync();
        Assert.StartsWith("OK ", text);
        // The new list holds only this line: 0.5 × 6 = 3.
        Assert.Equal(3m, Suma(int.Parse(text[3..])));
    }

    [Fact]
    public async Task J33_update_replaces_the_lines_and_the_total()
    {
        var user = User();
        var id = await NewList(user, Line(1, "Pivo", 1.5m, 2));
        var response = await Client.PutAsJsonAsync("api/ShoppingList", new { DocumentId = id, ByUser = user, ShoppingLists = new[] { Line(1, "Rum", 10m, 1), Line(2, "Cola", 2m, 3) } });
        Assert.Equal("OK", await response.Content.ReadAsStringAsync());
        // The PUT replaces the old Pivo line, so the total is 10 × 1 + 2 × 3 = 16, not 19.
        Assert.Equal(16m, Suma(id));
        var lines = await Client.GetFromJsonAsync<JsonArray>("api/ShoppingList/id?id=" + id);
        Assert.Equal(new[] { "Cola", "Rum" }, lines.Select(l => (string)l["productName"]).OrderBy(n => n));
    }

    [Fact]
    public async Task J34_J36_delivery_note_pdf_with_net_prices_marks_printed_and_takes_stock()
    {
        // "77" plus the last eleven tick digits makes a 13-character barcode unlikely to exist
        // already.
        var barcode = "77" + DateTime.Now.Ticks.ToString()[^11..];
        // The stock product starts with 10 units, so the stock taken by printing can be checked
        // below.
        Assert.Equal(HttpStatusCode.OK, (await Client.PostAsJsonAsync("api/Sklads", new { Nazov = "Kava", Barcode = barcode, Cena = 12m, Mnozstvo = 10 })).StatusCode);
        // This line shares the barcode, and 9.6 after discount against 12 before is a 20%
        // discount.
        var discounted = new { Id = 2, ProductName = "Caj", PriceBeforeDiscount = 12m, PriceAfterDiscount = 9.6m, PriceOriginal = 12m, Barcode = barcode, Quantity = 1f, DateCreate = DateTime.Now };
        var id = await NewList(User(), Line(1, "Kava", 12m, 3, barcode), discounted);
        var unprinted = await Client.GetFromJsonAsync<JsonArray>("api/ShoppingList?Printed=false");
        Assert.Contains(unprinted, s => (int)s["documentId"] == id);

        var pdf = await Client.GetAsync("api/ShoppingList/pdf?id=" + id);
        Assert.Equal("application/pdf", pdf.Content.Headers.ContentType.MediaType);
        // Latin1 turns every byte into one character, so the Contains checks can find text written
        // into the PDF bytes.
        var text = Encoding.Latin1.GetString(await pdf.Content.ReadAsByteArrayAsync());
        Assert.StartsWith("%PDF", text);
        // Both expected prices equal the line price divided by 1.2: 12 / 1.2 = 10.00 and 9.6 / 1.2
        // = 8.00.
        Assert.Contains("cenapozlava=10.00", text);
        Assert.Contains("DodaciListID: " + id, text);
        Assert.Contains("cenapozlava=8.00", text);
        // (12 - 9.6) / 12 = 20%; the trailing space keeps this from matching a longer number such
        // as 200.
        Assert.Contains("rabat=20 ", text);

        var printed = await Client.GetFromJsonAsync<JsonArray>("api/ShoppingList?Printed=true");
        Assert.Contains(printed, s => (int)s["documentId"] == id);
        Assert.DoesNotContain(await Client.GetFromJsonAsync<JsonArray>("api/ShoppingList?Printed=false"), s => (int)s["documentId"] == id);
        // Printing took 3 + 1 = 4 units off the 10 in stock, leaving 6.
        Assert.Equal(6f, api.Scalar<float>("Sklad", "select Surplus from Sklad where Barcode=@barcode", new { barcode }));
        // The generated PDF is also saved as a file under the fixture's data folder.
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(api.Data, "pdf"), "*.pdf"));

        // Asking again for a list that is already printed still returns a PDF.
        var again = await Client.GetAsync("api/ShoppingList/pdf?id=" + id);
        Assert.Equal("application/pdf", again.Content.Headers.ContentType.MediaType);
        Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync("api/ShoppingList/pdf?id=999999")).StatusCode);
    }

    [Fact]
    public async Task J37_nickname_rename_moves_the_table_prefix()
    {
        // The table prefix is "N" plus six hex characters, so it is new on every run.
        var table = "N" + Guid.NewGuid().ToString("N")[..6];
        var id = await NewList(table + "_anna", Line(1, "Pivo", 1m, 1));
        // This user name starts with the same characters but continues with "0" before the
        // underscore, so the rename must leave it alone.
        var other = await NewList(table + "0_x", Line(1, "Pivo", 1m, 1));
        // Both names travel in the query string, and the request has no body.
        var response = await Client.PutAsync($"api/ShoppingList/NickName?OldTableId={table}&NewTableId=X{table}", null);
        Assert.Equal("true", await response.Content.ReadAsStringAsync());
        Assert.Equal($"X{table}_anna", api.Scalar<string>("Shop", "select ByUser from ShoppingListSummary where DocumentId=@id", new { id }));
        // Only the exact prefix followed by "_" was renamed; the "0_x" user still has the old
        // prefix.
        Assert.Equal($"{table}0_x", api.Scalar<string>("Shop", "select ByUser from ShoppingListSummary where DocumentId=@other", new { other }));
    }

    [Fact]
    public async Task J38_J39_delete_a_line_lowers_the_total_and_the_last_one_or_a_list_delete_removes_it()
    {
        var id = await NewList(User(), Line(1, "Pivo", 1.5m, 2), Line(2, "Syr", 4m, 1));
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/ShoppingList/{id}/1")).Content.ReadAsStringAsync());
        Assert.Equal(4m, Suma(id));
        await Client.DeleteAsync($"api/ShoppingList/{id}/2");
        // Removing the last line removes the summary row too.
        Assert.Equal(0, api.Scalar<int>("Shop", "select count(*) from ShoppingListSummary where DocumentId=@id", new { id }));
        var free = await NewList(User(), Line(1, "Voda", 0m, 1), Line(2, "Syr", 4m, 1));
        await Client.DeleteAsync($"api/ShoppingList/{free}/2");
        Assert.Equal(1, api.Scalar<int>("Shop", "select count(*) from ShoppingListSummary where DocumentId=@free", new { free }));

        var other = await NewList(User(), Line(1, "Pivo", 1.5m, 2));
        Assert.Equal("OK", await (await Client.DeleteAsync($"api/ShoppingList/{other}")).Content.ReadAsStringAsync());
        // Deleting a whole list removes both its lines and its summary.
        Assert.Equal(0, api.Scalar<int>("Shop", "select count(*) from ShoppingList where DocumentId=@other", new { other }));
        Assert.Equal(0, api.Scalar<int>("Shop", "select count(*) from ShoppingListSummary where DocumentId=@other", new { other }));
    }

    [Fact]
    public async Task J40_delete_all_printed_leaves_the_unprinted()
    {
        var printed = await NewList(User(), Line(1, "Pivo", 1m, 1));
        var open = await NewList(User(), Line(1, "Pivo", 1m, 1));
        // The printed flag is set in the database directly, so this test does not depend on the
        // PDF endpoint.
        api.Sql("Shop", "update ShoppingListSummary set isPrinted=1 where DocumentId=@printed", new { printed });
        var response = await Client.DeleteAsync("api/ShoppingList/Printed?Printed=true");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The count covers the whole table, so the delete must leave no printed list from any
        // test.
        Assert.Equal(0, api.Scalar<int>("Shop", "select count(*) from ShoppingListSummary where isPrinted=1"));
        Assert.Equal(1, api.Scalar<int>("Shop", "select count(*) from ShoppingListSummary where DocumentId=@open", new { open }));
    }

    [Fact]
    public async Task Validators_refuse_zero_total_nameless_line_and_document_0()
    {
        // Each request below breaks one rule and checks only that the validator's message appears
        // in the body.
        var zero = await Client.PostAsJsonAsync("api/ShoppingList", new { ByUser = "T1", Suma = 0, ShoppingLists = new object[0] });
        Assert.Contains("Suma Must not equal to Zero", await zero.Content.ReadAsStringAsync());
        var nameless = await Client.PostAsJsonAsync("api/ShoppingList/5", new { DocumentId = 5, PriceAfterDiscount = 1m, Quantity = 1, ByUser = "T1" });
        Assert.Contains("ProductName is required!", await nameless.Content.ReadAsStringAsync());
        Assert.Contains("Document Id is required and not equals to Zero", await (await Client.DeleteAsync("api/ShoppingList/0")).Content.ReadAsStringAsync());
        Assert.Contains("Document id is required!", await (await Client.GetAsync("api/ShoppingList/id?id=0")).Content.ReadAsStringAsync());
    }
}
