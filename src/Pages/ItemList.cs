/*
 * Shows a searchable list of spells and opens a SpellPage for the one that is tapped. The
 * constructor binds the full list and wires two handlers. Typing in the search bar swaps
 * ItemsSource between the full list and a filtered copy. A tap maps the chosen Spell back to its
 * position in the full list. When the list is empty, a centred message takes the place of both the
 * search bar and the list.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CCforPathfinder.Models;
using CCforPathfinder.Cells;
using CCforPathfinder.Services;

namespace CCforPathfinder.Pages
{
    public class ItemList : ContentPage
    {
        SearchBar searchBar;
        ListView listView;

        public ItemList(List<Spell> data)
        {
            searchBar = new SearchBar()
            {
                HeightRequest = 50
            };
            listView = new ListView();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            BackgroundImage = "parchment.png";

            listView.ItemsSource = data;
            listView.ItemTemplate = new DataTemplate(typeof(SpellCell));
            listView.HasUnevenRows = true;

            // The index is looked up in the full data list when the event fires, not in the
            // displayed list. It still points to the right spell while a filter is active, because
            // the filtered list holds the same Spell objects.
            listView.ItemSelected += (sender, e) => SpellSelected(sender, e, data, data.IndexOf(listView.SelectedItem as Spell));
            searchBar.TextChanged += (sender, e) => SearchBar_OnTextChanged(sender, e, data);

            // With no spells, the search bar and list are never added, so neither handler can
            // fire.
            if (data.Count != 0)
            {
                StackLayout stackLayout = new StackLayout();
                stackLayout.Children.Add(searchBar);
                stackLayout.Children.Add(listView);
                Content = stackLayout;
            }
            else
            {
                Label label = new Label()
                {
                    Text = "No Spells Available.",
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 30
                };
                Content = label;
                BackgroundColor = Color.LightGray;
            }
        }

        private void SearchBar_OnTextChanged(object sender, TextChangedEventArgs e, List<Spell> data)
        {
            listView.BeginRefresh();

            // Empty or whitespace-only text restores the full, unfiltered list.
            if (string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                listView.ItemsSource = data;
            }
            else
            {
                List<Spell> tempList = new List<Spell>();
                for (int i = 0; i < data.Count; i++)
                {
                    // Lower-casing both sides makes this a case-insensitive substring test. For
                    // example, typing "FIRE" keeps a spell named "Fireball".
                    if (data[i].Name.ToLower().Contains(e.NewTextValue.ToLower()))
                    {
                        tempList.Add(data[i]);
                    }
                }
                listView.ItemsSource = tempList;
            }
            listView.EndRefresh();
        }

        async void SpellSelected(object sender, SelectedItemChangedEventArgs args, List<Spell> spells, int index)
        {
            // Clearing SelectedItem after navigation raises ItemSelected again with a null item.
            // This return keeps that second event from pushing another page.
            if ((sender as ListView).SelectedItem == null)
            {
                return;
            }
            await Navigation.PushAsync(new SpellPage(spells[index]));
            (sender as ListView).SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            // A new DialogService is created on each appearance only to dismiss the loading
            // message.
            DialogService dialogService = new DialogService();
            base.OnAppearing();
            dialogService.DismissLoadingMessage();
        }
    }
}
