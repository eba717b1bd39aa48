/*
 * Carries a list of barcode and quantity pairs, with each quantity held as a float.
 */
using System.Collections.Generic;

namespace Models.App
{
    public class AllocateRecords
    {
        public List<Allocate> Allocates { get; set; }
    }
    public class Allocate
    {
        public string Barcode { get; set; }
        public float Quantity { get; set; }
    }
}
