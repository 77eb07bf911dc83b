/*
 * Drives the request and response classes end to end. Each test posts, or gets, a typed request
 * through Outcome with user "u1" and session "s1", then checks the parsed fields against fixed
 * values such as song ids 1001 to 1005 and the hosts pic.example and music.example. HomePage and
 * List build the two requests most tests reuse, and later requests are built from earlier replies,
 * such as the ad's command or a lyric cache id. One test feeds XML straight to HandleResponse to
 * check parsing without the network.
 */
using System.Linq;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;
using Tencent.Win8.QQMusicHD.Core.NetService.Responses;
using Xunit;

namespace Tencent.Win8.QQMusicHD.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one named collection one after another, never in parallel.
    /// </summary>
    [Collection("service")]
    public class BrowsingTests
    {
        private static NetPageResponse HomePage()
        {
            var request = new NetPageRequest("u1", "", "s1");
            request.CmdId = RequestCmdId.ERequestCmdIdNetHomePage;
            return Outcome.Post<NetPageRequest, NetPageResponse>(request);
        }

        /// <summary>
        /// GT and GL pick the list, and Sin and Ein the first and last entry wanted, both included;
        /// the parsed list is read through GetList.
        /// </summary>
        private static GeneralResponse List(RequestCmdId cmdId, int gt, int gl, int sin, int ein)
        {
            var msg = new MsgBillBoard { CmdId = cmdId, GT = gt, GL = gl, Sin = sin, Ein = ein };
            return Outcome.Post<GeneralRequest, GeneralResponse>(new GeneralRequest(msg, "u1", "", "s1"));
        }

        [Fact]
        public void SessionGivesNewIdsAndEchoesTheModel()
        {
            var first = Outcome.Post<SessionRequest, SessionResponse>(new SessionRequest("", ""));
            // The first call sends no user id and gets a new one; sending that id back keeps it
            // while the session number changes.
            var second = Outcome.Post<SessionRequest, SessionResponse>(new SessionRequest(first.UserId, ""));

            Assert.NotEqual(PublicConfig.KUnknownUID, first.UserId);
            Assert.Equal(first.UserId, second.UserId);
            Assert.NotEqual(first.SessionNo, second.SessionNo);
            // MachineType comes back as the model name the request sent.
            Assert.Equal(SessionRequest.modelName, first.MachineType);
            Assert.Equal("pic.example", first.PicDownloadIp);
            Assert.Equal("music.example", first.MusicDownloadIp);
            Assert.Equal(0, first.UpdateType);
            Assert.Equal("", first.UpdateText);

            // no update: the reply leaves the update fields out
            var noUpdate = new SessionResponse();
            noUpdate.HandleResponse("<root><body><session><uid>u1</uid><sid>s1</sid></session></body></root>");
            Assert.Equal(new[] { "u1", "s1", null }, new[] { noUpdate.UserId, noUpdate.SessionNo, noUpdate.UpdateUrl });
        }

        [Fact]
        public void HomePageMapsEachEntryType()
        {
            var items = HomePage().GetItemArray();

            // The home page yields eleven entries in this order, so the indexes below refer to it:
            // 3 is the billboard, 5 and 8 are song lines, 9 is the single ad picture and 10 is the
            // ad group.
            Assert.Equal(new[] { NetpageItemType.Search, NetpageItemType.PureText, NetpageItemType.Link, NetpageItemType.Billboard,
                NetpageItemType.MoreLink, NetpageItemType.SongSLine, NetpageItemType.Singer, NetpageItemType.Album,
                NetpageItemType.SongDLine, NetpageItemType.Pic, NetpageItemType.ADPicGroup }, items.Select(item => item.Type));
            Assert.Equal("Top songs", items[3].Text1);
            Assert.Equal(new[] { "Blue Harbour", "Anna Lee", "Harbour Lights", "1001" },
                new[] { items[5].Text1, items[5].Text2, items[5].Text3, items[5].MusicId });
            Assert.Equal("http://music.example/wifi/1003.mp3", items[8].WifiMusicUrl);
            Assert.Equal(242, items[8].Duration);
            Assert.Equal("http://pic.example/ad/summer.png", items[9].ADPicUrl);
            Assert.Equal(9, items[9].GT);
            Assert.Equal(new[] { "Rock week", "Sleep well" }, items[10].adPics.Select(pic => pic.Info1));
            Assert.Equal("http://pic.example/ad/rock.png", items[10].adPics[0].PicURL);
        }

        [Fact]
        public void NetPageByCommandOpensTheAdsList()
        {
            NetPageItem ad = HomePage().GetItemArray().Single(item => item.Type == NetpageItemType.Pic);
            var request = new NetPageRequest("u1", "", "s1");
            request.CmdId = RequestCmdId.ERequestCmdIdNetRequest;
            // The ad's command, GT and MusicId (sent as GL) open the list the ad points to. Ein 9
            // asks for up to ten entries, and Total 3 shows the whole list fit.
            request.Cmd = ad.Cmd;
            request.GT = ad.GT.ToString();
            request.GL = ad.MusicId;
            request.Sin = 0;
            request.Ein = 9;

            var page = Outcome.Post<NetPageRequest, NetPageResponse>(request);

            Assert.Equal(new[] { "1001", "1002", "1003" }, page.GetItemArray().Select(item => item.MusicId));
            Assert.All(page.GetItemArray(), item => Assert.Equal(NetpageItemType.SongDLine, item.Type));
            Assert.Equal(3, page.Total);
        }

        [Fact]
        public void BillboardAndMusicListComeFromTheirMessage()
        {
            var board = List(RequestCmdId.ERequestCmdIdBoard, 3, 1, 0, 19);
            var rock = List(RequestCmdId.ERequestCmdIdRock, 0, 0, 0, 19);

            Assert.Equal(new[] { "1001", "1002", "1003", "1005" }, board.GetList().GetItemArray().Select(item => item.MusicId));
            Assert.Equal(new[] { "Night Train", "Rails of Gold" }, rock.GetList().GetItemArray().Select(item => item.Text1));
            GeneralListItem song = rock.GetList().GetItemArray()[0];
            Assert.Equal(new[] { "Ben Stone", "Stone Rails" }, new[] { song.Text2, song.Text3 });
            Assert.Equal("http://music.example/m4a/1003.m4a", song.M4aMusicUrl);
            Assert.Equal(3870000, song.Size);
        }

        [Fact]
        public void PagingAndEmptyAnswers()
        {
            // Sin 1 and Ein 2 on the four-song board skip 1001 and take two, giving 1002 and 1003,
            // while Total stays 4 and Sin and Ein are echoed.
            var page = List(RequestCmdId.ERequestCmdIdBoard, 3, 1, 1, 2);
            Assert.Equal(new[] { "1002", "1003" }, page.GetList().GetItemArray().Select(item => item.MusicId));
            Assert.Equal(new[] { 1, 2, 4 }, new[] { page.GetList().Sin, page.GetList().Ein, page.GetList().Total });

            // Each empty answer gives R_NO_DATA rather than an error: an unknown list (GL 99), an
            // empty keyword, an unknown page and song 1004 without a lyric.
            Assert.Equal(Response.R_NO_DATA, List(RequestCmdId.ERequestCmdIdBoard, 3, 99, 0, 19).Result);
            var emptySearch = Outcome.Post<SearchRequest, SearchResponse>(new SearchRequest("", 0, 0, 19, "u1", "", "s1"));
            Assert.Equal(Response.R_NO_DATA, emptySearch.Result);
            var emptyPage = new NetPageRequest("u1", "", "s1") { CmdId = RequestCmdId.ERequestCmdIdNetRequest, GT = "3", GL = "99", Ein = 9 };
            Assert.Equal(Response.R_NO_DATA, Outcome.Post<NetPageRequest, NetPageResponse>(emptyPage).Result);
            var noLyric = new LyricRequest("u1", "", "s1") { SearchType = 1, MusicId = "1004" };
            Assert.Equal(Response.R_NO_DATA, Outcome.Post<LyricRequest, LyricResponse>(noLyric).Result);
            Assert.Equal(Response.R_SUCC, page.Result);
        }

        [Fact]
        public void SearchGivesSongsSingersAndAlbums()
        {
            var found = Outcome.Post<SearchRequest, SearchResponse>(new SearchRequest("stone", 0, 0, 19, "u1", "", "s1"));
            var items = found.GetItemArray();

            // The keyword "stone" matches two songs by singer or album, then one singer entry and
            // one album entry, four items in all.
            Assert.Equal(4, found.Total);
            Assert.Equal(new[] { "Night Train", "Rails of Gold", "Ben Stone", "Stone Rails" }, items.Select(item => item.Text1));
            Assert.Equal("1003", items[0].MusicId);
            Assert.Equal("http://music.example/gprs/1003.mp3", items[0].GprsMusicUrl);
            // SubItemNum counts the songs grouped under the singer and album entries, both songs
            // here, and IndexCol numbers the items from 0 in reply order.
            Assert.Equal(new[] { 0, 0, 2, 2 }, items.Select(item => item.SubItemNum));
            Assert.Equal("Ben Stone", items[3].Text2);
            Assert.Equal(new[] { 0, 1, 2, 3 }, items.Select(item => item.IndexCol));
        }

        [Fact]
        public void LyricByMusicId()
        {
            // Search type 1 fetches the lyric by MusicId, so the reply holds the text itself and
            // no list.
            var request = new LyricRequest("u1", "", "s1") { SearchType = 1, MusicId = "1003", SongName = "Night Train", SingerName = "Ben Stone" };

            var lyric = Outcome.Post<LyricRequest, LyricResponse>(request);

            Assert.True(lyric.HasLyric);
            Assert.StartsWith("[00:00.50]Night train rolling", lyric.Lyric);
            Assert.False(lyric.ShowLyricList);
        }

        [Fact]
        public void LyricByNamesListsCacheIdsThenByCacheId()
        {
            // Search type 0 with song and singer keys returns only candidates; the second one's
            // CacheId is then fetched with search type 2 to get its text.
            var byNames = new LyricRequest("u1", "", "s1") { SearchType = 0, KeySong = "harbour", KeySinger = "anna" };
            var list = Outcome.Post<LyricRequest, LyricResponse>(byNames);

            Assert.True(list.ShowLyricList);
            Assert.False(list.HasLyric);
            Assert.Equal(new[] { "Blue Harbour", "Harbour Wind" }, list.GetLyricArray().Select(item => item.SongName));
            Assert.Equal((int)CSTabType.ELRC, list.GetLyricArray()[1].Action);

            var byCacheId = new LyricRequest("u1", "", "s1") { SearchType = 2, CacheId = list.GetLyricArray()[1].CacheId };
            var lyric = Outcome.Post<LyricRequest, LyricResponse>(byCacheId);

            Assert.True(lyric.HasLyric);
            Assert.StartsWith("[00:02.00]Wind from the harbour", lyric.Lyric);
        }

        [Fact]
        public void AlbumInfoThenItsPicturesAndAnAd()
        {
            var request = new AlbumRequest("u1", "", "s1") { Msg = new MsgAlbum { MusicId = "1005", SongName = "Rails of Gold" } };
            var album = Outcome.Post<AlbumRequest, AlbumResponse>(request);

            Assert.Equal(new[] { "Stone Rails", "Ben Stone" }, new[] { album.AlbumName, album.SingerName });
            Assert.Equal(CSTabType.EAlbumSubTXT, album.Type);

            // The album's picture address from the reply is downloaded with a GET, as is the home
            // page's ad picture.
            var picture = new AlbumDownloadRequest { Msg = new MsgAlbum { Url = album.AlbumPicUrl } };
            byte[] albumPic = Outcome.Get<AlbumDownloadRequest, AlbumDownloadResponse>(picture).ByteData;
            string adUrl = HomePage().GetItemArray().Single(item => item.Type == NetpageItemType.Pic).ADPicUrl;
            byte[] adPic = Outcome.Get<ADPicDownloadRequest, ADPicDownloadResponse>(new ADPicDownloadRequest(adUrl)).ByteData;

            // Only the PNG signature, the first four bytes of every PNG file, is checked.
            byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G' };
            Assert.Equal(png, albumPic.Take(4));
            Assert.Equal(png, adPic.Take(4));
        }
    }
}
