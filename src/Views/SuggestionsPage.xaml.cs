/*
 * Code-behind for a Xamarin.Forms page whose constructor only loads its build-time-compiled XAML
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZALRIRIA.KeywordFinder.Utils;

namespace ZALRIRIA.KeywordFinder.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestionsPage : ContentPage
    {
        public SuggestionsPage()
        {
            // Named XAML elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
