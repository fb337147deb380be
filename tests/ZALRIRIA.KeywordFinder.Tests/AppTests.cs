using System;
using System.Linq;
using Phone;
using Xamarin.Forms;
using Xunit;
using ZALRIRIA.KeywordFinder.Helpers;
using ZALRIRIA.KeywordFinder.ViewModels;
using ZALRIRIA.KeywordFinder.Views;

namespace ZALRIRIA.KeywordFinder.Tests
{
    /// <summary>The app as it starts on the phone stand-in, driven as a user drives it.</summary>
    public class AppTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own phone.
        /// </summary>
        private readonly Handset phone = new Handset();

        public AppTests()
        {
            TestSettings.UseNewFile();
            TestServers.Use();
        }

        private Page Shown => phone.Invoke(Handset.ShownPage);

        /// <summary>
        /// Storing an email before Start is what makes the app skip Getting Started and open the
        /// tabs, as the first test checks.
        /// </summary>
        private void StartWithEmail()
        {
            SettingsHelper.Email = "user@example.com";
            phone.Start();
        }

        /// <summary>
        /// Element 3 is the keyword entry on the Research page; the screen text comes back only
        /// after the search is over.
        /// </summary>
        private string SearchFor(string keyword)
        {
            phone.Run($"type 3 {keyword}");
            return WaitForSearch();
        }

        private string WaitForSearch()
        {
            // The cast holds only while a suggestions page is shown, so call this only after
            // opening a search or a drill-down.
            phone.WaitFor(() => !((SuggestionsPageViewModel)Handset.ShownPage().BindingContext).IsBusy);
            return phone.Run("show");
        }

        [Fact]
        public void FirstLaunchOpensGettingStartedAndLaterOnesTheTabs()
        {
            // The settings file is new and holds no email, so the first start shows Getting
            // Started.
            phone.Start();
            Assert.IsType<GettingStartedPageViewModel>(Assert.IsType<GettingStartedPage>(Shown).BindingContext);

            // Starting again on the same phone, now with an email stored, opens the tabbed main
            // page.
            StartWithEmail();

            // Each tab is a NavigationPage, so its root page is the page the test checks.
            var tabs = phone.Invoke(() => ((MainPage)Application.Current.MainPage).Children.Select(t => ((NavigationPage)t).RootPage).ToList());
            Assert.IsType<SuggestionsPageViewModel>(Assert.IsType<SuggestionsPage>(tabs[0]).BindingContext);
            Assert.IsType<AboutPageViewModel>(Assert.IsType<AboutPage>(tabs[1]).BindingContext);
            // In the show text the first line is the page title, and a star marks the selected
            // tab.
            Assert.StartsWith("== Research ==\ntabs: [1] Research* | [2] Settings\n", phone.Run("show"));
        }

        [Fact]
        public void GettingStartedSendsAValidEmailOnceTheTermsAreAccepted()
        {
            phone.Start();
            phone.Run("type 1 user@example");
            phone.Run("tap 2");
            // "user@example" has no dot after the @, so Send at element 4 stays disabled after
            // both taps, and the tap on the terms link is logged as a browser open.
            Assert.Contains("[4] button: Send (disabled)", phone.Run("tap 3"));
            Assert.Contains("browser: https://terms.example/tos-keyword-tool/", TestServers.Log.Text);
            Assert.Null(SettingsHelper.Email);

            phone.Run("type 1 user@example.com");
            phone.Run("tap 4");
            // The send finishes asynchronously, so the test waits until the tabs have replaced
            // Getting Started before it checks the stored email and the mail.
            phone.WaitFor(() => Application.Current.MainPage is MainPage);

            Assert.Equal("user@example.com", SettingsHelper.Email);
            Assert.Contains("mail /kwapp/getting-started: email=user@example.com", TestServers.Log.Text);
            Assert.IsType<SuggestionsPage>(Shown);
        }

        [Fact]
        public void TappingASuggestionResearchesItOnANewPageThatStopsWhenLeft()
        {
            StartWithEmail();
            SearchFor("ebay m");
            // Tapping row 8, the first suggestion, pushes a new suggestions page whose entry is
            // locked to that phrase.
            phone.Run("tap 8");
            var drillDown = Shown;
            var screen = WaitForSearch();
            Assert.Contains("[3] entry: ebay motors (disabled)\n", screen);
            Assert.Contains("[8] row: ebay motors\n[9] row: ebay motors cars\n", screen);

            phone.Run("tap 8");
            WaitForSearch();
            var deeper = phone.Invoke(() => (SuggestionsPageViewModel)Handset.ShownPage().BindingContext);
            // Turning on suffixes before pulling to refresh makes this search long enough that
            // Stop is still shown when the screen is read.
            SettingsHelper.UseSuffixes = true;
            Assert.Contains("[4] button: Stop\n", phone.Run("pull 7"));
            phone.Run("back");
            phone.WaitFor(() => !deeper.IsBusy);
            Assert.Same(drillDown, Shown);
            // The page is left while its search runs, and that search then ends; the request for
            // the z suffix never reaches the server.
            Assert.DoesNotContain("q=ebay motors z ", TestServers.Log.Text);

            phone.Run("pull 7");
            // A pull on the page underneath still runs a full search after the page above it was
            // cancelled.
            Assert.Contains("[9] row: ebay motors cars\n", WaitForSearch());
        }

        [Fact]
        public void ShareSendsTheListTitledWithTheKeyword()
        {
            StartWithEmail();
            SearchFor("ebay m");

            phone.Run("tap 5");

            // Suffixes are off, so the shared list holds only the five results for "ebay m", one
            // per line, under a title that quotes the keyword.
            var expected = "share: Keyword Research \"ebay m\"" + Environment.NewLine +
                "ebay motors\r\nebay motors cars\r\nebay motors parts\r\nebay motors trucks\r\nebay motors motorcycles";
            Assert.Contains(expected, TestServers.Log.Text);
        }

        [Fact]
        public void TheGuideButtonOpensTheGuide()
        {
            StartWithEmail();
            // Element 2 is the Settings tab here, and element 3 on it is the guide button; the
            // guide opens inside that tab.
            phone.Run("tap 2");

            phone.Run("tap 3");

            Assert.IsType<GuidePage>(Shown);
            Assert.StartsWith("== Guide ==\ntabs: [1] Research | [2] Settings*\nDisclaimer\n", phone.Run("show"));
        }
    }
}
