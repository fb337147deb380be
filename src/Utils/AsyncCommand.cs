using System;
using System.Threading.Tasks;

namespace ZALRIRIA.KeywordFinder.Utils
{
    /// <summary>
    /// Runs an async method as a command; ExecuteAsync lets callers await it.
    /// </summary>
    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<Task> _execute;

        public AsyncCommand(Func<Task> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute() => true;

        public Task ExecuteAsync() => _execute();

        bool System.Windows.Input.ICommand.CanExecute(object parameter) => CanExecute();

        async void System.Windows.Input.ICommand.Execute(object parameter) => await ExecuteAsync();
    }
}
