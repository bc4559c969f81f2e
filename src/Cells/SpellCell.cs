/*
 * Two-column list cell showing a spell's Name beside its ShortDescription, both as 15-point
 * centered labels with the same spacing.
 */
using Xamarin.Forms;

namespace CCforPathfinder.Cells
{
    public class SpellCell : ViewCell
    {
        public SpellCell()
        {
            var grid = new Grid();

            // The 10-unit top and bottom margins and the 30-unit minimum height give each row
            // vertical room even when its text is short.
            var spellName = new Label
            {
                MinimumHeightRequest = 30,
                Margin = new Thickness(0, 10, 0, 10),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 15
            };
            spellName.SetBinding(Label.TextProperty, "Name");

            var spellShortDescription = new Label
            {
                MinimumHeightRequest = 30,
                Margin = new Thickness(0, 10, 0, 10),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 15
            };
            spellShortDescription.SetBinding(Label.TextProperty, "ShortDescription");

            // Star widths split the row 1:2, so on a 300-unit-wide row the name column gets 100
            // and the description column gets 200.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });

            grid.Children.Add(spellName);
            // Column 1, row 0 puts the description in the wider second column; the name added
            // above defaults to column 0, row 0.
            grid.Children.Add(spellShortDescription, 1, 0);

            View = grid;
        }
    }
}
