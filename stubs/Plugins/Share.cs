// Stand-in for Plugin.Share (not served here): the phone's share sheet, which prints what it would share.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareSheet();

        private class ShareSheet : IShare
        {
            public Task<bool> Share(ShareMessage message)
            {
                Console.WriteLine($"share: {message.Title}{Environment.NewLine}{message.Text}");
                return Task.FromResult(true);
            }
        }
    }
}
