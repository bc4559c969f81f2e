/*
 * Group header cell for a list: a green, 40-unit-tall horizontal strip holding one large white
 * centered label.
 */
using Xamarin.Forms;

namespace CCforPathfinder.Cells
{
    public class ItemListHeaderCell : ViewCell
    {
        public ItemListHeaderCell()
        {
            var headerText = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 30,
                TextColor = Color.White
            };
            // Binds to Key on its binding context, so the header shows the key of whatever group
            // object the list hands it.
            headerText.SetBinding(Label.TextProperty, "Key");

            var headerLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Green,
                HeightRequest = 40,
                Padding = 5,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    headerText
                }
            };
            View = headerLayout;
        }
    }
}
