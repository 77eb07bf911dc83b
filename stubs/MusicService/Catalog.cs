// Data of the music service stand-in (see MusicService.cs): the songs, the home page and the
// one favourites account, read from catalog.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Tencent.Win8.QQMusicHD.Stubs
{
    public class Catalog
    {
        public string PicHost { get; set; }
        public string MusicHost { get; set; }
        public List<Song> Songs { get; set; }
        public List<Entry> Home { get; set; }
        public Account Account { get; set; }

        public static Catalog Load()
        {
            string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.json"));
            return JsonSerializer.Deserialize<Catalog>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        public Song FindSong(string id)
        {
            return this.Songs.FirstOrDefault(song => song.Id == id);
        }
    }

    public class Song
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Singer { get; set; }
        public string Album { get; set; }
        public int Duration { get; set; }
        public int Size { get; set; }
        // "gt/gl" of each list the song is in
        public List<string> Lists { get; set; }
        public string Lyric { get; set; }

        public string CacheId
        {
            get { return "lrc" + this.Id; }
        }
    }

    /// <summary>
    /// One entry of the home page; a song line names its song, an ad its picture.
    /// </summary>
    public class Entry
    {
        public string Type { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public int Cid { get; set; }
        public int Gt { get; set; }
        public string Gl { get; set; }
        public string Song { get; set; }
        public string Pic { get; set; }
        public List<Entry> Group { get; set; }
    }

    public class Account
    {
        public string QQ { get; set; }
        public string Password { get; set; }
        public string Nickname { get; set; }
        public List<Folder> Folders { get; set; }
    }

    public class Folder
    {
        public string Id { get; set; }
        public string Version { get; set; }
        public string Name { get; set; }
        public List<string> Songs { get; set; }
    }
}
