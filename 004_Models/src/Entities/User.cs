/*
 * User account model with a list of rights, plus extension helpers. ToStringSQL and
 * ToListUserRight convert rights to and from an "id:value;" string, which stores the UserRights
 * integer values, and ToBarcode fits a barcode string to 13 characters.
 */
using Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Models.Entities
{
    public class User
    {
        public int Id { get; set; }
        [Required]
        public string Username { get; set; }
        public string Password { get; set; } 
        /// <summary>
        /// Validation fails unless this value equals Password.
        /// </summary>
        [Compare("Password", ErrorMessage = "两次输入的密码不匹配")]
        public string ComfirmPassword { get; set; } 
        public int MaxPasswordTryTime { get; set; }
        public DateTime LastLogin { get; set; } 
        public List<UserRight> UserRights { get; set; } = new List<UserRight>();
    }
    public class UserRight
    {
        public UserRights ID { get; set; }
        public bool Value { get; set; }
    }
    public static class ExtenstionMethods
    {
        public static string ToStringSQL(this List<UserRight> userRights)
        {
            string result = string.Empty;
            foreach (var u in userRights)
            {
                // Only granted rights are written: ChangePrice and Price2 set to true give
                // "4:True;6:True;". An empty list, or one with every right false, gives "".
                if (u.Value)
                {
                    result = result + string.Format("{0}:{1};", (int)u.ID, u.Value);
                }
            }
            return result;
        }
        public static List<UserRight> ToListUserRight(this string str)
        {
            List<UserRight> userRights = new List<UserRight>();
            // Starts with one false entry for each UserRights value, so rights missing from the
            // string stay false.
            foreach (var u in Enum.GetValues(typeof(UserRights)))
            {
                UserRight userRight = new UserRight() { ID = (UserRights)u, Value = false };
                userRights.Add(userRight);
            }
            // Any failure ends parsing: an id outside the enum makes FirstOrDefault null, and a
            // pair with no value fails too. Pairs read before the failure keep their values. A
            // null str leaves every right false.
            try
            {
                foreach (var s in str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] ss = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    userRights.Where(u => (int)u.ID == Int32.Parse(ss[0])).FirstOrDefault().Value = Boolean.Parse(ss[1]);
                }
            }
            catch (Exception) { }
            return userRights;
        }
        public static string ToBarcode(this string str, bool PadZero)
        {
            if (str.Length == 13)
            {
                // A leading "!" becomes a space, but Replace also swaps every other '!' in the
                // string.
                if(str.StartsWith("!"))
                {
                    return str.Replace("!"," ");
                }
                return str;
            }
            else if (str.Length > 13)
            {
                return str.Substring(0, 13);
            }
            else if (str.Length == 12)
            {
                // Only 12-character input follows PadZero: "590123412345" becomes "0590123412345"
                // with it and " 590123412345" without it.
                if (PadZero)
                {
                    return str.PadLeft(13, '0');
                }
                else
                {
                    return str.PadLeft(13);
                }
            }
            else
            {
                // Input shorter than 12 characters is always padded on the left with spaces,
                // whatever PadZero says.
                return str.PadLeft(13);
            }
        }
    }
}
