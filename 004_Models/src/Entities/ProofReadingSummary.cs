/*
 * Groups the ProofReading lines of one ProofId with a creation date. WareHouseName and ByUser
 * start empty, not null, and Items starts null.
 */
using System;
using System.Collections.Generic;

namespace Models.Entities
{
    public class ProofReadingSummary
    {
        public List<ProofReading> Items { get; set; }
        public DateTime CreateDate { get; set; }
        public int ProofId { get; set; }
        public string WareHouseName { get; set; } = string.Empty;
        public string ByUser { get; set; }= string.Empty;
    }
}
