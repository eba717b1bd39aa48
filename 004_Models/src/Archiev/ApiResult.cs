/*
 * Lowercase key and value pair: a boolean flag with a string value.
 */
namespace Models.Archiev
{
    public class ApiResult
    {
        public bool key { get; set; }
        public string value { get; set; }
    }
}
