/*
 * Shows the spell levels from DataLists for one class, plus a button that opens every spell passed
 * in for that class. When a level is selected, its position in the Levels list is used as the
 * level number. Spells whose Classes text contains the exact entry "<class in lower case> <level>"
 * are collected and pushed as an ItemList without duplicates, or an alert is shown when none
 * match. Selection is cleared at the end so the same level can be chosen again.
 */
using CCforPathfinder.Cells;
using CCforPathfinder.Pages;
using CCforPathfinder.Data;
using CCforPathfinder.Models;
using CCforPathfinder.Services;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CCforPathfinder.Views
{
    public class SpellLevelsView : ContentPage
    {
        private DataLists dataLists;
        private ListView listView;
        


        public SpellLevelsView(List<Spell> data, string ClassName)
        {
            dataLists = new DataLists();
            listView = new ListView();
            if (Device.RuntimePlatform == "Android") NavigationPage.SetHasNavigationBar(this, false);
            BackgroundImage = "parchment.png";

            listView.ItemsSource = dataLists.Levels;
            listView.ItemTemplate = new DataTemplate(typeof(LevelCell));

            Button btnAllSpells = new Button { Text = "All " + ClassName + " Spells", FontSize = 20, BackgroundColor = Color.FromRgba(0, 0, 0, 40) };
            btnAllSpells.Clicked += (sender, e) => AllSpellsClicked(sender, e, data);

            // The level number is the selected item's index in Levels, so row positions must match
            // level numbers: the first row matches entries ending in 0, and the fourth row matches
            // entries ending in 3.
            listView.ItemSelected += (sender, e) => LevelSelected(sender, e, data, (listView.ItemsSource as IList).IndexOf(listView.SelectedItem), ClassName);

            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(btnAllSpells);
            stackLayout.Children.Add(listView);

            Content = stackLayout;
        }

        async void AllSpellsClicked(object sender, System.EventArgs args, List<Spell> data)
        {
            await Navigation.PushAsync(new ItemList(data));
        }

        async void LevelSelected(object sender, SelectedItemChangedEventArgs e, List<Spell> data, int index, string ClassName)
        {
            // Clearing SelectedItem at the end fires ItemSelected again with a null item; this
            // return ends that second call.
            if (((ListView)sender).SelectedItem == null) return;
            var spellsForSelectedLevel = new List<Spell>();
            var distinctSpells = new List<Spell>();
            
            for (int i = 0; i < data.Count; i++)
            {
                string[] spellClasses = data[i].Classes.Split(new string[] { ", " }, System.StringSplitOptions.None);
                
                foreach (string clazz in spellClasses)
                {
                    // With ClassName "Wizard" and index 3, only the entry "wizard 3" matches;
                    // "wizard 30" or "Wizard 3" would not.
                    if (clazz == ClassName.ToLower() + " " + index)
                    {
                        spellsForSelectedLevel.Add(data[i]);
                        // Copies each new match into distinctSpells and skips ones already present,
                        // so a spell appears at most once.
                        for (int k =0; k< spellsForSelectedLevel.Count; k++)
                            if (!distinctSpells.Contains(spellsForSelectedLevel[k])) distinctSpells.Add(spellsForSelectedLevel[k]);
                    }

                }


            }
            // A list is pushed only when something matched; otherwise an alert is shown and the
            // user stays on this page.
            if (distinctSpells.Count != 0) await Navigation.PushAsync(new ItemList(distinctSpells));
            else
            {
                DialogService ds = new DialogService();
                ds.Alert("There are no spells for this class at this level.");
            }
            ((ListView)sender).SelectedItem = null;
        }
        
    }
}
