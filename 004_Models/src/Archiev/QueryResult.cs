/*
 * Record is a dated sum with an integer Typ; QueryResult adds the desk name to it.
 */
using System;
using System.Text.Json.Serialization;

namespace Models.Archiev
{
    public class Record
    {
        /// <summary>
        /// System.Text.Json reads and writes these camelCase names, and it matches them
        /// case-sensitively by default.
        /// </summary>
        [JsonPropertyName("dateAndTime")]
        public DateTime DateAndTime { get; set; }
        [JsonPropertyName("suma")]
        public decimal Suma { get; set; }
        [JsonPropertyName("typ")]
        public int Typ { get; set; }
    }
    public class QueryResult : Record
    {
        [JsonPropertyName("deskName")]
        public string DeskName { get; set; }
    }
}
