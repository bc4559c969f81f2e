/*
 * Shows one spell's details and lets the user take that spell out of a spell tracker's prepared
 * list. The constructor builds the whole view tree once from the Spell's string properties. It
 * sizes each caption/value row from App.ScreenWidth and wires the delete button to a handler
 * through a lambda that captures the spell and tracker. The handler loads every Spell from
 * App.Database, removes the first slot matching the spell's ID from the tracker's PreparedSpells
 * array, re-serializes the array into PreparedSpellsString and saves the tracker. It then swaps
 * the page at navigation index 2 for a new CharacterPage and pops this page, so the order of the
 * stack edits matters.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CCforPathfinder.Models;

using Acr.UserDialogs;
using Newtonsoft.Json;

namespace CCforPathfinder.Pages
{
    /// <summary>
    /// The page keeps no fields, so the spell and tracker reach the delete handler only through the
    /// closure set up in the constructor.
    /// </summary>
    public class SpellPageDS : ContentPage
    {
        /// <summary>
        /// Both arguments are dereferenced: spell is read for every value label and spellTracker is
        /// used when the delete button is tapped. Each label's Text is assigned once, not bound, so
        /// later edits to spell do not change what the page shows.
        /// </summary>
        public SpellPageDS(Spell spell, SpellTracker spellTracker)
        {
            // Only Android hides the navigation bar; the check is a plain string compare against
            // the platform name reported by Device.RuntimePlatform.
            if (Device.RuntimePlatform == "Android")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }

            // width is an int, so width/4 below uses integer division while 0.75*width is a
            // double. With width 1081 the caption column asks for 270 and the value column for
            // 810.75, about the full width between them.
            int width = App.ScreenWidth;

            // Set on the page itself rather than on an inner layout, so it covers the whole page,
            // including the area of the delete button and ad.
            this.BackgroundImage = "parchment.png";

            // Created before Content is built so that it can be appended after the ScrollView. It
            // sits below the ScrollView in the outer stack rather than inside it, so it does not
            // scroll with the details.
            Button deleteSpellButton = new Button
            {
                Text = "Delete Spell",
            };
            // Clicked handlers only receive sender and EventArgs, so the lambda captures spell and
            // spellTracker and passes them on. The handler is async void, so the lambda starts it
            // and does not wait for it to finish.
            deleteSpellButton.Clicked += (sender, e) => { deleteSpellsButtonClicked(sender, e, spell, spellTracker); };

            // Outer vertical stack: child 0 is the ScrollView holding all spell details, and the
            // delete button and the ad are added after this assignment as children 1 and 2. The
            // casts to StackLayout after this statement hold only because Content is set to a
            // StackLayout here.
            this.Content = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    new ScrollView
                    {
                        // Sections in display order: name header, then the Attributes header with
                        // five rows, then the Casting header with five rows, then the Description
                        // header and text. Spacing 0 lets the black frame borders sit against each
                        // other.
                        Content = new StackLayout
                        {
                            Spacing = 0,
                            Children =
                            {
                                new Frame
                                {
                                    // The name header uses size 30 bold. The section headers below
                                    // use size 15 bold with a 5-unit top margin, which is the only
                                    // gap between groups because every stack has spacing 0.
                                    BorderColor = Color.Black,
                                    Content = new Label
                                    {
                                        Text = spell.Name,
                                        FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                        FontSize = 30,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                    }
                                },
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Margin = new Thickness(0, 5, 0, 0),
                                    Content = new Label
                                    {
                                        Text = "Attributes",
                                        FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                        FontSize = 15,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // Each attribute row pairs a caption frame requesting
                                            // width/4 with a value frame requesting 0.75*width.
                                            // Every row repeats this split, so changing the column
                                            // widths means changing each row.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "School",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.School,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // A long Classes string wraps inside its 0.75*width
                                            // request and makes this row taller; the caption is
                                            // centred vertically so it stays level with the value.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Classes",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Classes,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // Components uses the same caption/value split; its
                                            // value text comes straight from spell.Components with
                                            // no formatting.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Components",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Components,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // Saving Throw and the Spell Resistance row below show
                                            // their strings as given; nothing here checks or
                                            // rewrites them.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Saving Throw",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.SavingThrow,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Spell Resistance",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.SpellResistance,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Margin = new Thickness(0, 5, 0, 0),
                                    Content = new Label
                                    {
                                        Text = "Casting",
                                        FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                        FontSize = 15,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // The Casting rows repeat the caption/value pattern of
                                            // the Attributes rows with the same widths and font
                                            // size 12.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Cast Time",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.CastTime,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Duration",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Duration,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Range",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Range,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Target",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Target,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    Spacing = 0,
                                    Children =
                                    {
                                        new Frame
                                        {
                                            // Area is the last paired row. The Description below
                                            // is a single full-width frame, so long text wraps
                                            // across the whole page width instead of the value
                                            // column.
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = "Area",
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = (width/4),
                                            }
                                        },
                                        new Frame
                                        {
                                            BorderColor = Color.Black,
                                            Content = new Label
                                            {
                                                Text = spell.Area,
                                                FontSize = 12,
                                                HorizontalTextAlignment = TextAlignment.Center,
                                                VerticalTextAlignment = TextAlignment.Center,
                                                WidthRequest = 0.75*width
                                            }
                                        }
                                    }
                                },
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Margin = new Thickness(0, 5, 0, 0),
                                    Content = new Label
                                    {
                                        Text = "Description",
                                        FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                        FontSize = 15,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                    }
                                },
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Content = new Label
                                    {
                                        Text = spell.Description,
                                        FontSize = 12,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalTextAlignment = TextAlignment.Center
                                    }
                                },
                            }
                        }
                    }
                }
            };
            ((StackLayout)this.Content).Children.Add(deleteSpellButton);
            ((StackLayout)this.Content).Children.Add(new AdMobView
            {
                AdUnitId = App.globalAdUnitId,
            });
        }

        /// <summary>
        /// Removes the spell from the tracker's prepared list, saves the tracker, and replaces the
        /// page at stack index 2 with a fresh CharacterPage built from the edited tracker. Only the
        /// tracker changes here; the Spell row in the database is not removed.
        /// </summary>
        private async void deleteSpellsButtonClicked(object sender, EventArgs e, Spell spell, SpellTracker spellTracker)
        {
            // A second tap before this handler ends would remove another page and spell, so the
            // button takes no more taps; the page is popped at the end.
            ((Button)sender).IsEnabled = false;
            // All spells are loaded before the tracker is edited and are passed to the new
            // CharacterPage. This handler never writes Spell rows, so loading them first gives the
            // same list as loading them later.
            List<Spell> data = await App.Database.GetAllAsync<Spell>();
            // The page at stack index 2 is removed now and replaced before the pop. Indexing
            // requires at least three pages on the stack or it throws. After the removal, each
            // page above it shifts down one index.
            this.Navigation.RemovePage(this.Navigation.NavigationStack[2]);
            // Scans the slots in order for spell.ID. If the ID is absent, the array stays as it
            // was and the saved string is unchanged.
            for (int i = 0; i < spellTracker.PreparedSpells.Length; i++)
            {
                // Only the first match is handled because of the break below; a duplicate of the
                // same ID later in the array stays in place.
                if (spellTracker.PreparedSpells[i] == spell.ID)
                {
                    // The left shift keeps the array length fixed, so the serialized array has the
                    // same number of slots before and after.
                    // Each pass moves element j+1 into slot j. For example, [4, 7, 9, -1] with 7
                    // removed becomes [4, 9, 9, -1] before the last slot is cleared.
                    for (int j = i; j < spellTracker.PreparedSpells.Length - 1; j++)
                    {
                        // j stops at Length - 2, so j + 1 never passes the last index. For a match
                        // in the last slot the loop does not run at all.
                        spellTracker.PreparedSpells[j] = spellTracker.PreparedSpells[j + 1];
                    }
                    // After the shift the last slot still holds its old value, now also copied one
                    // slot to the left, and writing -1 clears that copy. Tracing [4, 7, 5, 8] with
                    // 7 at index 1: the loop gives [4, 5, 8, 8], and this line makes it [4, 5, 8,
                    // -1].
                    spellTracker.PreparedSpells[spellTracker.PreparedSpells.Length - 1] = -1;
                    // Without the break, i would go on from the shifted element now in slot i + 1
                    // and could remove a second matching ID.
                    break;
                }
            }
            // The string is rebuilt from the edited array before the save, so both forms of the
            // prepared list agree in the stored tracker.
            spellTracker.PreparedSpellsString = JsonConvert.SerializeObject(spellTracker.PreparedSpells);
            // Awaited, so the save finishes before the new page is built. The new page gets the
            // same spellTracker instance, which already holds the edited array.
            await App.Database.UpdateAsync(spellTracker);
            // After the earlier RemovePage, index 2 holds the page that was at index 3, so the new
            // CharacterPage lands back at index 2. With a stack [A, B, C, this], removing C gives
            // [A, B, this] and this insert gives [A, B, new page, this].
            this.Navigation.InsertPageBefore(new CharacterPage(spellTracker, data), this.Navigation.NavigationStack[2]);
            // Popping this page shows the new CharacterPage. The delete button stays disabled
            // because the page is closed rather than reused.
            await this.Navigation.PopAsync();
        }
    }
}
