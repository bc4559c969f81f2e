/*
 * Same layout as ClassCell, a single centered label in a grid, but for level items.
 */
using Xamarin.Forms;

namespace CCforPathfinder.Cells
{
    public class LevelCell : ViewCell
    {
        public LevelCell()
        {
            var grid = new Grid();

            var level = new Label
            {
                Margin = new Thickness(2, 0, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // The path is lowercase "level" to match the Level model's property as DataLists sets
            // it; a different casing would not match.
            level.SetBinding(Label.TextProperty, "level");
            grid.Children.Add(level);
            View = grid;
        }
    }
}
