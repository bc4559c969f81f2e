using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;
using CCforPathfinder.Data;
using Acr.UserDialogs;
using CCforPathfinder.Models;
using CCforPathfinder.Cells;
using System.Linq;
using CCforPathfinder.Pages;
using CCforPathfinder.Services;

namespace CCforPathfinder.Views
{
    public class SpellLevelsViewSS : ContentPage
    {
        DataLists dataLists = new DataLists();
        ListView listView = new ListView();
        public SpellLevelsViewSS(List<Spell> data, string ClassName, SpellTracker spellTracker)
        {
            //for the unique Side Slide menu, we need to not display the 
            //top navigation bar on Android devices
            if (Device.RuntimePlatform == "Android")
                NavigationPage.SetHasNavigationBar(this, false);

            BackgroundImage = "parchment.png";

            //setting the source for the list
            //and customizing the way it looks
            listView.ItemsSource = dataLists.Levels;
            listView.ItemTemplate = new DataTemplate(typeof(LevelCell));

            //normal button to take the person to see all spells, not separated by class
            //this button is specific to the current class
            Button AllSpells = new Button { Text = "All " + ClassName + " Spells", FontSize = 20 };
            AllSpells.BackgroundColor = Color.FromRgba(0, 0, 0, 40);
            AllSpells.Clicked += (sender, e) => AllSpellsClicked(sender, e, data, spellTracker);

            //registers a tap event to take the person to the spell list for a specific level
            listView.ItemSelected += (sender, e) => LevelSelected(sender, e, data, (listView.ItemsSource as IList).IndexOf(listView.SelectedItem), ClassName, spellTracker);

            //layout for this page
            StackLayout stackLayout = new StackLayout();
            stackLayout.Children.Add(AllSpells);
            stackLayout.Children.Add(listView);

            //this is what is set as the content for this page
            Content = stackLayout;
        }


        private async void AllSpellsClicked(object sender, System.EventArgs args, List<Spell> data, SpellTracker spellTracker)
        {
            await Navigation.PushAsync(new ItemListSS(data, spellTracker));
        }

        private async void LevelSelected(object sender, SelectedItemChangedEventArgs e, List<Spell> data, int index, string ClassName, SpellTracker spellTracker)
        {
            // Clearing the selection at the end fires this handler again with null, and this check
            // ends that call.
            if (listView.SelectedItem == null)
            {
                return; //don't do anything if we just de-selected the row
            }

            //create a list of spells that are available for the selected class
            //at the selected spell level
            List<Spell> spells = new List<Spell>();
            List<Spell> distinctSpells = new List<Spell>();

            for (int i = 0; i < data.Count; i++)
            {
                //a new temporary array is created for every spell because we need
                //to split the class entries on ", ", which is the character sequence
                //that exists between each of the class names
                string[] classesCondensed = data[i].Classes.Split(new[] { ", " }, System.StringSplitOptions.None);
                foreach (string clazz in classesCondensed)
                {

                    //the format of the text is 'wizard 1', so the class name
                    //is combined with a space and the selected level
                    if (clazz == ClassName.ToLower() + " " + index)
                    {
                        spells.Add(data[i]);
                        //need to cut down potential duplicates
                        for (int j = 0; j < spells.Count; j++)
                        {
                            if (!distinctSpells.Contains(spells[j]))
                            {
                                distinctSpells.Add(spells[j]);
                            }
                        }
                    }
                }
            }
            // When nothing matches, an alert is shown instead of an empty list page.
            if (distinctSpells.Count != 0)
            {
                await Navigation.PushAsync(new ItemListSS(distinctSpells, spellTracker));
            }
            else
            {
                DialogService ds = new DialogService();
                ds.Alert("There are no spells for this class at this level.", null);
            }

            ((ListView)sender).SelectedItem = null; //de-select the row
        }
    }
}
