/*
 * Plain customer record with contact fields, a memo and a discount rate stored as a byte, so it is
 * limited to 0–255.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.App
{
    public class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public byte DiscountRate { get; set; }
        public string Memo { get; set; }
    }
}
