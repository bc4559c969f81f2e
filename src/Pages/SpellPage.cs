/*
 * Builds a read-only detail page for one Spell entirely in its constructor, with no bindings, so
 * later changes to the spell are not shown. A vertical stack with zero spacing holds a bold title,
 * then the Attributes, Casting and Description sections. Each section opens with a bold header
 * frame that has a 5-unit top margin. Each attribute is a horizontal row pairing a caption label a
 * quarter of the screen wide with a value label three quarters wide. Every text field except
 * ShortDescription appears. The stack sits in a ScrollView, placed above an ad banner in an outer
 * stack.
 */
using System;
using Xamarin.Forms;
using CCforPathfinder.Models;
using Acr.UserDialogs;

namespace CCforPathfinder.Pages
{
    /// <summary>
    /// Has no fields; every view is a local that is built once and reachable only through Content.
    /// </summary>
    public class SpellPage : ContentPage
    {
        /// <summary>
        /// The spell is read once here, and a null spell throws at the first spell.Name access.
        /// </summary>
        public SpellPage(Spell spell)
        {
            // Only Android hides the navigation bar on this page; other platforms keep their
            // default bar.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            // Read once, so every row's label widths stay fixed even if the screen width changes
            // later, for example after rotation.
            var screenWidth = App.ScreenWidth;
            // An image resource name resolved per platform. It is set on the page, so it shows
            // behind both the scroller and the banner.
            this.BackgroundImage = "parchment.png";
            // Outer vertical stack with default spacing: the scroller comes first and the ad
            // banner second.
            var allStack = new StackLayout()
            {

            };

            // Lets sections taller than the screen scroll; it receives the filled stack only after
            // every row has been added.
            var scroller = new ScrollView()
            {

            };
            // Zero spacing lets adjacent frames touch, so their black borders form a table.
            // Section headers use a top margin to separate groups instead.
            var stackLayout = new StackLayout()
            {
                Spacing = 0
            };
            // Title frame showing the spell name in bold 30-point text, centered. It has no top
            // margin, so it sits flush at the top.
            stackLayout.Children.Add(new Frame()
            {
                BorderColor = Color.Black,
                Content = new Label()
                {
                    Text = spell.Name,
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    FontSize = 30,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            });
            // First section header. Its 5-unit top margin opens a gap after the title that the
            // zero spacing would otherwise close.
            stackLayout.Children.Add(new Frame()
            {
                BorderColor = Color.Black,
                Margin = new Thickness(0, 5, 0, 0),
                Content = new Label()
                {
                    Text = "Attributes",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    FontSize = 15,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            });
            // School row, which sets the pattern every attribute row repeats: a horizontal stack
            // with zero spacing, a caption frame, then a value frame. Widths are requested on the
            // labels, not the frames. With a 400-unit screen the caption asks for 100 and the
            // value for 300, and any padding of the frames adds to these.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Caption cell with fixed text centered both ways, so it stays aligned when
                    // the value beside it wraps onto more lines.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "School",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.School,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Classes row; the stored Classes string appears as is, with no splitting or
            // formatting.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Uses the same quarter width as every other caption, which keeps the value
                    // column aligned down the page.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Classes",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Classes,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Components row, showing spell.Components in the three-quarter value cell.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Labels wrap by default, so a long value makes the row taller, and both
                    // frames in it stretch to the row's height.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Components",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Components,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Saving Throw row. Its caption is longer than most and can wrap inside the
            // quarter-width label on narrow screens.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // The caption text is fixed; only the value cell changes from spell to spell.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Saving Throw",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.SavingThrow,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Spell Resistance row, the last in the Attributes section; the Casting header follows
            // with its own top margin.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Two-word caption that, like Saving Throw, may wrap to two lines when the
                    // quarter width is small.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Spell Resistance",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.SpellResistance,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });



            //Casting
            stackLayout.Children.Add(new Frame()
            {
                BorderColor = Color.Black,
                Margin = new Thickness(0, 5, 0, 0),
                Content = new Label()
                {
                    Text = "Casting",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    FontSize = 15,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            });
            // First row under the Casting header. Cast time is followed by duration, range, target
            // and area, in that order.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Uses the same 12-point caption styling as the Attributes rows, so both
                    // sections read as one table.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Cast Time",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.CastTime,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Duration row; the value text is shown exactly as stored.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Caption frame sizing matches the rows above, so the border lines line up
                    // down the page.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Duration",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Duration,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Range row, showing spell.Range.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Like every value cell, this one is three quarters of the screen width read
                    // at construction.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Range",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Range,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Target row, showing spell.Target.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Target",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Target,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });
            // Area row, the last attribute row; the Description header that follows carries its
            // own top margin.
            stackLayout.Children.Add(new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    new Frame()
                {
                    // Last caption cell on the page; the Description section has no caption
                    // column.
                    BorderColor = Color.Black,
                    Content = new Label()
                    {
                        WidthRequest = (screenWidth/4),
                        Text = "Area",
                        FontSize = 12,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center
                    }
                },
                    new Frame()
                    {
                        BorderColor = Color.Black,
                        Content = new Label()
                        {
                            WidthRequest = .75*screenWidth,
                            Text = spell.Area,
                            FontSize = 12,
                            HorizontalTextAlignment = TextAlignment.Center,
                            VerticalTextAlignment = TextAlignment.Center
                        }
                    }
                }
            });

            //Description
            stackLayout.Children.Add(new Frame()
            {
                BorderColor = Color.Black,
                Margin = new Thickness(0, 5, 0, 0),
                Content = new Label()
                {
                    Text = "Description",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    FontSize = 15,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            });
            // Description body as one framed, centered 12-point label. Long text wraps, and the
            // ScrollView absorbs the extra height.
            stackLayout.Children.Add(new Frame()
            {
                BorderColor = Color.Black,
                Content = new Label()
                {
                    Text = spell.Description,
                    FontSize = 12,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            });
            // Filled only now, after all rows exist. The ScrollView takes a single child, so the
            // whole stack becomes its content.
            scroller.Content = stackLayout;
            // Added before the banner so the scrollable content comes first in the outer stack.
            allStack.Children.Add(scroller);
            // Banner below the scroller, set up only with the app-wide ad unit id from App.
            allStack.Children.Add(new AdMobView()
            {
                AdUnitId = App.globalAdUnitId
            });
            // Setting Content last makes the finished tree the page's view; nothing is added after
            // this.
            this.Content = allStack;
        }
    }
}
