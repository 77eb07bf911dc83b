/*
 * Holds the data objects that network results are parsed into: ad pictures, list items for albums,
 * singers and songs, a paged list container, search item info, lyric lookup fields and net page
 * items. Only GeneralListItem and NetPageItem raise PropertyChanged, and only for ShowPlay and
 * ShowPause, so a bound view updates just those two flags while every other property is a plain
 * auto-property. GeneralList gathers GeneralListItem objects in one internal list that callers
 * read and extend through its methods. GeneralListItem.FormatUrl builds play or download links by
 * appending query parameters to a base URL.
 */
using System;
using System.ComponentModel;
using Windows.UI.Xaml.Media.Imaging;

namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    /// <summary>
    /// 广告专用结构体
    /// </summary>
    public class ADPic
    {
        public string M4aUrl { get; set; }
        public string PicURL { get; set; }
        public string WiFiUrl { get; set; }
        public string WiFiDownloadUrl { get; set; }
        public string GprsUrl { get; set; }
        public string GprsDownloadUrl { get; set; }
        public CSTabType Type { get; set; }
        public CSTabAction Action { get; set; }
        public CSTabCmd Cmd { get; set; }
        
        public string GL { get; set; }
        /// <summary>
        /// /GT值
        /// </summary>
        public int GT { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }

        /// <summary>
        /// 广告图像
        /// </summary>
        private BitmapImage _pic;
        /// <summary>
        /// The setter assigns only when the reference differs; ADPic does not implement
        /// INotifyPropertyChanged, so no change is ever announced to bindings.
        /// </summary>
        public BitmapImage Pic
        {
            get 
            {
                return _pic;
            }
            set
            {
                if (value != _pic)
                {
                    _pic = value;
                }
            }
        }
    }

    //专辑与歌手的描述
    public class GeneralListItem : INotifyPropertyChanged
        {
        /// <summary>
        /// FormatUrl appends one of these two suffixes last, after the uid and dir parameters, to
        /// mark a link as play or download.
        /// </summary>
        public static readonly string KPlay = "&f=1";
        public static readonly string KDownload = "&f=2";
        /// <summary>
        /// Selects which suffix FormatUrl appends; a value cast from any other number matches
        /// neither branch, and FormatUrl then returns an empty string.
        /// </summary>
        public enum UserAction
        {
            EPlay = 0,
            EDownload = 1
        }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string MusicId { get; set; }
        // 1为专辑，2为手机直转pc下载歌曲 , 3为歌手
        public int Action { get; set; }
        public int IndexCol { get; set; }
        public int Duration { get; set; }
        public string WifiMusicUrl { get; set; }
        public string WifiDownLoadUrl { get; set; } 
        public string GprsMusicUrl { get; set; }
        public string GprsDownloadUrl { get; set; }
        public string M4aMusicUrl { get; set; }
        public string M4aDownloadUrl { get; set; }
        public int Size { get; set; }
        public string Icon { get; set; }
        public int SubCount { get; set; }
        public bool OutDate { get; set; }
        public string DirId { get; set; }
        public string DirVer { get; set; }
        public int Type { get; set; }

        private bool showPlay;
        private bool showPause;

        //只有搜索那边设置播放，下载页面
        public bool ShowPlay 
        {
            get { return showPlay; }
            set
            {
                // Returning on an equal value keeps bindings from receiving a redundant ShowPlay
                // notification.
                if (showPlay == value)
                    return;
                showPlay = value;
                NotifyPropertyChange("ShowPlay");
            }
        }
        public bool ShowPause
        {
            get { return showPause; } 
            set
            {
                if (showPause == value)
                    return;
                showPause = value;
                NotifyPropertyChange("ShowPause");
            }
        }

        /// <summary>
        /// Returns an empty string when originString is null, empty or only whitespace; otherwise
        /// it appends "?uid=", the uid, "&amp;dir=N_L" and the action suffix. Example: base
        /// "a/b.mp3", uid "7" and EPlay give "a/b.mp3?uid=7&amp;dir=N_L&amp;f=1". The untrimmed
        /// original string goes into the result, and uid is inserted as given.
        /// </summary>
        public static string FormatUrl(string originString, string uid, UserAction action)
        {
            string url = string.Empty;
            if (originString!=null && originString.Trim().Length > 0)
            {
                if (action == UserAction.EPlay)
                {
                    url = originString + "?uid=" + uid + "&dir=N_L" + KPlay;
                }
                else if (action == UserAction.EDownload)
                {
                    url = originString + "?uid=" + uid + "&dir=N_L" + KDownload;
                }
            }
            return url;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Sets the numeric and bool properties to their default values; all string properties stay
        /// null, so readers of Text1 or the URL properties must allow for null.
        /// </summary>
        public GeneralListItem()
        {
            Action = 0;
            IndexCol = 0;
            Duration = 0;
            Size = 0;
            SubCount = 0;
            OutDate = false;
            Type = 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null check means that with no subscribers, setting ShowPlay or ShowPause only
        /// updates the backing field.
        /// </summary>
        private void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }

    /// <summary>
    /// Carries paging values, account fields and directory id/version next to the item list; only
    /// the list has behaviour, and the other properties are plain storage.
    /// </summary>
    public class GeneralList
    {
        public int Cin { get; set; }

        public int Sin { get; set; }

        public int Ein { get; set; }

        public int Total { get; set; }

        public string Key { get; set; }

        public string QQNum { get; set; }

        public string Password { get; set; }

        public string Skey { get; set; }

        public string SCode { get; set; }

        public string DirId { get; set; }

        public string DirVer { get; set; }

        public uint ReqMaxCount { get; set; }

        private System.Collections.Generic.List<GeneralListItem> itemArray = new System.Collections.Generic.List<GeneralListItem>();

        /// <summary>
        /// Returns the internal list itself, not a copy, so a caller that adds or removes through
        /// it changes this GeneralList.
        /// </summary>
        public System.Collections.Generic.List<GeneralListItem> GetItemArray()
        {
            return itemArray;
        }

        public void AddItem(GeneralListItem item)
        {
            itemArray.Add(item);
        }

        public void AddList(GeneralList list)
        {
            // Null input, an empty source and a list merged into itself are all ignored. Items are
            // appended by reference, so both lists then hold the same GeneralListItem objects.
            if (list == null || list == this || list.GetItemArray().Count <= 0)
                return;

            itemArray.AddRange(list.GetItemArray());
        }
    }

    /// <summary>
    /// 搜索结果需要的ItemInfo
    /// </summary>
    public class ItemInfo
    {
        public CSTabType Type { get; set; }

        public CSTabAction Action { get; set; }

        public CSTabCmd Cmd { get; set; }

        public string GL { get; set; }

        public int GT { get; set; }

        public string Href1 { get; set; }

        public string Href2 { get; set; }

        public string Href3 { get; set; }

        public string Href4 { get; set; }

        public string Info1 { get; set; }

        public string Info2 { get; set; }

        public string Info3 { get; set; }

        public string Lyric { get; set; }

        public int M4asize { get; set; }

        public int Mp3size { get; set; }

        public int Duration { get; set; }

        public int Option { get; set; }

        public int Link { get; set; }

        public string Mark { get; set; }

        public string Icon { get; set; }

        /// <summary>
        /// A public field initialised to an empty list, so it is not null unless a caller reassigns
        /// it.
        /// </summary>
        public System.Collections.Generic.List<ADPic> adPics = new System.Collections.Generic.List<ADPic>();

        /// <summary>
        /// Strings start empty, the enums start at their unknown values, and GT, Option and Link
        /// start at -1, which is distinct from a real zero. Href4 is not set here and stays null.
        /// </summary>
        public ItemInfo()
        {
            Type = CSTabType.EUnknown;
            Action = CSTabAction.EUnkownAction;
            Cmd = CSTabCmd.EUnkownCmd;
            GL = string.Empty;
            GT = -1;
            Href1 = string.Empty;
            Href2 = string.Empty;
            Href3 = string.Empty;
            Info1 = string.Empty;
            Info2 = string.Empty;
            Info3 = string.Empty;
            Lyric = string.Empty;
            M4asize = 0;
            Mp3size = 0;
            Duration = 0;
            Option = -1;
            Link = -1;
            Mark = string.Empty;
        }
    }

    /// <summary>
    /// Groups a song name, a singer name, a cache id and an action code; with no constructor, unset
    /// strings are null and Action is zero.
    /// </summary>
    public class LyricItem
    {
        public string SongName { get; set; }

        public string SingerName { get; set; }

        public string CacheId { get; set; }

        public int Action { get; set; }
    }

    /// <summary>
    /// Mirrors GeneralListItem's ShowPlay/ShowPause notification and adds an ad picture list, a
    /// command and an item type. It has no constructor, so strings are null and numbers are zero
    /// until set.
    /// </summary>
    public class NetPageItem : INotifyPropertyChanged
        {
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string MusicId { get; set; }
        public string ADPicUrl { get; set; }
        public int GT { get; set; }
        public CSTabCmd Cmd { get; set; }
        public NetpageItemType Type { get; set; }
        public int Action { get; set; }
        public int IndexCol { get; set; }
        public int Duration { get; set; }
        public int Size { get; set; }
        public string WifiMusicUrl { get; set; }
        public string WifiDownLoadUrl { get; set; }
        public string GprsMusicUrl { get; set; }
        public string GprsDownloadUrl { get; set; }
        public string M4aMusicUrl { get; set; }
        public string M4aDownloadUrl { get; set; }
        public string Icon { get; set; }

        public System.Collections.Generic.List<ADPic> adPics = new System.Collections.Generic.List<ADPic>();
        private bool showPause;
        private bool showPlay;

        public bool ShowPlay
        {
            get { return showPlay; }
            set
            {
                // The same equality guard as GeneralListItem: an unchanged value raises no
                // notification.
                if (showPlay == value)
                    return;
                showPlay = value;
                NotifyPropertyChange("ShowPlay");
            }
        }
        public bool ShowPause
        {
            get { return showPause; }
            set
            {
                if (showPause == value)
                    return;
                showPause = value;
                NotifyPropertyChange("ShowPause");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
