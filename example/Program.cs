// A caller of the library: opens a session, searches for the keyword given on the command line,
// prints the songs found and the first song's lyric. The service is reached through the proxy
// setting, e.g. https_proxy=http://127.0.0.1:5080 for the stand-in in stubs/MusicService (see README).
using System;
using System.Linq;
using System.Threading.Tasks;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;
using Tencent.Win8.QQMusicHD.Core.NetService.Responses;

namespace Tencent.Win8.QQMusicHD.Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            // Without an argument the search uses the keyword "harbour".
            string keyword = args.Length > 0 ? args[0] : "harbour";
            try
            {
                // The session reply gives the user id and session number that the search and lyric
                // requests below carry.
                var session = Post<SessionRequest, SessionResponse>(new SessionRequest(string.Empty, string.Empty));
                Console.WriteLine("session " + session.SessionNo + " for user " + session.UserId);

                var search = Post<SearchRequest, SearchResponse>(
                    new SearchRequest(keyword, 0, 0, 19, session.UserId, string.Empty, session.SessionNo));
                // Only items that have an m4a address are kept, so items without one are neither
                // listed nor counted, and songs[0] below is always such an item.
                var songs = search.GetItemArray().Where(item => item.M4aMusicUrl != null).ToList();
                Console.WriteLine(songs.Count + " songs found for \"" + keyword + "\":");
                foreach (SearchItem song in songs)
                {
                    Console.WriteLine("  " + song.Text1 + " - " + song.Text2 + " (" + song.Text3 + ", " + song.Duration + " s)");
                }
                // Finding nothing is not a failure: the program exits with 0 and asks for no
                // lyric.
                if (songs.Count == 0)
                {
                    return 0;
                }

                var lyricRequest = new LyricRequest(session.UserId, string.Empty, session.SessionNo);
                // Search type 1 asks for the lyric by the song's MusicId, and the song and singer
                // names go along with it.
                lyricRequest.SearchType = 1;
                lyricRequest.MusicId = songs[0].MusicId;
                lyricRequest.SongName = songs[0].Text1;
                lyricRequest.SingerName = songs[0].Text2;
                var lyric = Post<LyricRequest, LyricResponse>(lyricRequest);
                Console.WriteLine("lyric of " + songs[0].Text1 + ":");
                Console.WriteLine(lyric.HasLyric ? lyric.Lyric : "(none)");
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("failed: " + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Turns the callback-style ProcessPostRequest into a blocking call. Whichever callback
        /// runs first settles the task, and the TrySet calls ignore any later ones. GetResult waits
        /// and rethrows the exception itself; a failure code and message arrive as a plain
        /// Exception, which Main catches.
        /// </summary>
        private static TV Post<T, TV>(T request)
            where T : Request
            where TV : Response
        {
            var done = new TaskCompletionSource<TV>();
            NetServiceProvider.ProcessPostRequest<T, TV>(request,
                response => done.TrySetResult((TV)response),
                error => done.TrySetException(error),
                (code, message) => done.TrySetException(new Exception(code + " " + message)));
            return done.Task.GetAwaiter().GetResult();
        }
    }
}
