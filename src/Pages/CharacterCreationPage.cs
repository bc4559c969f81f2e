/*
 * Builds a page where the user types a name and taps Save to store a new spell-tracking record
 * under that name, then returns to the previous page. The constructor wires the Save button so
 * that it passes the entry's text into SaveButtonClicked. That method builds the record with every
 * prepared-spell slot filled and every cast counter at zero, writes it through App.Database, and
 * then pops the navigation stack.
 */
using CCforPathfinder.Models;
using Newtonsoft.Json;
using Xamarin.Forms;


namespace CCforPathfinder.Pages
{
    public class CharacterCreationPage : ContentPage
    {
        

        public CharacterCreationPage()
        {
            // On Android the navigation bar is hidden for this page; other platforms keep it.
            if (Device.RuntimePlatform == "Android") NavigationPage.SetHasNavigationBar(this, false);
            BackgroundImage = "parchment.png";
            int width = App.ScreenWidth;
            
           

            
            // The entry and the label beside it each request half of App.ScreenWidth, so with a
            // width of 720 both ask for 360 units and sit side by side in the horizontal row
            // below.
            Entry nameEntry = new Entry { FontSize = 12, WidthRequest = 0.5*width, HorizontalTextAlignment = TextAlignment.Center };
            Button btnAccept = new Button { Text = "Save", BackgroundColor = Color.FromRgba(0, 0, 0, 40) };
            // The lambda reads nameEntry.Text when the button is clicked, not when the handler is
            // attached, so the saved name is whatever the field holds at the moment Save is
            // tapped.
            btnAccept.Clicked += (sender, e) => SaveButtonClicked(sender, e, nameEntry.Text);
            



            Content = new StackLayout
            {


                Children =
                    {
                        
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Content = new Label
                                    {
                                        Text = "Please enter a name:",
                                        FontSize = 12,
                                        WidthRequest = 0.5*width,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center
                                    }
                                },
                                new Frame
                                {
                                    BorderColor = Color.Black,
                                    Content = nameEntry
                                }
                            }
                        },
                        btnAccept


                    }
            };

        }   
        
        async void SaveButtonClicked(object sender, System.EventArgs e,string name)
        {
            // When name is null nothing is stored, but the page is still popped below.
            if (name != null)
            {
                SpellTracker charToSave = new SpellTracker();
                charToSave.Name = name;
                // Forty prepared-spell slots are created and each is set to -1 before
                // serialization, so the stored JSON holds forty -1 values rather than forty zeros.
                charToSave.PreparedSpells = new int[40];
                for (int i = 0; i < charToSave.PreparedSpells.Length; i++)
                    charToSave.PreparedSpells[i] = -1;
                // PreparedSpellsString is the JSON form of the array at this point, so it matches
                // the forty -1 slots set just above.
                charToSave.PreparedSpellsString = JsonConvert.SerializeObject(charToSave.PreparedSpells);
                // The ten counters SpellCasts0 through SpellCasts9 all start at zero.
                charToSave.SpellCasts0 = 0;
                charToSave.SpellCasts1 = 0;
                charToSave.SpellCasts2 = 0;
                charToSave.SpellCasts3 = 0;
                charToSave.SpellCasts4 = 0;
                charToSave.SpellCasts5 = 0;
                charToSave.SpellCasts6 = 0;
                charToSave.SpellCasts7 = 0;
                charToSave.SpellCasts8 = 0;
                charToSave.SpellCasts9 = 0;

                // Awaited so that the write finishes before the page is popped.
                await App.Database.InsertOrReplaceAsync(charToSave);
            }
                await Navigation.PopAsync();
        }

    }
}
