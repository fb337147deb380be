/*
 * Xamarin.Forms page whose content comes entirely from its XAML markup.
 */
namespace ZALRIRIA.KeywordFinder.Views
{
    public partial class AboutPage : Xamarin.Forms.ContentPage
    {
        /// <summary>
        /// InitializeComponent must run here to build the XAML-declared controls.
        /// </summary>
        public AboutPage() => InitializeComponent();
    }
}
