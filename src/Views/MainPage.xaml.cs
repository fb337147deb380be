/*
 * Tabbed Xamarin.Forms page whose layout comes entirely from its XAML.
 */
namespace ZALRIRIA.KeywordFinder.Views
{
	public partial class MainPage : Xamarin.Forms.TabbedPage
	{
		public MainPage()
		{
			// Builds the XAML-declared children; run before touching any tab.
			InitializeComponent();
		}
	}
}
