// Stand-in for the music service that the library posts to (PublicConfig.hostService,
// https://service.example/playerSvr/xp), which cannot be had here. It listens on 127.0.0.1 only and
// acts as the caller's proxy: a CONNECT is tunnelled to its HTTPS endpoint, whose certificate for the
// service's host it makes at start, and any other request is answered in proxy form. Every answer
// is computed from the request and catalog.json. Sign-in (favourites, cid 113) is a plain stand-in
// with the one account of catalog.json, and pictures (album, singer, ad) are a blank placeholder.
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Connections;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Tencent.Win8.QQMusicHD.Core.NetService;
using Tencent.Win8.QQMusicHD.Core.Protocol;
using E = Tencent.Win8.QQMusicHD.Core.Protocol.QMXMLElements;

namespace Tencent.Win8.QQMusicHD.Stubs
{
    public class MusicService
    {
        public const int KDefaultPort = 5080;

        // elements of the request templates in PublicConfig that no response names
        private const string KMusic = "music";
        private const string KSinger = "singer";
        private const string KCacheId = "cacheid";
        private const string KReqType = "reqtype";
        private const string KPass = "pass";
        private const string KAuth = "auth";

        // 1x1 blank PNG
        private static readonly byte[] KPlaceholder = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        // the HTTPS endpoint's certificate, for the host of PublicConfig.hostService
        public static readonly X509Certificate2 Certificate = MakeCertificate(new Uri(PublicConfig.hostService).Host);

        private readonly Catalog catalog;
        // a8crt issued at log-in -> QQ number
        private readonly ConcurrentDictionary<string, string> tokens = new ConcurrentDictionary<string, string>();

        public MusicService(Catalog catalog)
        {
            this.catalog = catalog;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : KDefaultPort;
            WebApplication app = Start(port);
            string pem = Path.Combine(AppContext.BaseDirectory, "service.example.pem");
            File.WriteAllText(pem, Certificate.ExportCertificatePem());
            Console.WriteLine("music service stand-in listening on " + app.Urls.First() + ", certificate in " + pem);
            app.WaitForShutdown();
        }

        /// <summary>
        /// Starts the stand-in on 127.0.0.1:port (0 for a free port) and returns once it listens.
        /// </summary>
        public static WebApplication Start(int port)
        {
            var builder = WebApplication.CreateSlimBuilder();
            int httpsPort = 0;
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                kestrel.Listen(IPAddress.Loopback, port, listen => listen.Use(next => connection => Connect(connection, next, httpsPort)));
                kestrel.Listen(IPAddress.Loopback, 0, listen => listen.UseHttps(Certificate));
            });
            builder.Logging.ClearProviders();
            WebApplication app = builder.Build();
            var service = new MusicService(Catalog.Load());

