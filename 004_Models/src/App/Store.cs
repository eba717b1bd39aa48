/*
 * Minimal store record of an id and a name; Id is virtual, so a subclass may override it.
 */
namespace Models.App
{
    public class Store
    {
        public virtual int Id { get; set; }
        public string Name { get; set; }
    }
}
