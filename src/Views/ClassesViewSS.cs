using CCforPathfinder.Cells;
using CCforPathfinder.Data;
using CCforPathfinder.Models;
using CCforPathfinder.Pages;
using CCforPathfinder.Services;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CCforPathfinder.Views
{
    public class ClassesViewSS : ContentPage
    {
        DataLists dataLists = new DataLists();
        ListView listView = new ListView();
        DialogService dialogService = new DialogService();

        /// <summary>
        /// data is the full spell list; every class page filters it again, with no cache.
        /// </summary>
        public ClassesViewSS(List<Spell> data, SpellTracker spellTracker)
        {
            //for the unique Side Slide menu, we need to not display the 
            //top navigation bar on Android devices
            if (Device.RuntimePlatform == "Android")
                NavigationPage.SetHasNavigationBar(this, false);

            BackgroundImage = "parchment.png";

            //setting the source for the list
            //and customizing the way it looks
            listView.ItemsSource = dataLists.Classes;
            listView.ItemTemplate = new DataTemplate(typeof(ClassCell));

            //normal button to take the person to see all spells, not separated by class
            Button AllSpells = new Button { Text = "All Spells", FontSize = 20 };
            // An alpha of 40 on a 0–255 scale gives a faint dark tint over the parchment
            // background.
            AllSpells.BackgroundColor = Color.FromRgba(0, 0, 0, 40);
            AllSpells.Clicked += (sender, e) => AllSpellsClicked(sender, e, data, spellTracker);

            //registers a tap event to take the person to the spell levels for a specific class
            listView.ItemSelected += (sender, e) => ClassSelected(sender, e, listView.SelectedItem, data, spellTracker);

            //layout for this page
            StackLayout stackLayout = new StackLayout { Spacing = 5 };
            stackLayout.Children.Add(AllSpells);
            stackLayout.Children.Add(listView);

            //this is what is set as the content for this page
            Content = stackLayout;
        }


        private async void AllSpellsClicked(object sender, System.EventArgs args, List<Spell> data, SpellTracker spellTracker)
        {
            await Navigation.PushAsync(new ItemListSS(data, spellTracker));
        }

        private async void ClassSelected(object sender, SelectedItemChangedEventArgs e, object c, List<Spell> data, SpellTracker spellTracker)
        {
            // Clearing the selection at the end of this handler fires ItemSelected again with
            // null, and this check ends that second call.
            if (listView.SelectedItem == null)
            {
                return; //don't do anything if we just de-selected the row
            }

            // If the selected item is not a Class, this is null and the Name access below throws.
            Class classSelected = c as Class;

            List<Spell> spells = new List<Spell>();

            for (int i = 0; i < data.Count; i++)
            {
                // Entries are separated by ", " exactly; different spacing in the data would make
                // names fail to match.
                string[] classesCondensed = data[i].Classes.Split(new[] { ", " }, System.StringSplitOptions.None);
                for (int j = 0; j < classesCondensed.Length; j++)
                {
                    //the format of the text is 'wizard 1', so the level
                    //and the space before it are cut off to compare the class name
                    classesCondensed[j] = classesCondensed[j].Substring(0, classesCondensed[j].Length - 2);
                    if (classesCondensed[j] == classSelected.Name.ToLower())
                    {
                        // A spell listed twice for the same class would be added twice.
                        spells.Add(data[i]);
                    }
                }

            }
            // The selection is cleared only after navigation, so the row stays highlighted until
            // the user comes back.
            await Navigation.PushAsync(new SpellLevelsViewSS(spells, classSelected.Name, spellTracker));

            ((ListView)sender).SelectedItem = null; //de-select the row



        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Closes a loading overlay that an earlier page may have opened before navigating
            // here.
            dialogService.DismissLoadingMessage();
        }
    }
}
