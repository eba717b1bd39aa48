/*
 * Three wrappers that each carry one string: a Code, a Nazov or an Element value.
 */
namespace Models.App
{
    public class AvailableCode
    {
        public string Code { get; set; }    
    }
    public class AvailableNazov
    {
        public string Nazov { get; set; }
    }
    public class AvailableElement
    {
        public string Element { get; set; }
    }
}
