/*
 * Saves stock items through SkladRepository and then posts each one, as Tovar JSON, to the URL
 * under ThirdPart:Url. Add and Update let the base class write first, then map the prices and
 * discount to invariant two-decimal text. A failed post is only printed, so callers still get the
 * base row count.
 */
using LorvaTec.Application.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Models.Entities;
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace LorvaTec.Infrastructure.Repositories
{
    /// <summary>
    /// SkladRepository that also sends each created or updated product, as Tovar JSON, to the
    /// third-party service at ThirdPart:Url.
    /// </summary>
    public class SkladRepositoryThirdParty : SkladRepository, ISkladsRepository
    {
        /// <summary>
        /// Static, so all instances share one client and its connections.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();
        private readonly IConfiguration configuration;

        public SkladRepositoryThirdParty(IConfiguration configuration, IHostingEnvironment hostingEnvironment) : base(configuration, hostingEnvironment)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// new hides the base method. Because the class names ISkladsRepository again, interface
        /// calls reach this one, but a call through a SkladRepository reference runs the base
        /// method and sends nothing.
        /// </summary>
        public new async Task<int> Add(Sklad entity)
        {
            var affectedRow = await base.Add(entity);
            await SendToThirdParty(entity);
            return affectedRow;
        }

        public new async Task<int> Update(Sklad entity)
        {
            var affectedRow = await base.Update(entity);
            await SendToThirdParty(entity);
            return affectedRow;
        }

        private async Task SendToThirdParty(Sklad entity)
        {
            // E.g. PovCena 20 and Cena 15 give 5 / 20 * 100 = 25; when PovCena is not above Cena
            // the discount is 0.
            var discount = entity.PovCena > entity.Cena ? (entity.PovCena - entity.Cena) / entity.PovCena * 100 : 0;
            var tovar = new Tovar
            {
                product_model = entity.Kod,
                product_barcode = entity.Barcode,
                product_description = entity.Nazov,
                unit_price = entity.Cena.ToString("F2", CultureInfo.InvariantCulture),
                unit_price_102 = entity.Cena.ToString("F2", CultureInfo.InvariantCulture),
                unit_price_10201 = entity.Cena2.ToString("F2", CultureInfo.InvariantCulture),
                discount_percent = discount,
                discount_percent_102 = discount.ToString("F2", CultureInfo.InvariantCulture),
                discount_percent_10201 = discount.ToString("F2", CultureInfo.InvariantCulture)
            };
            // A network error or a non-success status ends in the catch, and the saved row stays.
            try
            {
                var content = new StringContent(JsonSerializer.Serialize(tovar), Encoding.UTF8, "application/json");
                (await client.PostAsync(configuration["ThirdPart:Url"], content)).EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
