/*
 * Extends Stock with a Guid, a remark and a creation time, the same fields
 * MarkDownHistoryListHeader holds.
 */
using Models.Entities;
using System;

namespace Models.App.Promotion
{
    public class MarkDownStock : Stock
    {
        public Guid Id { get; set; }
        public string Remark { get; set; }
        public DateTime Created { get; set; }
    }
}
