/*
 * Shows one spell's attributes, casting details and description as bordered label rows in a scroll
 * view, with a save button and an ad banner below it. Pressing save puts the spell's ID in the
 * slot just after the last used entry of the tracker's prepared-spell array, where -1 marks an
 * empty slot. It then mirrors the array into a JSON string and writes the tracker to the database.
 * Finally it reloads every spell, rebuilds the page at navigation-stack index 2 from the updated
 * tracker, and pops back; a used slot 38 blocks the save instead.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CCforPathfinder.Models;
using CCforPathfinder.Services;
using CCforPathfinder.Pages;
using Newtonsoft.Json;

namespace CCforPathfinder.Pages
{
    public class SpellPageSS : ContentPage
    {
        /// <summary>
        /// All layout is built here at once. The spell and tracker passed in are captured by the
        /// button handler, so a save changes this same tracker instance before it is stored.
        /// </summary>
        public SpellPageSS(Spell spell, SpellTracker spellTracker)
        {
            // The navigation bar is hidden only when the runtime platform string equals "Android";
            // other platforms keep the default bar.
            if(Device.RuntimePlatform == "Android")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }

            // Each attribute row splits this width into a caption quarter and a value
            // three-quarters. width / 4 is integer division, so 365 gives 91 for the caption but
            // 273.75 for the value.
            int width = CCforPathfinder.App.ScreenWidth;

            BackgroundImage = "parchment.png";

            Button saveSpellsButton = new Button
            {
                Text = "Save Spell",
            };

            // Clicked only supplies sender and args, so the lambda adds the captured spell and
            // tracker before calling the save handler.
            saveSpellsButton.Clicked += (sender, e) =>
            {
                saveSpellsButtonClicked(sender, e, spell, spellTracker);
            };

            // The outer stack holds three children in order: the scroll view, the save button and
            // the ad. The button and ad sit outside the ScrollView, so they do not scroll with the
            // spell text.
            StackLayout layout = new StackLayout { Spacing = 0 };

            // Content order: the name title, an Attributes header with five rows, a Casting header
            // with five rows, then a Description header and body. Section headers get a top margin
            // of 5 to separate them from the row above.
            layout.Children.Add( new ScrollView
            {
                Content = new StackLayout
                {
                    Spacing = 0,
                    Children =
                    {
                        new Frame { BorderColor = Color.Black, Content = new Label {Text = spell.Name, FontAttributes = FontAttributes.Bold, FontSize = 30, HorizontalTextAlignment = TextAlignment.Center } },
                        new Frame { BorderColor = Color.Black, Margin = new Thickness(0, 5, 0, 0), Content = new Label {Text = "Attributes", FontAttributes = FontAttributes.Bold, FontSize = 15, HorizontalTextAlignment = TextAlignment.Center } },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "School", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.School, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Classes", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.Classes, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Components", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.Components, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Saving Throw", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.SavingThrow, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Spell Resistance", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label {Text = spell.SpellResistance, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new Frame { BorderColor = Color.Black, Margin = new Thickness(0, 5, 0, 0), Content = new Label {Text = "Casting", FontAttributes = FontAttributes.Bold, FontSize = 15, HorizontalTextAlignment = TextAlignment.Center } },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Cast Time", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.CastTime, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Duration", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label {Text = spell.Duration, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Range", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.Range, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Target", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.Target, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children =
                            {
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = "Area", FontSize = 12, WidthRequest = width / 4, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center } },
                                new Frame { BorderColor = Color.Black, Content = new Label { Text = spell.Area, FontSize = 12, WidthRequest = .75 * width, HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center} },
                            }
                        },

                        new Frame { BorderColor = Color.Black, Margin = new Thickness(0, 5, 0, 0), Content = new Label {Text = "Description", FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center, FontSize = 15 } },

                        new Frame { BorderColor = Color.Black, Content = new Label {Text = spell.Description, FontSize = 12, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center} },
                    }
                }
            });

            // Added after the scroll view so the button follows the spell details.
            layout.Children.Add(saveSpellsButton);

            // The ad unit id comes from the app-wide value on App rather than from this page.
            AdMobView adView = new AdMobView { AdUnitId = CCforPathfinder.App.globalAdUnitId };
            layout.Children.Add(adView);

            // The page shows nothing until the finished stack is assigned here.
            Content = layout;
        }

        /// <summary>
        /// Saves the spell into the tracker's prepared list, persists the tracker, then returns to
        /// a rebuilt character page. Being async void, it cannot be awaited by the Clicked lambda;
        /// the lambda returns at the first await.
        /// </summary>
        async void saveSpellsButtonClicked(object sender, EventArgs e, Spell spell, SpellTracker spellTracker)
        {
            // Stays 0 when every slot is -1, so the first saved spell lands at index 0.
            int placeholder = 0;

            // A value other than -1 at index 38 counts as a full list. The alert is shown and this
            // page is popped with nothing written. Alert is not awaited, so the pop starts right
            // after it is called.
            if(spellTracker.PreparedSpells[38] != -1)
            {
                var warning = new DialogService();

                warning.Alert("You have too many spells. Please delete some before adding more.", null);
                await Navigation.PopAsync();
                return;
            }

            // Scans from the end for the last used slot and targets the slot after it. For [5, 12,
            // -1, ...] the scan stops at i = 1, giving placeholder 2. Gaps are not refilled: [5,
            // -1, 9, -1, ...] gives placeholder 3, leaving index 1 empty.
            for (int i = spellTracker.PreparedSpells.Length - 1; i > -1; i--)
            {
                if (spellTracker.PreparedSpells[i] != -1)
                {
                    placeholder = i + 1;
                    break;
                }
            }

            // The passed spell's ID, not its name or object, is what the tracker stores.
            spellTracker.PreparedSpells[placeholder] = spell.ID;

            // The JSON string is rebuilt from the array after the change, so the record written
            // next carries the new entry.
            spellTracker.PreparedSpellsString = JsonConvert.SerializeObject(spellTracker.PreparedSpells);

            // The database write is awaited before the reload, so the reload runs only after the
            // update has completed.
            await CCforPathfinder.App.Database.UpdateAsync<SpellTracker>(spellTracker);

            // Every spell is fetched so the rebuilt character page receives the full list
            // alongside the updated tracker.
            var spells = await CCforPathfinder.App.Database.GetAllAsync<Spell>();

            // The code expects the page at stack index 2 to be the one to replace. After removal,
            // index 2 names the page that followed it, and the new CharacterPage is inserted
            // before that page, back at index 2.
            Navigation.RemovePage(Navigation.NavigationStack[2]);
            Navigation.InsertPageBefore(new CharacterPage(spellTracker, spells), Navigation.NavigationStack[2]);
            // Popping this page returns to the stack below, where the rebuilt character page at
            // index 2 has replaced the old one.
            await Navigation.PopAsync();
        }
    }
}
