/*
 * Xamarin.Forms content page that loads its XAML-defined layout when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZALRIRIA.KeywordFinder.Views
{
	public partial class GuidePage : ContentPage
	{
		public GuidePage()
		{
			InitializeComponent();
		}
	}
}
