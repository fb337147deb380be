/*
 * Runs keyword research. A keyword that is typed, random or passed in by navigation goes to the
 * suggestion service, and the results fill the Suggestions collection the page binds to. IsBusy
 * prevents overlapping searches. A CancellationTokenSource is shared by the load, the cancel
 * command and OnDisappearing, so a running search can be stopped, and it is replaced after each
 * search. Several bindable flags are computed from IsBusy, the collection and
 * NavigatedWithKeyword, so their change notices are raised by hand.
 */
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Threading;
using System.Threading.Tasks;
using ZALRIRIA.KeywordFinder.Contracts;
using ZALRIRIA.KeywordFinder.Helpers;
using System.Linq;
using ZALRIRIA.KeywordFinder.Models;
using ZALRIRIA.KeywordFinder.Utils;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace ZALRIRIA.KeywordFinder.ViewModels
{
    public class SuggestionsPageViewModel : ViewModelBase
    {
        private readonly ISuggestionService suggestionService;
        private readonly IKeywordRandomizeService keywordRandomizeService;
        private string keyword;
        private CancellationTokenSource researchCancellationTokenSource;
        private ObservableRangeCollection<Suggestion> suggestions;
        private Suggestion selectedSuggestion;
        private bool navigatedWithKeyword;
        private bool isConnected;
        
        public SuggestionsPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDeviceService deviceService, ISuggestionService suggestionService, ICustomSearchService customSearchService, IKeywordRandomizeService keywordRandomizeService) : base(navigationService, pageDialogService, deviceService)
        {
            Title = "Research";
            this.Suggestions = new ObservableRangeCollection<Suggestion>();
            this.researchCancellationTokenSource = new CancellationTokenSource();
            this.suggestionService = suggestionService;
            this.keywordRandomizeService = keywordRandomizeService;
        }

        public AsyncCommand LoadSuggestionsCommand => new AsyncCommand(LoadSuggestionsAsync);
        public DelegateCommand CancelLoadSuggestionsCommand => new DelegateCommand(ExecuteCancelLoadItemsCommand);
        public AsyncCommand ShareCommand => new AsyncCommand(ExecuteShareCommand);
        public AsyncCommand RandomizeCommand => new AsyncCommand(ExecuteRandomizeCommand);
        public AsyncCommand NavigateToKeywordSuggestionCommand => new AsyncCommand(ExecuteNavigateToKeywordSuggestionCommand);

        public ObservableRangeCollection<Suggestion> Suggestions
        {
            get => suggestions;
            set
            {
                if (Equals(suggestions, value))
                    return;

                suggestions = value;

                // These flags derive from the collection. Clear and ReplaceRange in
                // LoadSuggestionsAsync change its contents without passing through this setter.
                OnPropertyChanged(nameof(CanShare));

                RaisePropertyChanged(nameof(Suggestions));
                RaisePropertyChanged(nameof(HasSuggestions));
                RaisePropertyChanged(nameof(ShowSuggestionInformation));
            }
        }

        public Suggestion SelectedSuggestion
        {
            get => selectedSuggestion;
            set
            {
                if (Equals(selectedSuggestion, value))
                    return;

                selectedSuggestion = value;
                RaisePropertyChanged(nameof(SelectedSuggestion));
            }
        }

        /// <summary>
        /// A token from a CancellationTokenSource always reports CanBeCanceled. This is therefore
        /// true only when the page was not opened with a keyword and no search is running.
        /// </summary>
        public bool CanEditSuggestion => !NavigatedWithKeyword && !IsBusy && researchCancellationTokenSource.Token.CanBeCanceled;

        public bool NavigatedWithKeyword
        {
            get => navigatedWithKeyword;
            set
            {
                if (navigatedWithKeyword == value)
                    return;

                navigatedWithKeyword = value;

                OnPropertyChanged(nameof(ShowSuggestionInformation));

                RaisePropertyChanged(nameof(NavigatedWithKeyword));
                RaisePropertyChanged(nameof(CanEditSuggestion));
                RaisePropertyChanged(nameof(CanCancelResearch));
            }
        }

        /// <summary>
        /// This works out to IsBusy. When busy, CanEditSuggestion is false, so this is true; when
        /// idle, it is false.
        /// </summary>
        public bool CanCancelResearch => !CanEditSuggestion && IsBusy;

        public async Task ExecuteNavigateToKeywordSuggestionCommand()
        {
            if (SelectedSuggestion != null)
            {
                // The new page gets the keyword as a parameter, so its OnNavigatedTo starts a
                // search for it at once.
                await _navigationService.NavigateAsync($"SuggestionsPage?keyword={SelectedSuggestion.Keyword}");
            }
        }
        
        public bool CanShare => HasSuggestions && !IsBusy;

        public string Keyword
        {
            get => keyword;
            set
            {
                if (keyword != value)
                {
                    keyword = value;
                    RaisePropertyChanged(nameof(Keyword));
                }
            }
        }

        public bool IsConnected
        {
            get => isConnected;
            set
            {
                if (isConnected == value)
                    return;

                isConnected = value;

                OnPropertyChanged(nameof(IsConnected));
            }
        }

        public bool ShowSuggestionInformation => !IsBusy && !HasSuggestions && !NavigatedWithKeyword;

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.ContainsKey("keyword"))
            {
                // NavigatedWithKeyword is set before loading, so editing is locked while the
                // passed keyword is searched.
                Keyword = (string)parameters["keyword"];
                NavigatedWithKeyword = true;
                await LoadSuggestionsAsync();
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

            // Cancelling here stops a search from continuing after the page is left. Only a
            // running search is cancelled: a cancelled source left idle would empty the next one.
            if (CanCancelResearch)
                ExecuteCancelLoadItemsCommand();
        }

        private void ExecuteCancelLoadItemsCommand()
        {
            // This cancels the shared token. The search stops only if the suggestion service
            // observes the token, and LoadSuggestionsAsync then replaces the source.
            researchCancellationTokenSource.Cancel(false);
        }

        public bool HasSuggestions => Suggestions.Any();

        public async Task ExecuteRandomizeCommand()
        {
            // If a search is still running, LoadSuggestionsAsync skips, so the new keyword is
            // shown without a search of its own.
            Keyword = keywordRandomizeService.GetRandomKeyword();
            await LoadSuggestionsAsync();
        }

        public async Task ExecuteShareCommand()
        {
            // Two suggestions "a" and "b" become the text "a\r\nb", titled with the keyword in
            // quotes.
            var message = new ShareMessage
            {
                Text = string.Join("\r\n", Suggestions.Select(s => s.Keyword)),
                Title = "Keyword Research \"" + Keyword + "\""
            };
            await CrossShare.Current.Share(message);
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            // These flags read IsBusy but have no setters, so their change notices are raised here
            // each time IsBusy flips.
            RaisePropertyChanged(nameof(CanEditSuggestion));
            RaisePropertyChanged(nameof(CanCancelResearch));
            RaisePropertyChanged(nameof(CanShare));
            RaisePropertyChanged(nameof(ShowSuggestionInformation));
        }

        public async Task LoadSuggestionsAsync()
        {
            if (!IsBusy)
            {
                try
                {
                    IsBusy = true;
                    // With an empty keyword nothing is cleared or fetched, and finally just resets
                    // IsBusy.
                    if (!string.IsNullOrEmpty(Keyword))
                    {
                        // Old results are removed before the await, so the list is empty while the
                        // search runs.
                        Suggestions.Clear();

                        var items = await suggestionService.GetItemsAsync(Keyword, researchCancellationTokenSource.Token);
                        // Each finished search is followed by a fresh source for the next one.
                        researchCancellationTokenSource = new CancellationTokenSource();

                        this.Suggestions.ReplaceRange(items);
                        
                        // HasSuggestions and ShowSuggestionInformation read the collection's
                        // contents, which change here without the Suggestions setter running.
                        RaisePropertyChanged(nameof(HasSuggestions));
                        RaisePropertyChanged(nameof(ShowSuggestionInformation));

                        // Clearing IsBusy here, while results are in place, makes OnIsBusyChanged
                        // re-raise CanShare. The same assignment in finally is then a no-op.
                        IsBusy = false;
                    }
                }
                catch (TaskCanceledException)
                {
                    //failed because research was canceled by user 
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // A cancel during the search leaves the source cancelled. Replacing it keeps
                    // the next search from starting already cancelled.
                    if (researchCancellationTokenSource.IsCancellationRequested)
                        researchCancellationTokenSource = new CancellationTokenSource();

                    IsBusy = false;
                }
            }

            // IsBusy is raised on every exit, including a call skipped because a search was
            // running, so bindings re-read it.
            this.RaisePropertyChanged(nameof(this.IsBusy));
        }
    }
}
