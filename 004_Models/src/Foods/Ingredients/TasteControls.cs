/*
 * Turns a taste expression into groups. '|' separates groups and '-' separates the choices within
 * one group. The first choice of each group starts checked and the rest unchecked, so
 * "Mild-Hot|Salt" gives Mild checked, Hot unchecked, and Salt checked on its own.
 */
using System;
using System.Collections.Generic;

namespace Models.Foods.Ingredients
{
   public class TasteControls
    {
        public List<TasteGroup> TasteGroups { get; set; }
        
        public TasteControls(string express)
        {
          
            TasteGroups = new List<TasteGroup>();

            // Blank input leaves an empty, non-null list.
            if (string.IsNullOrWhiteSpace(express))
                return;

           

            foreach (string c in express.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                TasteGroup tasteGroup = new TasteGroup();
                tasteGroup.Tastes = new List<Taste>();
                //Group
                if (c.Contains("-"))
                {
                  
                    string[] tastes = c.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    bool split_First = false;
                    foreach (string t in tastes)
                    {
                        // split_First turns true after the first item, so only the first choice is
                        // checked.
                        tasteGroup.Tastes.Add(new Taste() { Checked = !split_First, Text = t });
                        split_First = true;
                    }
                }
                else
                {
                    //Single
                    tasteGroup.Tastes.Add(new Taste() { Checked = true, Text = c });
                }
                TasteGroups.Add(tasteGroup);
            }

            
        }
    }
}
