/*
 * Client login model with a required id and password, plus extension methods that turn a shop list
 * into one delimited string and back. ToShopsString and ToShopList share the
 * "name;group;zalvoZoId;guid|" layout, so a change to one must be mirrored in the other.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace Models.Archiev
{
    public class Client
    {
        /// <summary>
        /// Required on this nullable int fails validation when ClientID is null. Each Required here
        /// carries its own error message.
        /// </summary>
        [Required(ErrorMessage = "用户号是必须的")]
        public int? ClientID { get; set; }
        public string ClientName { get; set; }
        [Required(ErrorMessage = "密码是必须的")]
        public string Passwords { get; set; }
        public string OldPasswords { get; set; }
        public List<NewShop> Shops { get; set; }
    }
    public static class ExtenstionMethods
    {
        /// <summary>
        /// Each shop is written as "name;group;zalvoZoId;guid|". A ';' or '|' inside a name or group
        /// corrupts the format, because nothing is escaped. Country and SecurityCode are not
        /// stored.
        /// </summary>
        public static string ToShopsString(this List<NewShop> shops)
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (var shop in shops)
            {
                strBuilder.Append(shop.ShopName).Append(";");
                strBuilder.Append(shop.GroupName).Append(";");
                strBuilder.Append(shop.ZalvoZoId).Append(";");
                // Guid.ToString gives the default hyphenated form, which Guid.Parse in ToShopList
                // reads back.
                strBuilder.Append(shop.ShopGuid.ToString());
                strBuilder.Append("|");
            }
            return strBuilder.ToString();
        }
        public static List<NewShop> ToShopList(this string shops)
        {
            List<NewShop> newShopsList = new List<NewShop>();
            // Empty entries are dropped, so the trailing '|' after the last shop adds nothing, and
            // an empty string gives an empty list.
            foreach (var shop in shops.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Empty fields are kept so that positions stay fixed. Fewer than four fields
                // throws IndexOutOfRangeException, a malformed guid throws FormatException, and
                // extra fields are ignored. Country and SecurityCode stay null.
                var shopInfo = shop.Split(";".ToCharArray(), System.StringSplitOptions.None);
                NewShop newShop = new NewShop()
                {
                    ShopName = shopInfo[0],
                    GroupName = shopInfo[1],
                    ZalvoZoId = shopInfo[2],
                    ShopGuid = System.Guid.Parse(shopInfo[3])
                };
                newShopsList.Add(newShop);
            }
            return newShopsList;
        }
    }
}
