/*
 * Label data for one item: its name, codes and three prices, plus a Discount text computed from
 * PovCena and Cena.
 */
using System;

namespace Models.App
{
   public class StockLable
    {
        public int Id { get; set; }
        public string Nazov { get; set; }
        public string Barcode { get; set; } = string.Empty;
        public string Kod { get; set; } = string.Empty;
        public string Element { get; set; } = string.Empty;
        public decimal Cena { get; set; }
        public decimal PovCena { get; set; }
        public decimal ZakladCena { get; set; }
        public string Discount
        {
            get
            {
                // A percentage appears only when PovCena exceeds Cena, and it is floored: PovCena
                // 10 and Cena 7.5 give 2.5*100/10 = 25, so "-25%"; 9 and 7 give 22.2, so "-22%".
                // Otherwise Discount is empty.
                if(PovCena-Cena > 0)
                {
                    return "-"+Math.Floor((PovCena - Cena) * 100 / PovCena).ToString()+"%";
                }
                return string.Empty;
            }
        }
        public string PackageInfo { get; set; }
    }
}
