using Models.Entities;

namespace Models.App
{
   /// <summary>
   /// A User with the ZalvoZoId it logged in under.
   /// </summary>
   public class AppLogUser:User
    {
        public string ZalvoZoId { get; set; }
    }
}
