using Xamarin.Forms;

public class AdMobView: View
{
    /// <summary>
    /// Bindable so the ad unit ID can be set in XAML or bound; the default is an empty string and
    /// binding is one-way only.
    /// </summary>
    public static readonly BindableProperty AdUnitIdProperty =
    BindableProperty.Create(nameof(AdUnitId), typeof(string),
        typeof(AdMobView), string.Empty, BindingMode.OneWay);

    // This property will hold the ID of the ad from the view
    public string AdUnitId
    {
        get { return (string)GetValue(AdUnitIdProperty); }
        set { SetValue(AdUnitIdProperty, value); }
    }
}
