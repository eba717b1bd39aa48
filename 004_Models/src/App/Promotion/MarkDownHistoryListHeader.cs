/*
 * Header of one markdown entry: its Guid, creation time and remark.
 */
using System;

namespace Models.App.Promotion
{
    public class MarkDownHistoryListHeader
    {
        public DateTime Created { get; set; }
        public string Remark { get; set; }
        public Guid Id { get; set; }
    }
}
