/*
 * Shows one centered label inside a grid as the whole content of a list cell.
 */
using Xamarin.Forms;

namespace CCforPathfinder.Cells
{
    public class ClassCell : ViewCell
    {
        public ClassCell()
        {
            var grid = new Grid();

            var name = new Label
            {
                Margin = new Thickness(2, 0, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Binds by property name, so each item needs a Name property, as the Class entries in
            // DataLists have.
            name.SetBinding(Label.TextProperty, "Name");
            grid.Children.Add(name);
            View = grid;
        }
    }
}
