/*
 * Adds awaitable ExecuteAsync and typed CanExecute to ICommand, in parameterless and
 * generic-parameter forms.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZALRIRIA.KeywordFinder.Utils
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync();
        bool CanExecute();
    }

    public interface IAsyncCommand<T> : ICommand
    {
        Task ExecuteAsync(T parameter);
        bool CanExecute(T parameter);
    }
}
