/*
 * Prism startup for the app: RegisterTypes fills the container first, then OnInitialized prepares
 * the suggestion service and opens the first page by name. Any page that navigation names has to
 * be registered here first.
 */
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using ZALRIRIA.KeywordFinder.Contracts;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.Services;
using ZALRIRIA.KeywordFinder.Views;

namespace ZALRIRIA.KeywordFinder
{
    /// <summary>
    /// The class the phone starts. A first launch, with no e-mail stored yet, opens Getting Started;
    /// later launches open the main page.
    /// </summary>
    public partial class App : PrismApplication
    {
        protected override async void OnInitialized()
        {
            InitializeComponent();

            // This is awaited before navigating, so no page is shown until the suggestion service
            // has finished initializing.
            await Container.Resolve<ISuggestionService>().Initialize();
            await NavigationService.NavigateAsync(SettingsHelper.Email == null ? nameof(GettingStartedPage) : nameof(MainPage));
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<MainPage>();
            containerRegistry.RegisterForNavigation<SuggestionsPage>();
            containerRegistry.RegisterForNavigation<AboutPage>();
            containerRegistry.RegisterForNavigation<GuidePage>();
            containerRegistry.RegisterForNavigation<GettingStartedPage>();

            // Register gives a new instance on each resolve, and both interfaces map to
            // SuggestionService. Only IKeywordRandomizeService is kept as one shared instance.
            containerRegistry.Register<ISuggestionService, SuggestionService>();
            containerRegistry.Register<ICustomSearchService, SuggestionService>();
            containerRegistry.RegisterSingleton<IKeywordRandomizeService, KeywordRandomizeService>();
            containerRegistry.Register<IContactService, ContactService>();
        }
    }
}
