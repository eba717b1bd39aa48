/*
 * Reads and writes the MoreSurplus text: an optional Color section and Size section joined by '|',
 * each holding name^quantity pairs that end in ';'. An example is "Color:Red^2;Blue^1;|Size:M^3;".
 * The get methods cut a section out, getDictionary turns it into totals per name, and the
 * GetString overloads build the text back. Merge chains all three to add two strings together.
 */
using Models.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.ExtenstionMethods
{
    public static class MoreSurplus
    {
      
        /// <summary>
        /// Returns the Size section body without its "Size:" prefix, checking only the first two
        /// '|' pieces. For "Color:Red^1;|Size:M^2;" it returns "M^2;". It returns empty when no
        /// Size section is found.
        /// </summary>
        public static string getSizeString(this string moreSurplus)
        {
            try
            {
                if (moreSurplus.Contains("|"))
                {
                    string[] temp = moreSurplus.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (temp[0].StartsWith("Size:"))
                    {
                        return temp[0].Substring(5);
                    }
                    else
                    {
                        // The second piece must be longer than one character before its prefix is
                        // tested.
                        if(temp.Length>1 && temp[1].Length>1)
                        {
                            if (temp[1].StartsWith("Size:"))
                            {
                                return temp[1].Substring(5);
                            }
                        }
                    }                    
                }
                else
                {
                    if (moreSurplus.StartsWith("Size:"))
                    {
                        return moreSurplus.Substring(5);
                    }
                }
                return string.Empty;
            }
            catch (Exception)
            {
                // Null input throws in Contains and ends up here as an empty result.
                return string.Empty;
            }
        }
        /// <summary>
        /// Mirrors getSizeString but looks for the six-character "Color:" prefix, so
        /// "Color:Red^1;|Size:M^2;" yields "Red^1;".
        /// </summary>
        public static string getColorString(this string moreSurplus)
        {
            try
            {
                if (moreSurplus.Contains("|"))
                {
                    string[] temp = moreSurplus.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (temp[0].StartsWith("Color:"))
                    {
                        return temp[0].Substring(6);
                    }
                    else
                    {
                        if (temp.Length > 1 && temp[1].Length > 1)
                        {
                            if (temp[1].StartsWith("Color:"))
                            {
                                return temp[1].Substring(6);
                            }
                        }
                    }
                }
                else
                {
                    if (moreSurplus.StartsWith("Color:"))
                    {
                        return moreSurplus.Substring(6);
                    }
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits a section body on ';' into MoreInfoSurplus items, each marked valid, with the
        /// text before '^' as Name and the number after it as Quantity. Blank input gives an empty
        /// list.
        /// </summary>
        public static List<MoreInfoSurplus> GetMoreInfoSurplus(this string moreInfoString)
        {
            List<MoreInfoSurplus> moreInfoSurpluses = new List<MoreInfoSurplus>();
            if (!string.IsNullOrWhiteSpace(moreInfoString))
            {
                foreach (string s in moreInfoString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    // Every entry needs a '^' followed by a number. If it is missing, the
                    // exception from Substring or Convert.ToSingle reaches the caller, because
                    // nothing here catches it.
                    moreInfoSurpluses.Add(new MoreInfoSurplus { IsValid = true, Name = s.Substring(0, s.IndexOf("^")), Quantity = Convert.ToSingle(s.Substring(s.IndexOf("^") + 1)) });
                }
            }
            return moreInfoSurpluses;
        }


        /// <summary>
        /// Adds the quantities of MoreInfo2 into moreInfo1 name by name, separately for colors and
        /// sizes. Merging "Color:Red^1;|Size:M^2;" with "Color:Red^3;Blue^1;" gives Red 4, Blue 1
        /// and M 2. Neither input string is changed.
        /// </summary>
        public static string Merge(this string moreInfo1, string MoreInfo2)
        {

            // getDictionary does not catch errors, so a name repeated inside one section makes
            // Dictionary.Add throw here.
            Dictionary<string, float> ColorGroup1 = moreInfo1.getColorString().getDictionary();
            Dictionary<string, float> SizeGroup1 = moreInfo1.getSizeString().getDictionary();
            Dictionary<string, float> ColorGroup2 = MoreInfo2.getColorString().getDictionary();
            Dictionary<string, float> SizeGroup2 = MoreInfo2.getSizeString().getDictionary();

            foreach (var g in ColorGroup2)
            {
                float v;
                if (ColorGroup1.TryGetValue(g.Key, out v))
                {
                    v += g.Value;
                    ColorGroup1[g.Key] = v;
                }
                else
                {
                    ColorGroup1.Add(g.Key, g.Value);
                }
            }


            foreach (var s in SizeGroup2)
            {
                float v;
                if (SizeGroup1.TryGetValue(s.Key, out v))
                {
                    v += s.Value;
                    SizeGroup1[s.Key] = v;
                }
                else
                {
                    SizeGroup1.Add(s.Key, s.Value);
                }
            }


            return GetString(ColorGroup1, SizeGroup1);
        }
        /// <summary>
        /// Rebuilds the text from the two dictionaries. Each group is written only when it is
        /// non-empty, and pairs appear in the dictionary's enumeration order.
        /// </summary>
        public static string GetString(Dictionary<string, float> ColorGroup, Dictionary<string, float> SizeGroup)
        {


            string colorString = string.Empty;

            if (ColorGroup.Count > 0)
            {
                colorString = "Color:";
                foreach (var g in ColorGroup)
                {
                    colorString += string.Format("{0}^{1};", g.Key, g.Value);


                }
            }



            string sizeString = string.Empty;
            if (SizeGroup.Count > 0)
            {
                sizeString = "Size:";
                foreach (var s in SizeGroup)
                {
                    sizeString += string.Format("{0}^{1};", s.Key, s.Value);
                }
            }

            // With colors present, '|' is always added, even when the size part is empty, as in
            // "Color:Red^1;|". The get methods still parse that form.
            if (!string.IsNullOrWhiteSpace(colorString))
                return colorString + "|" + sizeString;
            else
            {
                if (!string.IsNullOrWhiteSpace(sizeString))
                {
                    return sizeString;
                }
                
                return string.Empty;
            }
        }

        /// <summary>
        /// Same layout as the dictionary overload, but it writes only entries whose IsValid is set.
        /// </summary>
        public static string GetString(List<MoreInfoSurplus> ColorGroup, List<MoreInfoSurplus> SizeGroup)
        {
            

            string colorString = string.Empty;

            if (ColorGroup.Count > 0)
            {
                colorString = "Color:";
                foreach(MoreInfoSurplus c in ColorGroup)
                {
                    // The "Color:" prefix is written whenever the list is non-empty, even when no
                    // entry is valid, in which case "Color:" stands alone before '|'.
                    if (c.IsValid)
                        colorString += string.Format("{0}^{1};", c.Name, c.Quantity);
                }
            }



            string sizeString = string.Empty;
            if (SizeGroup.Count > 0)
            {
                sizeString = "Size:";
                foreach (MoreInfoSurplus s in SizeGroup)
                {
                    if (s.IsValid)
                        sizeString += string.Format("{0}^{1};", s.Name, s.Quantity);
                }
            }            

            if (!string.IsNullOrWhiteSpace(colorString))
                return colorString + "|" + sizeString;
            else
            {
                if (!string.IsNullOrWhiteSpace(sizeString))
                {                    
                    return sizeString;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Writes the entries verbatim, joined by ';' with no trailing ';', unlike the other
        /// overloads. getDictionary splits with RemoveEmptyEntries, so it reads both forms.
        /// </summary>
        public static string GetString(List<string> ColorGroup, List<string> SizeGroup)
        {
            string colorString = string.Empty;

            if (ColorGroup.Count > 0)
            {
                colorString = "Color:" + string.Join(";", ColorGroup);
            }

            string sizeString = string.Empty;
            if (SizeGroup.Count > 0)
            {
                sizeString = "Size:" + string.Join(";", SizeGroup);
            }

            if (!string.IsNullOrWhiteSpace(colorString))
                return colorString + "|" + sizeString;
            else
            {
                if (!string.IsNullOrWhiteSpace(sizeString))
                {    
                    return sizeString;
                }

                return string.Empty;
            }

        }
        
        /// <summary>
        /// Turns a section body such as "Red^2;Blue^1;" into a map from name to quantity. Blank or
        /// null input gives an empty map.
        /// </summary>
        public static Dictionary<string, float> getDictionary(this string moreInfo)
        {
            Dictionary< string ,float> Dic = new Dictionary<string, float>();
            if (!string.IsNullOrWhiteSpace(moreInfo))
            {
                foreach (string s in moreInfo.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] temp = s.Split("^".ToCharArray());
                    // A repeated name throws on Add, and an entry without '^' throws on temp[1];
                    // this method catches neither.
                    Dic.Add(temp[0], Convert.ToSingle(temp[1]));
                }
            }
            return Dic;
        }


    }
}
