/*
 * Drives the api/Sklads stock endpoints: creating products with a picture and a history row,
 * reading and listing them, changing stock, arrivals, shelf amounts and expiry dates, the stock
 * reports, categories, in-store barcodes and the raw query endpoint. Create serialises any
 * anonymous object to a JsonObject, fills in a fresh barcode and a default Nazov when they are
 * missing, posts it and returns the barcode, which later calls use as the product key. The
 * assertions mix HTTP reads through Get with direct reads of the "Sklad" database through
 * api.Scalar. Some tests rewrite rows through api.Sql, such as install dates and the skladsetting
 * row, to set up states the endpoints alone do not produce.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace LorvaTec.Tests;

/// <summary>Stock jobs of api/Sklads (J3–J30).</summary>
[Collection("api")]
public class SkladsTests(ApiFixture api)
{
    // A 1x1 PNG, as a client would send a product photo.
    private const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC";
    /// <summary>
    /// Shared across tests; Interlocked.Increment keeps barcodes distinct even when two are made
    /// within the same tick.
    /// </summary>
    private static int next;
    private HttpClient Client => api.Client;

    /// <summary>
    /// "29", eight tick digits and a three-digit counter make 13 characters; counter 7 adds "007",
    /// and past 999 the counter adds a fourth digit.
    /// </summary>
    private static string NewBarcode() => "29" + DateTime.Now.Ticks.ToString()[^8..] + Interlocked.Increment(ref next).ToString("D3");

    private async Task<string> Create(object fields)
    {
        // Serialising and parsing again turns any anonymous object into an editable JsonObject
        // that keeps the C# property names, so the "Barcode" and "Nazov" keys can be read and set.
        var product = JsonNode.Parse(System.Text.Json.JsonSerializer.Serialize(fields)).AsObject();
        // A missing key reads as null, so a product without a barcode gets a new one, and the same
        // value is written back and returned.
        var barcode = (string)product["Barcode"] ?? NewBarcode();
        product["Barcode"] = barcode;
        // A product without a name is refused (J3), so tests that don't care about the name still
        // get one derived from the barcode.
        product["Nazov"] ??= "Product " + barcode;
        var response = await Client.PostAsJsonAsync("api/Sklads", product);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return barcode;
    }

    /// <summary>
    /// GetFromJsonAsync throws on a non-success status, so use this only for products known to
    /// exist.
    /// </summary>
    private async Task<JsonObject> Get(string barcode) => (await Client.GetFromJsonAsync<JsonObject>("api/Sklads/" + barcode));

    /// <summary>
    /// Read as decimal so a price such as 1.2 compares exactly instead of through a float.
    /// </summary>
    private static decimal Number(JsonNode node) => node.GetValue<decimal>();

    [Fact]
    public async Task J3_create_saves_picture_and_history_and_refuses_taken_barcode_and_missing_name()
    {
        var barcode = await Create(new { Nazov = "Jogurt", Cena = 0.89m, Mnozstvo = 12, Picture = Png });
        var picture = api.Scalar<string>("Sklad", "select Picture from Sklad where Barcode=@barcode", new { barcode });
        // The picture column holds a file name ending in ".jpg", and the file must exist under the
        // web root's Images folder.
        Assert.EndsWith(".jpg", picture);
        Assert.True(File.Exists(Path.Combine(api.WebRoot, "Images", picture)));
        // Creating a product writes exactly one history row with WarningAt 0, and LastInstallQty
        // takes the starting quantity 12.
        Assert.Equal(1, api.Scalar<int>("Sklad", "select count(*) from history where barcode=@barcode and WarningAt=0", new { barcode }));
        Assert.Equal(12f, api.Scalar<float>("Sklad", "select LastInstallQty from Sklad where Barcode=@barcode", new { barcode }));

        var taken = await Client.PostAsJsonAsync("api/Sklads", new { Nazov = "Again", Barcode = barcode, Cena = 1m });
        Assert.Equal(HttpStatusCode.BadRequest, taken.StatusCode);
        // A barcode already in use is refused with 400 and the barcode in the message.
        Assert.Contains(barcode + " is already exist!", await taken.Content.ReadAsStringAsync());

        var unnamed = await Client.PostAsJsonAsync("api/Sklads", new { Barcode = NewBarcode(), Cena = 1m });
        Assert.Equal(HttpStatusCode.BadRequest, unnamed.StatusCode);
        Assert.Contains("Produce name is required!", await unnamed.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task J4_product_by_barcode_gives_picture_as_base64_and_404_for_unknown()
    {
        var barcode = await Create(new { Nazov = "Chlieb", Cena = 1.2m, Mnozstvo = 3, Picture = Png, Kod = "CH1" });
        var product = await Get(barcode);
        Assert.Equal("Chlieb", (string)product["nazov"]);
        Assert.Equal(1.2m, Number(product["cena"]));
        Assert.Equal(3f, (float)product["surplus"]);
        // The picture comes back as base64 text rather than a file name, and it starts like the
        // ".jpg" file saved on create.
        Assert.StartsWith("/9j/", (string)product["picture"]);

        var unknown = await Client.GetAsync("api/Sklads/0000000000000");
        Assert.Equal(HttpStatusCode.NotFound, unknown.StatusCode);
        // Even the 404 reply is a product object, and its nazov carries the "not found" message.
        Assert.Equal("0000000000000 is not found!", (string)(await unknown.Content.ReadFromJsonAsync<JsonObject>())["nazov"]);
    }

    [Fact]
    public async Task J5_all_products_lists_the_created_ones()
    {
        // Only Cena is given, so Create supplies both the barcode and the name.
        var barcode = await Create(new { Cena = 2m });
        var all = await Client.GetFromJsonAsync<JsonArray>("api/Sklads");
        Assert.Contains(all, p => (string)p["barcode"] == barcode);
    }

    [Fact]
    public async Task J6_update_adds_quantity_and_records_the_install()
    {
        var barcode = await Create(new { Cena = 2m, Mnozstvo = 10 });
        // The install date is moved a year back so the check at the end proves the update set it
        // to today.
        api.Sql("Sklad", "update Sklad set InstallDate=@old where Barcode=@barcode", new { old = DateTime.Today.AddYears(-1), barcode });
        var result = await Client.PutAsJsonAsync("api/Sklads", new { Nazov = "Renamed", Barcode = barcode, Cena = 2.5m, PovCena = 3m, Mnozstvo = 5 });
        Assert.Equal("1", await result.Content.ReadAsStringAsync());
        var product = await Get(barcode);
        Assert.Equal("Renamed", (string)product["nazov"]);
        // The update adds its Mnozstvo to the stored one, 10 + 5 = 15, while the name is
        // overwritten.
        Assert.Equal(15f, (float)product["mnozstvo"]);
        // viPnoDiscount reads true after the update that sent PovCena 3 with Cena 2.5.
        Assert.True((bool)product["viPnoDiscount"]);
        // LastInstallQty becomes the added 5, not the new total.
        Assert.Equal(5f, api.Scalar<float>("Sklad", "select LastInstallQty from Sklad where Barcode=@barcode", new { barcode }));
        Assert.Equal(DateTime.Today, api.Scalar<DateTime>("Sklad", "select InstallDate from Sklad where Barcode=@barcode", new { barcode }).Date);
    }

    [Fact]
    public async Task J7_delete_removes_the_product()
    {
        var barcode = await Create(new { Cena = 1m });
        // The barcode goes in the query string, and the reply is "1".
        Assert.Equal("1", await (await Client.DeleteAsync("api/Sklads?barcode=" + barcode)).Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.NotFound, (await Client.GetAsync("api/Sklads/" + barcode)).StatusCode);
    }

    [Fact]
    public async Task J8_set_stock_writes_the_change_as_history_type_1()
    {
        var barcode = await Create(new { Cena = 1m, Mnozstvo = 10 });
        Assert.Equal("1", await (await Client.PutAsync($"api/Sklads/{barcode}?surplus=4", null)).Content.ReadAsStringAsync());
        Assert.Equal(4f, (float)(await Get(barcode))["surplus"]);
        // The history row with WarningAt 1 stores the change, 4 - 10 = -6, not the new stock
        // level.
        Assert.Equal(-6f, api.Scalar<float>("Sklad", "select Mnozstvo from history where barcode=@barcode and WarningAt=1", new { barcode }));
    }

    [Fact]
    public async Task J9_new_arrival_raises_stock_and_joins_expiry_dates()
    {
        var barcode = await Create(new { Cena = 1m, Mnozstvo = 10 });
        var first = DateTime.Today.AddDays(20);
        var second = DateTime.Today.AddDays(40);
        Assert.Equal("OK", await (await Client.PutAsJsonAsync("api/Sklads/newarrival", new { Barcode = barcode, Quantity = 5, ExpiryDate = first })).Content.ReadAsStringAsync());
        Assert.Equal("OK", await (await Client.PutAsJsonAsync("api/Sklads/newarrival", new { Barcode = barcode, Quantity = 2, ExpiryDate = second })).Content.ReadAsStringAsync());
        var product = await Get(barcode);
        // 10 + 5 + 2 = 17, and both surplus and mnozstvo carry it.
        Assert.Equal(17f, (float)product["surplus"]);
        Assert.Equal(17f, (float)product["mnozstvo"]);
        // Expiry dates from each arrival are joined with "|" in the order they arrived.
        Assert.Equal($"{first:yyyy-MM-dd}|{second:yyyy-MM-dd}", (string)product["expiryDate"]);
        // LastInstallQty holds only the latest arrival, 2.
        Assert.Equal(2f, api.Scalar<float>("Sklad", "select LastInstallQty from Sklad where Barcode=@barcode", new { barcode }));
    }

    [Fact]
    public async Task J10_J11_expiry_dates_set_and_listed_within_the_days_asked()
    {
        var soon = await Create(new { Cena = 1m, Mnozstvo = 5 });
        var later = await Create(new { Cena = 1m, Mnozstvo = 5 });
        // The later date comes first, so the string checks that dates are stored as given and that
        // any of them counts for the report.
        var dates = $"{DateTime.Today.AddDays(60):yyyy-MM-dd}|{DateTime.Today.AddDays(3):yyyy-MM-dd}";
        Assert.Equal("OK", await (await Client.PutAsJsonAsync("api/Sklads/expiry", new { Barcode = soon, ExpiryDate = dates })).Content.ReadAsStringAsync());
        await Client.PutAsJsonAsync("api/Sklads/expiry", new { Barcode = later, ExpiryDate = $"{DateTime.Today.AddDays(20):yyyy-MM-dd}" });
        Assert.Equal(dates, (string)(await Get(soon))["expiryDate"]);

        // The product "soon" is listed within 7 days because its second date is 3 days away;
        // "later", 20 days away, only shows up within 30.
        var week = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/ExpiredDate/7");
        Assert.Contains(week, p => (string)p["barcode"] == soon);
        Assert.DoesNotContain(week, p => (string)p["barcode"] == later);
        var month = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/ExpiredDate/30");
        Assert.Contains(month, p => (string)p["barcode"] == later);
    }

    [Fact]
    public async Task J12_J13_shelf_amount_adds_or_overwrites_and_lists_shelves_to_refill()
    {
        var barcode = await Create(new { Cena = 1m });
        await Client.PutAsJsonAsync("api/Sklads/OnShelf", new { Barcode = barcode, AmountAddtoShelf = 3, OverWrite = false });
        await Client.PutAsJsonAsync("api/Sklads/OnShelf", new { Barcode = barcode, AmountAddtoShelf = 4, OverWrite = false });
        // Two adds without OverWrite sum to 3 + 4 = 7.
        Assert.Equal(7f, (float)(await Get(barcode))["shelves"]);
        // With 7 on the shelf the product is not in the Shelves/5 list, while after overwriting to
        // 2 it is, so 5 falls between the two amounts.
        Assert.DoesNotContain(await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Shelves/5"), p => (string)p["barcode"] == barcode);

        await Client.PutAsJsonAsync("api/Sklads/OnShelf", new { Barcode = barcode, AmountAddtoShelf = 2, OverWrite = true });
        Assert.Equal(2f, (float)(await Get(barcode))["shelves"]);
        Assert.Contains(await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Shelves/5"), p => (string)p["barcode"] == barcode);
    }

    [Fact]
    public async Task J14_warehouse_options_store_dozen_and_box()
    {
        var barcode = await Create(new { Cena = 1m });
        // The dozen and box sizes are stored as given, and the reply is "1".
        Assert.Equal("1", await (await Client.PutAsJsonAsync("api/Sklads/warehouse", new { Barcode = barcode, Dozen = 12, Box = 48 })).Content.ReadAsStringAsync());
        var product = await Get(barcode);
        Assert.Equal(12, (int)product["dozen"]);
        Assert.Equal(48, (int)product["box"]);
    }

    [Fact]
    public async Task J15_J16_new_photo_replaces_the_file_and_is_read_by_name()
    {
        var barcode = await Create(new { Cena = 1m, Picture = Png });
        var old = api.Scalar<string>("Sklad", "select Picture from Sklad where Barcode=@barcode", new { barcode });
        Assert.Equal("1", await (await Client.PutAsJsonAsync("api/Sklads/Photo", new { Barcode = barcode, Picture = Png })).Content.ReadAsStringAsync());
        var current = api.Scalar<string>("Sklad", "select Picture from Sklad where Barcode=@barcode", new { barcode });
        // A new photo gets a new file name, and the old file is removed from Images.
        Assert.NotEqual(old, current);
        Assert.False(File.Exists(Path.Combine(api.WebRoot, "Images", old)));

        var picture = await Client.GetStringAsync("api/Sklads/Picture/" + current);
        // The picture read by file name is the base64 form of that file's bytes.
        Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(api.WebRoot, "Images", current))), picture);
    }

    [Fact]
    public async Task J17_allocate_takes_each_quantity_off_stock()
    {
        var first = await Create(new { Cena = 1m, Mnozstvo = 10 });
        var second = await Create(new { Cena = 1m, Mnozstvo = 3 });
        var response = await Client.PutAsJsonAsync("api/Sklads/Allocate", new { Allocates = new[] { new { Barcode = first, Quantity = 4 }, new { Barcode = second, Quantity = 5 } } });
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(6f, (float)(await Get(first))["surplus"]);
        // Stock is not held at zero: 10 - 4 = 6 and 3 - 5 = -2.
        Assert.Equal(-2f, (float)(await Get(second))["surplus"]);
    }

    [Fact]
    public async Task J18_J19_low_and_negative_stock_reports()
    {
        var low = await Create(new { Cena = 1m, Mnozstvo = 3, WarningAt = 5 });
        var enough = await Create(new { Cena = 1m, Mnozstvo = 9, WarningAt = 5 });
        var negative = await Create(new { Cena = 1m });
        // Setting the surplus to -2 makes this product the negative one for the report below.
        await Client.PutAsync($"api/Sklads/{negative}?surplus=-2", null);

        var warning = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Warning");
        Assert.Contains(warning, p => (string)p["barcode"] == low);
        // With WarningAt 5, stock 3 is listed and stock 9 is not.
        Assert.DoesNotContain(warning, p => (string)p["barcode"] == enough);
        var negatives = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Negtive");
        Assert.Contains(negatives, p => (string)p["barcode"] == negative);
        // The negative report lists -2 but not the low, still positive 3.
        Assert.DoesNotContain(negatives, p => (string)p["barcode"] == low);
    }

    [Fact]
    public async Task J20_best_sellers_have_less_than_half_of_the_last_install_left()
    {
        var selling = await Create(new { Cena = 1m, Mnozstvo = 10 });
        var slow = await Create(new { Cena = 1m, Mnozstvo = 10 });
        var old = await Create(new { Cena = 1m, Mnozstvo = 10 });
        await Client.PutAsync($"api/Sklads/{selling}?surplus=4", null);
        await Client.PutAsync($"api/Sklads/{slow}?surplus=6", null);
        await Client.PutAsync($"api/Sklads/{old}?surplus=1", null);
        // The old product keeps only 1 of its 10, but its install date is moved three months back.
        api.Sql("Sklad", "update Sklad set InstallDate=@date where Barcode=@old", new { date = DateTime.Today.AddMonths(-3), old });

        var best = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/BestSeller");
        Assert.Contains(best, p => (string)p["barcode"] == selling);
        Assert.DoesNotContain(best, p => (string)p["barcode"] == slow);
        // Only "selling" is listed: 4 of 10 left is under half, "slow" keeps 6, and "old" is left
        // out despite having 1 because of its older install.
        Assert.DoesNotContain(best, p => (string)p["barcode"] == old);
    }

    [Fact]
    public async Task J21_J22_supplier_report_and_valuation()
    {
        var supplier = "Supplier" + NewBarcode();
        var barcode = await Create(new { Cena = 2m, Cena2 = 1.5m, Mnozstvo = 1000, Supplier = supplier });
        // Only the first 12 characters of the supplier name are sent, so the report matches a name
        // prefix.
        var report = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Warehouse/" + supplier[..12]);
        Assert.Contains(report, p => (string)p["barcode"] == barcode);

        var valuation = await Client.GetStringAsync("api/Sklads/Valuation");
        Assert.Contains("正库存总金额:", valuation);
        Assert.Contains("大库存的商品清单：", valuation);
        Assert.Contains(barcode, valuation);
        // The supplier line multiplies by the 1000 units and formats with thousands separators: 2
        // × 1000 = 2,000.00, 1.5 × 1000 = 1,500.00 and a count of 1,000.
        Assert.Contains($"\"{supplier}\":销售价:2,000.00,单价2:1,500.00,总件数:1,000", valuation);
    }

    [Fact]
    public async Task J23_J24_J25_name_and_code_lookups()
    {
        var prefix = "K" + NewBarcode();
        // 22 products share a name and get codes prefix-00 to prefix-21.
        for (int i = 0; i < 22; i++)
            await Create(new { Cena = 1m, Kod = $"{prefix}-{i:D2}", Nazov = "Lookup " + prefix });

        // Only the first six characters of the prefix are sent, so the name lookup matches part of
        // the name.
        var names = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Nazov/Lookup " + prefix[..6]);
        Assert.Contains(names, n => (string)n["nazov"] == "Lookup " + prefix);
        var codes = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Codes/" + prefix);
        Assert.Equal(22, codes.Count);
        // The code list holds 22 entries with "..." as the last one, so here 21 codes come back
        // followed by that marker.
        Assert.Equal("...", (string)codes[21]["code"]);

        // The body is a bare JSON string holding one code, which must match exactly; an unknown
        // code gives 404.
        var byCode = await Client.PostAsJsonAsync("api/Sklads/codes", prefix + "-05");
        Assert.Equal(prefix + "-05", (string)(await byCode.Content.ReadFromJsonAsync<JsonArray>())[0]["kod"]);
        Assert.Equal(HttpStatusCode.NotFound, (await Client.PostAsJsonAsync("api/Sklads/codes", "no-such-code")).StatusCode);
    }

    [Fact]
    public async Task J26_J27_J28_categories_with_their_colour_image_and_products()
    {
        var element = "Cat" + NewBarcode();
        var barcode = await Create(new { Cena = 1m, Element = element });
        var categories = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Element");
        var category = categories.Single(c => (string)c["name"] == element);
        // A category made by creating a product gets DarkRed and LOGO.png, and the colour is also
        // stored in FoodCategories.
        Assert.Equal("DarkRed", (string)category["color"]);
        Assert.Equal("LOGO.png", (string)category["imageUrl"]);
        Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(api.WebRoot, "Images", "LOGO.png"))), (string)category["imageData"]);
        Assert.Equal("DarkRed", api.Scalar<string>("Sklad", "select Color from FoodCategories where Name=@element", new { element }));

        // The search uses the first eight characters of the category name.
        var found = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Element/" + element[..8]);
        Assert.Contains(found, e => (string)e["element"] == element);
        var products = await Client.GetFromJsonAsync<JsonArray>("api/Sklads/Element/Sklad/" + element);
        // Listing the category's products finds only the one product created with it.
        Assert.Equal(barcode, (string)Assert.Single(products)["barcode"]);
    }

    private static int EanCheckDigit(string twelve)
    {
        // EAN-13 weights the twelve digits 1, 3, 1, 3 from the left; for a weighted sum of 87 the
        // digit is (10 - 7) % 10 = 3.
        int sum = 0;
        for (int i = 0; i < 12; i++) sum += (twelve[i] - '0') * (i % 2 == 0 ? 1 : 3);
        // The outer % 10 turns a sum that is already a multiple of 10 into 0 instead of 10.
        return (10 - sum % 10) % 10;
    }

    [Fact]
    public async Task J29_new_in_store_barcode_follows_the_setting_row_with_an_EAN13_check_digit()
    {
        // "215", today as yyMMdd and "105" give the twelve digits the check digit is added to.
        var today = $"215{DateTime.Today:yyMMdd}105";
        // The setting table is emptied so the single row inserted below is the only one the
        // endpoint can read.
        api.Sql("Sklad", "delete from skladsetting");
        api.Sql("Sklad", "insert into skladsetting (BarKod,memostr,RunOut,StateID,CustomerID) values (@BarKod,'0',0,'21','5')",
            new { BarKod = today + EanCheckDigit(today) });

        // The first call returns the stored code, and the next one moves the last three digits
        // from 105 to 106 with a new check digit.
        Assert.Equal(today + EanCheckDigit(today), await Client.GetStringAsync("api/Sklads/newbarcode"));
        var next = $"215{DateTime.Today:yyMMdd}106";
        Assert.Equal(next + EanCheckDigit(next), await Client.GetStringAsync("api/Sklads/newbarcode"));

        // A row from another day starts today's series from the state and customer ids.
        api.Sql("Sklad", "update skladsetting set BarKod='2152001010050'");
        // The first call after the reset is not checked; the call after it must give 100 for
        // today.
        await Client.GetStringAsync("api/Sklads/newbarcode");
        var started = $"215{DateTime.Today:yyMMdd}100";
        Assert.Equal(started + EanCheckDigit(started), await Client.GetStringAsync("api/Sklads/newbarcode"));
    }

    [Fact]
    public async Task J30_advanced_query_gives_rows_as_json_and_404_without_rows()
    {
        var barcode = await Create(new { Nazov = "Query me", Cena = 3.5m, Mnozstvo = 31 });
        var rows = await Client.PostAsJsonAsync("api/Sklads/Query", new { Sql = $"select Nazov, Mnozstvo, Barcode from Sklad where Barcode='{barcode}'", DatabaseName = "Sklad" });
        // Each row becomes an object keyed by column name, with numbers such as 31 left unquoted.
        Assert.Equal($"[{{\"Nazov\":\"Query me\",\"Mnozstvo\":31,\"Barcode\":\"{barcode}\"}}]", await rows.Content.ReadAsStringAsync());
        var quoted = await Create(new { Nazov = "Say \"hi\" \\ bye", Cena = 1m });
        var parsed = await (await Client.PostAsJsonAsync("api/Sklads/Query", new { Sql = $"select Nazov, Barcode from Sklad where Barcode='{quoted}'", DatabaseName = "Sklad" })).Content.ReadAsStringAsync();
        // Quotes and backslashes in a value must be escaped so the reply parses back to the stored
        // name.
        Assert.Equal("Say \"hi\" \\ bye", (string)JsonNode.Parse(parsed)[0]["Nazov"]);

        var none = await Client.PostAsJsonAsync("api/Sklads/Query", new { Sql = "select Nazov from Sklad where 1=0", DatabaseName = "Sklad" });
        // A query that returns no rows answers 404.
        Assert.Equal(HttpStatusCode.NotFound, none.StatusCode);
    }
}
