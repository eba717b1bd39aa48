/*
 * A Record plus a Doklad string serialized as "doklad". TemporarySavingList groups these under a
 * BaseList's ZalvoZoID, shop and desk.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Models.Archiev
{
    public class TemporarySaving : Record
    {
        [JsonPropertyName("doklad")]
        public string Doklad { get; set; }
    }
    public class TemporarySavingList : BaseList
    {
        public List<TemporarySaving> Records { get; set; }
    }
}
