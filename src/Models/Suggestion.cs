/*
 * Holds one suggested keyword phrase, and inherits the id, timestamps and change notification of
 * BaseDataObject.
 */
using System;

namespace ZALRIRIA.KeywordFinder.Models
{
    public class Suggestion : BaseDataObject
    {
        string keyword;
        public string Keyword
        {
            get { return keyword; }
            set
            {
                // An identical keyword, compared ordinally, causes no notification.
                if (string.Equals(keyword, value, StringComparison.Ordinal))
                    return;
                keyword = value;
                OnPropertyChanged();
            }
        }

        public Suggestion(string keyword)
        {
            Keyword = keyword;
        }
    }
}
