/*
 * Runs the favourites service end to end. Each test builds a FavoRequest for one command, posts it
 * through Outcome.Post to the running service, and checks the parsed status, log-in info and list
 * items. A log-in returns an A8crt token, which the folder and song pulls pass as Auth, so those
 * tests log in first. The "service" collection gives all these tests one shared service instance.
 * The last test skips the network and feeds raw XML to HandleResponse to check how each log-in ret
 * code maps to a status.
 */
using System;
using System.Linq;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;
using Tencent.Win8.QQMusicHD.Core.NetService.Responses;
using Xunit;

namespace Tencent.Win8.QQMusicHD.Tests
{
    [Collection("service")]
    public class FavoTests
    {
        /// <summary>
        /// Seq is fixed at 42 so the log-in test can check that it comes back in the answer. A
        /// parameter left null is simply not set on the request.
        /// </summary>
        private static FavoResponse Favo(RequestCmdId cmdId, string qq, string password = null, string auth = null, string dirId = null)
        {
            var request = new FavoRequest("u1", "", "s1") { CmdId = cmdId, Seq = 42, QQ = qq, Password = password, Auth = auth, DirId = dirId };
            return Outcome.Post<FavoRequest, FavoResponse>(request);
        }

        private static string LogIn()
        {
            // Logs in with the password the service accepts and returns only the token, for later
            // calls to pass as Auth.
            return Favo(RequestCmdId.ERequestCmdFavoLogin, "10001", "harbour").Info().A8crt;
        }

        [Fact]
        public void LogInListsTheFoldersButTheFirst()
        {
            var login = Favo(RequestCmdId.ERequestCmdFavoLogin, "10001", "harbour");

            Assert.Equal(FavoResponseStatus.LoginSucess, login.Status);
            // The reply URI's scheme is https, so the call went over TLS and the fixture's
            // certificate check accepted it.
            Assert.Equal(Uri.UriSchemeHttps, login.Req.Context.WebResponse.ResponseUri.Scheme);
            Assert.Equal(new[] { 42, 3 }, new[] { login.Info().Seq, login.Info().DirCount });
            Assert.Equal(new[] { "10001", "Listener" }, new[] { login.Info().QQ, login.Info().NickName });
            Assert.False(string.IsNullOrEmpty(login.Info().A8crt));
            // DirCount reports three folders, but only two items are listed, so the first folder
            // is left out of the list.
            Assert.Equal(new[] { "Road trip", "Quiet" }, login.GetList().GetItemArray().Select(item => item.Text1));
            Assert.Equal(new[] { 2, 1 }, login.GetList().GetItemArray().Select(item => item.SubCount));
        }

        [Fact]
        public void WrongPasswordGivesLoginPWFail()
        {
            var login = Favo(RequestCmdId.ERequestCmdFavoLogin, "10001", "wrong");

            Assert.Equal(FavoResponseStatus.LoginPWFail, login.Status);
            // A failed log-in still gives a list, and GetItemArray returns it empty rather than
            // failing.
            Assert.Empty(login.GetList().GetItemArray());
        }

        [Fact]
        public void SecureCodeLogInSendsKeyAndCode()
        {
            // With SKey set but no SCode, the request stays an ordinary log-in (reqtype 1) and
            // sends no key.
            var request = new FavoRequest("u1", "", "s1") { CmdId = RequestCmdId.ERequestCmdFavoLogin, QQ = "10001", Password = "harbour", SKey = "k1" };
            Assert.Contains("<reqtype>1</reqtype>", request.GetData());
            Assert.DoesNotContain("<skey>", request.GetData());

            // Adding SCode switches to reqtype 2 and sends the key and code side by side.
            request.SCode = "c1";
            Assert.Contains("<reqtype>2</reqtype>", request.GetData());
            Assert.Contains("<skey>k1</skey><scode>c1</scode>", request.GetData());
            Assert.Equal(FavoResponseStatus.LoginSucess, Outcome.Post<FavoRequest, FavoResponse>(request).Status);
        }

        [Fact]
        public void PullFoldersWithTheLogInsToken()
        {
            var folders = Favo(RequestCmdId.ERequestCmdFavoDir, "10001", auth: LogIn());

            Assert.Equal(FavoResponseStatus.PullDirSucess, folders.Status);
            // These ids come from the folder pull, and "7" is the one the song test asks for.
            Assert.Equal(new[] { "7", "8" }, folders.GetList().GetItemArray().Select(item => item.DirId));
        }

        [Fact]
        public void PullTheSongsOfAFolder()
        {
            var songs = Favo(RequestCmdId.ERequestCmdFavoItem, "10001", auth: LogIn(), dirId: "7");
            var items = songs.GetList().GetItemArray();

            Assert.Equal(FavoResponseStatus.GetAllItem, songs.Status);
            Assert.Equal(new[] { "Night Train", "Rails of Gold" }, items.Select(item => item.Text1));
            Assert.Equal(new[] { "1003", "Ben Stone", "Stone Rails" }, new[] { items[0].MusicId, items[0].Text2, items[0].Text3 });
            Assert.Equal("http://music.example/wifi/1003.mp3", items[0].WifiMusicUrl);
            Assert.Equal(new[] { 242, 3870000 }, new[] { items[0].Duration, items[0].Size });
        }

        [Fact]
        public void PullWithAnotherTokenFails()
        {
            // A rejected token is reported only through Status, since Outcome.Post asserts that no
            // error or failure callbacks fired.
            Assert.Equal(FavoResponseStatus.PullDirFailed, Favo(RequestCmdId.ERequestCmdFavoDir, "10001", auth: "forged").Status);
            Assert.Equal(FavoResponseStatus.GetItemFailed, Favo(RequestCmdId.ERequestCmdFavoItem, "10001", auth: "forged", dirId: "7").Status);
        }

        [Fact]
        public void EachLogInRetMapsToItsStatus()
        {
            // Each pair is a ret code and the status it should give. Code 7 is outside the listed
            // codes and should map to LoginStatusUnknown.
            var statuses = new[] { (0, FavoResponseStatus.LoginSucess), (1, FavoResponseStatus.LoginFailed),
                (101, FavoResponseStatus.NeedSecureCode), (105, FavoResponseStatus.LoginForbidden), (201, FavoResponseStatus.LoginPWFail),
                (202, FavoResponseStatus.LoginFreqError), (203, FavoResponseStatus.LoginPWError), (205, FavoResponseStatus.LoginQQNumError),
                (7, FavoResponseStatus.LoginStatusUnknown) };
            foreach (var (ret, status) in statuses)
            {
                // The Req carries the log-in command, as it would after a real post.
                var response = new FavoResponse { Req = new FavoRequest("u1", "", "s1") { CmdId = RequestCmdId.ERequestCmdFavoLogin } };
                // Minimal answer holding only the ret value under root, body and favor.
                response.HandleResponse("<root><body><favor><ret>" + ret + "</ret></favor></body></root>");
                Assert.Equal(status, response.Status);
            }
        }
    }
}
