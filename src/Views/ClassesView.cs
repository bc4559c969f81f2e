/*
 * Lists character classes from DataLists, with a button above the list that opens the full spell
 * list. Picking a class filters the spells passed to the constructor down to those whose Classes
 * text names that class. It then pushes a SpellLevelsView with that subset and the class name.
 * Selection is cleared after navigation so the same class can be picked again, and each time the
 * page appears any loading message is dismissed.
 */
using CCforPathfinder.Cells;
using CCforPathfinder.Pages;
using CCforPathfinder.Data;
using CCforPathfinder.Services;
using CCforPathfinder.Models;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CCforPathfinder.Views
{
    public class ClassesView : ContentPage
    {
        private DataLists dataLists;
        private ListView listView;
        private DialogService dialogService;

        public ClassesView(List<Spell> data)
        {
            dataLists = new DataLists();
            listView = new ListView();
            dialogService = new DialogService();
            if (Device.RuntimePlatform == "Android") NavigationPage.SetHasNavigationBar(this, false);

            BackgroundImage = "parchment.png";

            listView.ItemsSource = dataLists.Classes;
            listView.ItemTemplate = new DataTemplate(typeof(ClassCell));

            Button btnAllSpells = new Button { Text = "All Spells", FontSize = 20, BackgroundColor = Color.FromRgba(0, 0, 0, 40) };
            btnAllSpells.Clicked += (sender, e) => AllSpellsClicked(sender, e, data);

            listView.ItemSelected += (sender, e) => ClassSelected(sender, e, listView.SelectedItem, data);

            StackLayout stackLayout = new StackLayout
            {
                Spacing = 5


            };
            stackLayout.Children.Add(btnAllSpells);
            stackLayout.Children.Add(listView);

            Content = stackLayout;
        }

        async void AllSpellsClicked(object sender, System.EventArgs args, List<Spell> data)
        {
            await Navigation.PushAsync(new ItemList(data));
        }

        async void ClassSelected(object sender, SelectedItemChangedEventArgs e, object c, List<Spell> data)
        {
            // Clearing SelectedItem at the end fires ItemSelected again with a null item; this
            // return ends that second call.
            if (((ListView)sender).SelectedItem == null) return;
            Class chosenClass = c as Class;
            var spellsForCurrentClass = new List<Spell>();
            
            for (int i = 0; i < data.Count; i++)
                {
                // Classes is split on comma-plus-space into entries of the form "class level",
                // which SpellLevelsView matches as well.
                string[] spellClasses = data[i].Classes.Split(new string[] { ", " }, System.StringSplitOptions.None);
                for (int j = 0; j < spellClasses.Length; j++)
                {
                    // Dropping the last two characters removes the space and the level digit, so
                    // "wizard 4" becomes "wizard" and is then compared with the lower-cased class
                    // name.
                    spellClasses[j] = spellClasses[j].Substring(0, spellClasses[j].Length - 2);
                    if (spellClasses[j] == chosenClass.Name.ToLower()) spellsForCurrentClass.Add(data[i]);
                }


            }
            await Navigation.PushAsync(new SpellLevelsView(spellsForCurrentClass, chosenClass.Name));
            ((ListView)sender).SelectedItem = null;

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs each time the page appears, including when the user navigates back to it.
            dialogService.DismissLoadingMessage();
        }

    }
}
