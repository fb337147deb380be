using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ZALRIRIA.KeywordFinder.Helpers
{
    /// <summary>
    /// Base for data objects that tell bindings when a property changes.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
