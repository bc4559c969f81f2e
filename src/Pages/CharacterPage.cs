/*
 * Shows one saved character's spell tracking and lets the user change it. The constructor reads a
 * SpellTracker to build nine rows of minus/count/plus controls, one per spell level, and a list of
 * prepared spells. It fills that list by looking up each saved index in the full spell list passed
 * in. The row buttons, Delete and Add Spells are wired to handlers that share the same
 * SpellTracker instance. Each handler changes that object, then saves it with App.Database or
 * moves to another page, so edits made on this page stay in step with what is stored.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Acr.UserDialogs;
using CCforPathfinder.Models;
using CCforPathfinder.Services;
using CCforPathfinder.Cells;
using CCforPathfinder.Views;

namespace CCforPathfinder.Pages
{
	/// <summary>
	/// Page for one character; every handler receives the tracker and, for the count buttons, the
	/// label to refresh, through lambdas captured when the page is built.
	/// </summary>
	public class CharacterPage : ContentPage
	{
        /// <summary>
        /// Kept as a field so the ItemSelected lambda can read the current SelectedItem when the
        /// event fires, not when it is subscribed.
        /// </summary>
        ListView listView;
		/// <summary>
		/// Builds the whole page once; the counts shown come from spellTracker at this moment and
		/// are afterwards kept current only by the click handlers rewriting their own label.
		/// </summary>
		public CharacterPage(SpellTracker spellTracker, List<Spell> spells)
		{
            listView = new ListView();
            // The string comparison is against Xamarin's platform name, so the navigation bar is
            // hidden only on Android and left visible on other platforms.
            if(Device.RuntimePlatform == "Android")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            Button addSpells = new Button { Text = "Add Spells" };
            // The lambda captures spellTracker, so the Add Spells page later gets the same object
            // this page edits, not a fresh copy from storage.
            addSpells.Clicked += (sender, e) => AddSpells_Clicked(sender, e, spellTracker);

            // The text prefix here must match the one the level 1 handlers write, or a label will
            // change format after its first click; the same holds for levels 2 to 9 below.
            var spellCasts1 = new Label { Text = "Lvl 1 SpellCasts: " + spellTracker.SpellCasts1.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts2 = new Label { Text = "Lvl 2 SpellCasts: " + spellTracker.SpellCasts2.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts3 = new Label { Text = "Lvl 3 SpellCasts: " + spellTracker.SpellCasts3.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts4 = new Label { Text = "Lvl 4 SpellCasts: " + spellTracker.SpellCasts4.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts5 = new Label { Text = "Lvl 5 SpellCasts: " + spellTracker.SpellCasts5.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts6 = new Label { Text = "Lvl 6 SpellCasts: " + spellTracker.SpellCasts6.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts7 = new Label { Text = "Lvl 7 SpellCasts: " + spellTracker.SpellCasts7.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts8 = new Label { Text = "Lvl 8 SpellCasts: " + spellTracker.SpellCasts8.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var spellCasts9 = new Label { Text = "Lvl 9 SpellCasts: " + spellTracker.SpellCasts9.ToString(), FontSize = 10, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            //spell grid
            StackLayout level1StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Each plus button is 25 by 25 with a 5-unit left margin, and the matching minus
            // button has a 5-unit right margin, keeping a small gap on both sides of the count
            // label.
            Button spellPlus1 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest=25, HeightRequest=25 };
            // Passing the label lets the handler update only this row's text instead of rebuilding
            // the page.
            spellPlus1.Clicked += (sender, e) => Spell1Plus_Clicked(sender, e, spellTracker, spellCasts1);
            Button spellMinus1 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus1.Clicked += (sender, e) => Spell1Minus_Clicked(sender, e, spellTracker, spellCasts1);
            // The add order sets the horizontal order, so every row reads minus, count, plus from
            // left to right.
            level1StackLayout.Children.Add(spellMinus1);
            level1StackLayout.Children.Add(spellCasts1);
            level1StackLayout.Children.Add(spellPlus1);

            StackLayout level2StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 2 row, built the same way as level 1 but tied to SpellCasts2 and its own
            // label.
            Button spellPlus2 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus2.Clicked += (sender, e) => Spell2Plus_Clicked(sender, e, spellTracker, spellCasts2);
            Button spellMinus2 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus2.Clicked += (sender, e) => Spell2Minus_Clicked(sender, e, spellTracker, spellCasts2);
            level2StackLayout.Children.Add(spellMinus2);
            level2StackLayout.Children.Add(spellCasts2);
            level2StackLayout.Children.Add(spellPlus2);

            StackLayout level3StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 3 row, same pattern, bound to SpellCasts3.
            Button spellPlus3 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus3.Clicked += (sender, e) => Spell3Plus_Clicked(sender, e, spellTracker, spellCasts3);
            Button spellMinus3 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus3.Clicked += (sender, e) => Spell3Minus_Clicked(sender, e, spellTracker, spellCasts3);
            level3StackLayout.Children.Add(spellMinus3);
            level3StackLayout.Children.Add(spellCasts3);
            level3StackLayout.Children.Add(spellPlus3);
            
            StackLayout level4StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 4 row, same pattern, bound to SpellCasts4.
            Button spellPlus4 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus4.Clicked += (sender, e) => Spell4Plus_Clicked(sender, e, spellTracker, spellCasts4);
            Button spellMinus4 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus4.Clicked += (sender, e) => Spell4Minus_Clicked(sender, e, spellTracker, spellCasts4);
            level4StackLayout.Children.Add(spellMinus4);
            level4StackLayout.Children.Add(spellCasts4);
            level4StackLayout.Children.Add(spellPlus4);

            StackLayout level5StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 5 row, same pattern, bound to SpellCasts5.
            Button spellPlus5 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus5.Clicked += (sender, e) => Spell5Plus_Clicked(sender, e, spellTracker, spellCasts5);
            Button spellMinus5 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus5.Clicked += (sender, e) => Spell5Minus_Clicked(sender, e, spellTracker, spellCasts5);
            level5StackLayout.Children.Add(spellMinus5);
            level5StackLayout.Children.Add(spellCasts5);
            level5StackLayout.Children.Add(spellPlus5);

            StackLayout level6StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 6 row, same pattern, bound to SpellCasts6.
            Button spellPlus6 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus6.Clicked += (sender, e) => Spell6Plus_Clicked(sender, e, spellTracker, spellCasts6);
            Button spellMinus6 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus6.Clicked += (sender, e) => Spell6Minus_Clicked(sender, e, spellTracker, spellCasts6);
            level6StackLayout.Children.Add(spellMinus6);
            level6StackLayout.Children.Add(spellCasts6);
            level6StackLayout.Children.Add(spellPlus6);

            StackLayout level7StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 7 row, same pattern, bound to SpellCasts7.
            Button spellPlus7 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus7.Clicked += (sender, e) => Spell7Plus_Clicked(sender, e, spellTracker, spellCasts7);
            Button spellMinus7 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus7.Clicked += (sender, e) => Spell7Minus_Clicked(sender, e, spellTracker, spellCasts7);
            level7StackLayout.Children.Add(spellMinus7);
            level7StackLayout.Children.Add(spellCasts7);
            level7StackLayout.Children.Add(spellPlus7);

            StackLayout level8StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 8 row, same pattern, bound to SpellCasts8.
            Button spellPlus8 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus8.Clicked += (sender, e) => Spell8Plus_Clicked(sender, e, spellTracker, spellCasts8);
            Button spellMinus8 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus8.Clicked += (sender, e) => Spell8Minus_Clicked(sender, e, spellTracker, spellCasts8);
            level8StackLayout.Children.Add(spellMinus8);
            level8StackLayout.Children.Add(spellCasts8);
            level8StackLayout.Children.Add(spellPlus8);

            StackLayout level9StackLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
            };
            // Level 9 row, same pattern, bound to SpellCasts9.
            Button spellPlus9 = new Button { Image = "plus_button.png", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellPlus9.Clicked += (sender, e) => Spell9Plus_Clicked(sender, e, spellTracker, spellCasts9);
            Button spellMinus9 = new Button { Image = "minus_button.png", Margin = new Thickness(0, 0, 5, 0), HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.Center, WidthRequest = 25, HeightRequest = 25 };
            spellMinus9.Clicked += (sender, e) => Spell9Minus_Clicked(sender, e, spellTracker, spellCasts9);
            level9StackLayout.Children.Add(spellMinus9);
            level9StackLayout.Children.Add(spellCasts9);
            level9StackLayout.Children.Add(spellPlus9);

            // The columns are set up so that levels 2, 4, 6 and 8 go on the left and levels 1, 3,
            // 5, 7 and 9 on the right.
            StackLayout buttonGridLeft = new StackLayout();
            // The left column gets four rows and the right five, so the right column ends one row
            // lower.
            buttonGridLeft.Children.Add(level2StackLayout);
            buttonGridLeft.Children.Add(level4StackLayout);
            buttonGridLeft.Children.Add(level6StackLayout);
            buttonGridLeft.Children.Add(level8StackLayout);
            StackLayout buttonGridRight = new StackLayout();
            buttonGridRight.Children.Add(level1StackLayout);
            buttonGridRight.Children.Add(level3StackLayout);
            buttonGridRight.Children.Add(level5StackLayout);
            buttonGridRight.Children.Add(level7StackLayout);
            buttonGridRight.Children.Add(level9StackLayout);
            // Each column asks for half the screen width, for example 180 each on a 360-wide
            // screen, so the two sit side by side in the horizontal buttonGrid.
            buttonGridLeft.WidthRequest = App.ScreenWidth / 2;
            // Only the left column gets this 15-unit top margin, so its rows sit lower than the
            // right column's rows.
            buttonGridLeft.Margin = new Thickness (0, 15, 0, 0);
            buttonGridRight.WidthRequest = App.ScreenWidth / 2;
            var buttonGrid = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { buttonGridLeft, buttonGridRight }
            };
            // The captured tracker is the object handed to DeleteAsync when the user confirms.
            Button delete = new Button { Text = "Delete this character" };
            delete.Clicked += (sender, e) => Delete_Clicked(sender, e, spellTracker);
            this.BackgroundImage = "parchment.png"; 
            
            // myData list will be populated with the prepared spells
            List<Spell> myData = new List<Spell>();
                // If the array holds no -1, the loop reads every slot, and every value must then
                // be a valid index into spells.
                for (var i = 0; i < spellTracker.PreparedSpells.Length; i++)
                {
                    // Prepared spells are packed at the front of the array, and the first -1 marks
                    // the end, so anything stored after it is never shown. Each value is used as
                    // an index into the full spell list; for example, a value of 12 shows
                    // spells[12]. The list passed in must therefore be in the same order the
                    // indices were saved with.
                    if(spellTracker.PreparedSpells[i] == -1)
                    {
                        break;
                    }
                        // A stored index of spells.Count or more, or any negative value other than
                        // -1, makes this indexer throw and stops the page from being built.
                        myData.Add(spells[spellTracker.PreparedSpells[i]]);
                }

            // Set source of data for the ListView
            listView.ItemsSource = myData;

            // Define layout and logic for each ItemTemplate
            listView.ItemTemplate = new DataTemplate(typeof(SpellCell));

            // Tell ListView the rows it have may have different sizes so that
            // the control allocates each row enough space
            listView.HasUnevenRows = true;

            // ListView Event to handle user Select action
            listView.ItemSelected += (sender, e) =>
            SpellSelected(sender, e, spells, spells.IndexOf(listView.SelectedItem), spellTracker);
            
            // Vertical order from top to bottom: the framed name, count grid and list heading,
            // then the prepared list, the Delete and Add Spells buttons and the ad view.
            StackLayout mainGrid = new StackLayout()
			{
                Children =
                {
                    new StackLayout()
                    {
                        // Zero spacing lets the three framed header blocks touch with no gap
                        // between them.
                        Spacing = 0,
                        Children =
                        {
                            new Frame(){ BorderColor = Color.Black, Content = new Label { Text = spellTracker.Name, FontAttributes = FontAttributes.Bold, FontSize = 30, HorizontalTextAlignment = TextAlignment.Center } },
                            new Frame(){ BorderColor = Color.Black, Content = buttonGrid },
                            new Frame(){ BorderColor = Color.Black, Content = new Label { Text = "Prepared Spells", FontSize = 20, HorizontalTextAlignment = TextAlignment.Center } }
                        }
                    },
                    listView,
                    delete,
                    addSpells,
                    new AdMobView()
                    { AdUnitId = App.globalAdUnitId }
                }
			};
            // Setting Content once here is the only time the page layout is attached; later
            // changes only touch label text or navigation.
            Content = mainGrid;
		}

        /// <summary>
        /// Opens the detail page for the tapped spell, passing the same tracker so that page works
        /// on the same object this page edits.
        /// </summary>
        public async void SpellSelected(object sender, SelectedItemChangedEventArgs args, List<Spell> spells, int index, SpellTracker spellTracker)
        {
            // Setting SelectedItem to null after navigating raises ItemSelected again, and this
            // early return stops that second event from opening another page.
            if (((ListView)sender).SelectedItem == null)
            {
                return;
            }
            else
            {
                // Clearing the selection only after the push returns lets the same row be tapped
                // again later, because ListView raises ItemSelected only when the selection
                // changes.
                await Navigation.PushAsync(new SpellPageDS(spells[index], spellTracker));
                ((ListView)sender).SelectedItem = null;
            }
        }

        /// <summary>
        /// Opens the page for picking more spells, but only while the prepared array still has a
        /// free slot at index 38.
        /// </summary>
        async void AddSpells_Clicked(object sender, EventArgs args, SpellTracker data)
        {
            // The full spell table is loaded before the capacity check, so the read happens even
            // when the alert is shown instead.
            var spells = await App.Database.GetAllAsync<Spell>();
            // Because prepared entries are packed at the front and ended by -1, a -1 at index 38
            // means at most 38 spells are prepared. The array must have at least 39 slots for this
            // read to succeed.
            if (data.PreparedSpells[38] == -1)
            await Navigation.PushAsync(new ClassesViewSS(spells, data));
            else
            {
                // When slot 38 is taken, only a message is shown and the page stays where it is.
                DialogService dialog = new DialogService();
                dialog.Alert("You have too many spells. Please delete some before adding more.");
            }
        }

        /// <summary>
        /// Removes the character from storage after the user confirms, then leaves this page.
        /// </summary>
        async void Delete_Clicked(object sender, EventArgs args, SpellTracker data)
        {
            DialogService dialog = new DialogService();
            var result = await dialog.ConfirmAsync("Are you sure you want to delete this character?", "Confirm");
            // If the user cancels, nothing is deleted and the page stays open.
            if (result)
            {
                // The delete is awaited before the pop, so the previous page appears only after
                // the row has been removed.
                await App.Database.DeleteAsync<SpellTracker>(data);
                await Navigation.PopAsync();
            } 
        }
        
        /// <summary>
        /// The count is changed on the shared tracker first, then the label, then storage. A failed
        /// save leaves the new value shown and kept in memory. No upper limit is applied here.
        /// </summary>
        async void Spell1Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
		{
            data.SpellCasts1 = data.SpellCasts1 + 1;
            casts.Text = "Lvl 1 SpellCasts: " + data.SpellCasts1.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Lowers the count but clamps it at 0: one click at 0 computes -1, which is reset to 0
        /// before display and save, so storage never receives a negative count.
        /// </summary>
        async void Spell1Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts1 = data.SpellCasts1 - 1;
            if (data.SpellCasts1 < 0)
            data.SpellCasts1 = 0;
            casts.Text = "Lvl 1 SpellCasts: " + data.SpellCasts1.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts2 and its label.
        /// </summary>
        async void Spell2Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts2 = data.SpellCasts2 + 1;
            casts.Text = "Lvl 2 SpellCasts: " + data.SpellCasts2.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0 as level 1, for SpellCasts2.
        /// </summary>
        async void Spell2Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts2 = data.SpellCasts2 - 1;
            if (data.SpellCasts2 < 0)
            data.SpellCasts2 = 0;
            casts.Text = "Lvl 2 SpellCasts: " + data.SpellCasts2.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts3.
        /// </summary>
        async void Spell3Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts3 = data.SpellCasts3 + 1;
            casts.Text = "Lvl 3 SpellCasts: " + data.SpellCasts3.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts3.
        /// </summary>
        async void Spell3Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts3 = data.SpellCasts3 - 1;
            if (data.SpellCasts3 < 0)
            data.SpellCasts3 = 0;
            casts.Text = "Lvl 3 SpellCasts: " + data.SpellCasts3.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts4.
        /// </summary>
        async void Spell4Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts4 = data.SpellCasts4 + 1;
            casts.Text = "Lvl 4 SpellCasts: " + data.SpellCasts4.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts4.
        /// </summary>
        async void Spell4Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts4 = data.SpellCasts4 - 1;
            if (data.SpellCasts4 < 0)
            data.SpellCasts4 = 0;
            casts.Text = "Lvl 4 SpellCasts: " + data.SpellCasts4.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts5.
        /// </summary>
        async void Spell5Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts5 = data.SpellCasts5 + 1;
            casts.Text = "Lvl 5 SpellCasts: " + data.SpellCasts5.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts5.
        /// </summary>
        async void Spell5Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts5 = data.SpellCasts5 - 1;
            if (data.SpellCasts5 < 0)
            data.SpellCasts5 = 0;
            casts.Text = "Lvl 5 SpellCasts: " + data.SpellCasts5.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts6.
        /// </summary>
        async void Spell6Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts6 = data.SpellCasts6 + 1;
            casts.Text = "Lvl 6 SpellCasts: " + data.SpellCasts6.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts6.
        /// </summary>
        async void Spell6Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts6 = data.SpellCasts6 - 1;
            if (data.SpellCasts6 < 0)
            data.SpellCasts6 = 0;
            casts.Text = "Lvl 6 SpellCasts: " + data.SpellCasts6.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts7.
        /// </summary>
        async void Spell7Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts7 = data.SpellCasts7 + 1;
            casts.Text = "Lvl 7 SpellCasts: " + data.SpellCasts7.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts7.
        /// </summary>
        async void Spell7Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts7 = data.SpellCasts7 - 1;
            if (data.SpellCasts7 < 0)
            data.SpellCasts7 = 0;
            casts.Text = "Lvl 7 SpellCasts: " + data.SpellCasts7.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts8.
        /// </summary>
        async void Spell8Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts8 = data.SpellCasts8 + 1;
            casts.Text = "Lvl 8 SpellCasts: " + data.SpellCasts8.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts8.
        /// </summary>
        async void Spell8Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts8 = data.SpellCasts8 - 1;
            if (data.SpellCasts8 < 0)
            data.SpellCasts8 = 0;
            casts.Text = "Lvl 8 SpellCasts: " + data.SpellCasts8.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same as the level 1 plus handler, for SpellCasts9.
        /// </summary>
        async void Spell9Plus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts9 = data.SpellCasts9 + 1;
            casts.Text = "Lvl 9 SpellCasts: " + data.SpellCasts9.ToString();
            await App.Database.UpdateAsync(data);
        }

        /// <summary>
        /// Same clamp at 0, for SpellCasts9; the whole tracker is saved, so any other unsaved
        /// change on it is written too.
        /// </summary>
        async void Spell9Minus_Clicked(object sender, EventArgs args, SpellTracker data, Label casts)
        {
            data.SpellCasts9 = data.SpellCasts9 - 1;
            if (data.SpellCasts9 < 0)
            data.SpellCasts9 = 0;
            casts.Text = "Lvl 9 SpellCasts: " + data.SpellCasts9.ToString();
            await App.Database.UpdateAsync(data);
        }
    }
}
