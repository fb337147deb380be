namespace ZALRIRIA.KeywordFinder.Views
{
    public partial class GettingStartedPage : Xamarin.Forms.ContentPage
    {
        public GettingStartedPage()
        {
            // Builds the form from the XAML; its commands come from GettingStartedPageViewModel.
            InitializeComponent();
        }
    }
}