            app.MapPost("/playerSvr/xp", async (HttpRequest request) =>
            {
                string body = await new StreamReader(request.Body).ReadToEndAsync();
                return Results.Bytes(Pack(service.Answer(body).ToString(SaveOptions.DisableFormatting)));
            });
            app.MapGet("/{kind}/{name}.png", (string kind, string name) =>
                service.HasPicture(kind, name) ? Results.Bytes(KPlaceholder, "image/png") : Results.NotFound());
            app.Start();
            httpsPort = new Uri(app.Urls.Last()).Port;
            return app;
        }

        /// <summary>
        /// Answers a CONNECT and tunnels the connection to the HTTPS endpoint; hands any other request on.
        /// </summary>
        private static async Task Connect(ConnectionContext connection, ConnectionDelegate next, int httpsPort)
        {
            PipeReader input = connection.Transport.Input;
            ReadResult read = await input.ReadAsync();
            string head = Encoding.ASCII.GetString(read.Buffer.ToArray());
            while (!read.IsCompleted && !head.Contains("\r\n\r\n"))
            {
                input.AdvanceTo(read.Buffer.Start, read.Buffer.End);
                read = await input.ReadAsync();
                head = Encoding.ASCII.GetString(read.Buffer.ToArray());
            }
            if (!head.StartsWith("CONNECT "))
            {
                input.AdvanceTo(read.Buffer.Start);
                await next(connection);
                return;
            }
            input.AdvanceTo(read.Buffer.End);
            using (var tunnel = new TcpClient())
            {
                await tunnel.ConnectAsync(IPAddress.Loopback, httpsPort);
                await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
                NetworkStream stream = tunnel.GetStream();
                await Task.WhenAny(input.CopyToAsync(stream), stream.CopyToAsync(connection.Transport.Output));
            }
        }

        private static X509Certificate2 MakeCertificate(string host)
        {
            var request = new CertificateRequest("CN=" + host, RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddDnsName(host);
            request.CertificateExtensions.Add(names.Build());
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        }

        /// <summary>
        /// The service's packed form: byte 64, the length of the gzip data (big-endian), the gzip data.
        /// </summary>
        public static byte[] Pack(string xml)
        {
            var gzipped = new MemoryStream();
            using (var gzip = new GZipStream(gzipped, CompressionLevel.Optimal, true))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                gzip.Write(bytes, 0, bytes.Length);
            }
            byte[] packed = new byte[gzipped.Length + 5];
            packed[0] = 64;
            BinaryPrimitives.WriteUInt32BigEndian(packed.AsSpan(1), (uint)gzipped.Length);
            gzipped.ToArray().CopyTo(packed, 5);
            return packed;
        }

        public XElement Answer(string requestXml)
        {
            XElement request;
            try
            {
                request = XElement.Parse(requestXml);
            }
            catch (XmlException)
            {
                return Reply(new XElement(E.KMeta));
            }
            var meta = new XElement(E.KMeta, new XElement(E.KSid, Text(request, E.KSid)));
            switch (Number(request, E.KCid, -1))
            {
                case 100:
                    return Reply(meta, this.Session(request));
                case 101:
                    return Reply(meta, this.catalog.Home.Select(this.HomeItem));
                case 110:
                    return Page(meta, request, this.Search(Decode(Text(request, KMusic))));
                case 111:
                    return Reply(meta, this.Lyric(request));
                case 112:
                    return Reply(meta, this.Album(Text(request, E.KGL)));
                case 113:
                    return Reply(meta, this.Favourites(request.Element(E.KFavo)));
                default:
                    if (request.Element(E.KGT) == null || request.Element(E.KSin) == null)
                    {
                        return Reply(meta);
                    }
                    string list = Text(request, E.KGT) + "/" + Text(request, E.KGL);
                    return Page(meta, request, this.catalog.Songs.Where(song => song.Lists.Contains(list))
                        .Select(song => this.SongItem(song, CSTabType.EMusicDetailTXT)));
            }
        }

        public bool HasPicture(string kind, string name)
        {
            if (kind == "ad")
            {
                return this.catalog.Home.SelectMany(entry => (entry.Group ?? new List<Entry>()).Append(entry))
                    .Any(entry => entry.Pic == name);
            }
            return (kind == "album" || kind == "singer") && this.catalog.FindSong(name) != null;
        }

        private XElement Session(XElement request)
        {
            string uid = Text(request, E.KUid);
            return new XElement(E.KSession,
                new XElement(E.KUid, uid == PublicConfig.KUnknownUID ? Guid.NewGuid().ToString("N") : uid),
                new XElement(E.KSid, Guid.NewGuid().ToString("N")),
                new XElement(E.KMt, Decode(Text(request, E.KMt))),
                new XElement(E.KPds, this.catalog.PicHost),
                new XElement(E.KMds, this.catalog.MusicHost),
                new XElement(E.KUtyp, 0),
                new XElement(E.KUtxt, string.Empty),
                new XElement(E.KUurl, string.Empty));
        }

        private XElement HomeItem(Entry entry)
        {
            var type = Enum.Parse<CSTabType>(entry.Type);
            Song song = entry.Song == null ? null : this.catalog.FindSong(entry.Song);
            if (song != null)
            {
                return this.SongItem(song, type);
            }
            var item = new XElement(E.KItem, new XElement(E.KType, (int)type));
            if (entry.Cid != 0)
            {
                item.Add(new XElement(E.KCid, entry.Cid), new XElement(E.KGT, entry.Gt), new XElement(E.KGL, entry.Gl));
            }
            AddText(item, E.KInfo1, entry.Info1);
            AddText(item, E.KInfo2, entry.Info2);
            AddText(item, E.KInfo3, entry.Info3);
            if (entry.Pic != null)
            {
                item.Add(new XElement(E.KHref2, this.PictureUrl("ad", entry.Pic)));
            }
            if (entry.Group != null)
            {
                item.Add(new XElement(E.KGroup, entry.Group.Select(this.HomeItem)));
            }
            return item;
        }

        private IEnumerable<XElement> Search(string keyword)
        {
            if (keyword.Length == 0)
            {
                return Enumerable.Empty<XElement>();
            }
            Func<string, bool> matches = name => name.Contains(keyword, StringComparison.OrdinalIgnoreCase);
            var songs = this.catalog.Songs.Where(song => matches(song.Name) || matches(song.Singer) || matches(song.Album))
                .Select(song => this.SongItem(song, CSTabType.EMusicDetailTXT));
            var singers = this.catalog.Songs.Where(song => matches(song.Singer)).GroupBy(song => song.Singer)
                .Select(group => Item(CSTabType.ESingerSubTXT, group.Key, group.Key, null, group.Count()));
            var albums = this.catalog.Songs.Where(song => matches(song.Album)).GroupBy(song => song.Album)
                .Select(group => Item(CSTabType.EAlbumSubTXT, group.Key, group.Key, group.First().Singer, group.Count()));
            return songs.Concat(singers).Concat(albums);
        }

        private IEnumerable<XElement> Lyric(XElement request)
        {
            IEnumerable<Song> songs = this.catalog.Songs.Where(song => song.Lyric.Length > 0);
            if (request.Element(KCacheId) != null)
            {
                return songs.Where(song => song.CacheId == Text(request, KCacheId)).Select(LyricItem);
            }
            if (Number(request, E.KGT, -1) == 1)
            {
                return songs.Where(song => song.Id == Text(request, E.KGL)).Select(LyricItem);
            }
            string name = Decode(Text(request, KMusic));
            string singer = Decode(Text(request, KSinger));
            if (name.Length == 0 && singer.Length == 0)
            {
                return Enumerable.Empty<XElement>();
            }
            return songs.Where(song => song.Name.Contains(name, StringComparison.OrdinalIgnoreCase)
                    && song.Singer.Contains(singer, StringComparison.OrdinalIgnoreCase))
                .Select(song => Item(CSTabType.ELRC, song.Id, song.Name, song.Singer, null, new XElement(E.KHref1, song.CacheId)));
        }

        private IEnumerable<XElement> Album(string musicId)
        {
            Song song = this.catalog.FindSong(musicId);
            if (song == null)
            {
                return Enumerable.Empty<XElement>();
            }
            return new[] { Item(CSTabType.EAlbumSubTXT, song.Id, song.Album, song.Singer, null,
                new XElement(E.KHref1, this.PictureUrl("album", song.Id)), new XElement(E.KHref2, this.PictureUrl("singer", song.Id))) };
        }

        /// <summary>
        /// Sign-in stand-in: the one account of the catalog, and the a8crt tokens it issued.
        /// </summary>
        private XElement Favourites(XElement favo)
        {
            favo = favo ?? new XElement(E.KFavo);
            var reqType = (FavoReqType)Number(favo, KReqType, 0);
            Account account = this.catalog.Account;
            string qq = Text(favo, E.KQQ);
            var reply = new XElement(E.KFavo, new XElement(E.KSeq, Number(favo, E.KSeq, 0)), new XElement(E.KQQ, qq));
            IEnumerable<Folder> folders = account.Folders;
            int ret = 0;
            switch (reqType)
            {
                case FavoReqType.EFavoReqLogin:
                case FavoReqType.EFavoReqLoginScode:
                    if (qq != account.QQ)
                    {
                        ret = 205;
                    }
                    else if (Text(favo, KPass) != account.Password)
                    {
                        ret = 201;
                    }
                    else
                    {
                        string token = Guid.NewGuid().ToString("N");
                        this.tokens[token] = qq;
                        reply.Add(new XElement(E.KSkey, Guid.NewGuid().ToString("N")), new XElement(E.KA8crt, token),
                            new XElement(E.KNickName, Base64Helper.EncodeToBase64(account.Nickname)));
                    }
                    break;
                case FavoReqType.EFavoReqPullDir:
                    ret = this.Authorized(favo, qq) ? 0 : 1;
                    break;
                case FavoReqType.EFavoReqPullItems:
                    ret = this.Authorized(favo, qq) ? 0 : 1;
                    string dirId = favo.Element(E.KDirectory) == null ? null : Text(favo.Element(E.KDirectory), E.KDirId);
                    folders = folders.Where(folder => folder.Id == dirId);
                    break;
                default:
                    ret = 1;
                    break;
            }
            reply.Add(new XElement(E.KRet, ret));
            if (ret == 0)
            {
                bool withSongs = reqType == FavoReqType.EFavoReqPullItems;
                reply.Add(new XElement(E.KDirCount, folders.Count()), folders.Select(folder => this.FolderItem(folder, withSongs)));
            }
            return reply;
        }

        private bool Authorized(XElement favo, string qq)
        {
            string owner;
            return this.tokens.TryGetValue(Text(favo, KAuth), out owner) && owner == qq;
        }

        private XElement FolderItem(Folder folder, bool withSongs)
        {
            var item = new XElement(E.KDirectory, new XElement(E.KDirId, folder.Id), new XElement(E.KDirVersion, folder.Version),
                new XElement(E.KDirName, Base64Helper.EncodeToBase64(folder.Name)), new XElement(E.KDirContentCount, folder.Songs.Count));
            if (withSongs)
            {
                item.Add(folder.Songs.Select(id => this.SongItem(this.catalog.FindSong(id), CSTabType.EMusicDetailTXT, new XElement(E.KDirOption, 1))));
            }
            return item;
        }

        private XElement SongItem(Song song, CSTabType type, params XElement[] more)
        {
            string url = "http://" + this.catalog.MusicHost + "/{0}/" + song.Id;
            return Item(type, song.Id, song.Name, song.Singer, song.Album,
                new XElement(E.KHref1, string.Format(url, "m4a") + ".m4a"),
                new XElement(E.KHref2, string.Format(url, "gprs") + ".mp3"),
                new XElement(E.KHref3, string.Format(url, "wifi") + ".mp3"),
                new XElement(E.KDur, song.Duration), new XElement(E.KSize1, song.Size), new XElement(E.KSize2, song.Size), more);
        }

        private string PictureUrl(string kind, string name)
        {
            return "http://" + this.catalog.PicHost + "/" + kind + "/" + name + ".png";
        }

        private static XElement LyricItem(Song song)
        {
            return Item(CSTabType.ELRC, song.Id, song.Name, song.Singer, null, new XElement(E.KTxt, Base64Helper.EncodeToBase64(song.Lyric)));
        }

        private static XElement Item(CSTabType type, string gl, string info1, string info2, object info3, params object[] more)
        {
            var item = new XElement(E.KItem, new XElement(E.KType, (int)type), new XElement(E.KGL, gl));
            AddText(item, E.KInfo1, info1);
            AddText(item, E.KInfo2, info2);
            AddText(item, E.KInfo3, info3 == null ? null : info3.ToString());
            item.Add(more);
            return item;
        }

        private static void AddText(XElement item, string name, string text)
        {
            if (text != null)
            {
                item.Add(new XElement(name, Base64Helper.EncodeToBase64(text)));
            }
        }

        /// <summary>
        /// The entries from sin to ein (both included), with sin, ein and the total in the meta.
        /// </summary>
        private static XElement Page(XElement meta, XElement request, IEnumerable<XElement> items)
        {
            List<XElement> all = items.ToList();
            int sin = Number(request, E.KSin, 0);
            int ein = Number(request, E.KEin, all.Count - 1);
            meta.Add(new XElement(E.KSin, sin), new XElement(E.KEin, ein), new XElement(E.KSum, all.Count));
            return Reply(meta, all.Skip(sin).Take(ein - sin + 1));
        }

        private static XElement Reply(XElement meta, params object[] body)
        {
            return new XElement("root", meta, new XElement(E.KBody, body));
        }

        private static string Text(XElement parent, string name)
        {
            XElement element = parent.Element(name);
            return element == null ? string.Empty : element.Value;
        }

        private static int Number(XElement parent, string name, int otherwise)
        {
            int value;
            return int.TryParse(Text(parent, name), out value) ? value : otherwise;
        }

        private static string Decode(string base64)
        {
            try
            {
                return Base64Helper.DecodeFromBase64(base64);
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }
    }
}
