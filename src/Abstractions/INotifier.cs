/*
 * Returns a Progress<string> for text updates and reports a final message.
 */
using System;

namespace ZALRIRIA.KeywordFinder.Abstractions
{
    public interface INotifier
    {
        Progress<string> NotifyProgress(int count, string title, string text);
        void NotifyFinished(string text);
    }
}
