/*
 * Turns a page reply into view rows for display. HandleResponse passes the reply text to
 * GeneralResponseHelper and copies its paging numbers. It then maps each decoded ItemInfo to a
 * NetPageItem: it picks a display type from the tab type, routes the link fields into play and
 * download URLs, and fills absent texts with defaults. Rows collect in pageItemArray, which
 * GetItemArray exposes; an empty decode sets Result to R_NO_DATA instead.
 */
using System.Collections.Generic;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    /// <summary>
    /// A Response whose payload is a list of page rows plus the start index, end index and total
    /// that the reply reports.
    /// </summary>
    public class NetPageResponse : Response
    {
        public int Sin
        {
            get;
            set;
        }
        public int Ein
        {
            get;
            set;
        }
        /// <summary>
        /// Copied from the helper's Sum, not counted from the rows.
        /// </summary>
        public int Total
        {
            get;
            set;
        }
        /// <summary>
        /// Never cleared, so a second HandleResponse on the same instance appends rows rather than
        /// replacing them.
        /// </summary>
        private List<NetPageItem> pageItemArray = new List<NetPageItem>();

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<NetPageItem> GetItemArray()
        {
            return pageItemArray;
        }

        /// <summary>
        /// A null stream does nothing and leaves Result as it was; a non-string stream becomes null
        /// through the as cast and is passed to Decode that way.
        /// </summary>
        public override void HandleResponse(object stream)
        {
            if (stream != null)
            {
                string responseText = stream as string;
                GeneralResponseHelper helper = new GeneralResponseHelper();

                helper.Decode(responseText);

                List<ItemInfo> itmArr = helper.GetItemArray();
                Sin = helper.Sin;
                Ein = helper.Ein;
                Total = helper.Sum;

                // Only an empty decode changes Result here; a non-empty one leaves Result as it
                // was.
                if (itmArr.Count > 0)
                {
                    // Zero-based position in the decoded list, counted for every row including
                    // ads; for example, the third item gets IndexCol 2.
                    int index = 0;
                    foreach (ItemInfo itemInfo in itmArr)
                    {
                        //视图实体类//
                        NetPageItem netPageItem = new NetPageItem();

                        //为IndexColumn赋值
                        netPageItem.IndexCol = index;

                        //视图类型整理//
                        if (CSTabType.EInputBox == itemInfo.Type)
                        {
                            // Each tab type maps to one display type; a tab type outside this
                            // chain leaves Type unassigned here.
                            netPageItem.Text1 = "Input keyword here";
                            netPageItem.Type = NetpageItemType.Search;
                        }
                        else if (CSTabType.EText == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.PureText;
                        }
                        else if (CSTabType.ETitleLinkTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.Link;
                        }
                        else if (CSTabType.ERankLinkTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.Billboard;
                        }
                        else if (CSTabType.EMoreLinkTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.MoreLink;
                        }
                        else if (CSTabType.EMusicSubTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.SongSLine;
                        }
                        else if (CSTabType.ESingerSubTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.Singer;
                        }
                        else if (CSTabType.EAlbumSubTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.Album;
                        }
                        else if (CSTabType.EMusicDetailTXT == itemInfo.Type)
                        {
                            netPageItem.Type = NetpageItemType.SongDLine;
                        }
                        else if (CSTabType.EAD == itemInfo.Type)
                        {
                            // Ad rows read links in their own layout: Href2 is the picture, Href3
                            // the Wi-Fi URL, Href4 the mobile-data URL and Href1 the M4A URL, and
                            // each URL serves both playing and downloading.
                            netPageItem.Type = NetpageItemType.Pic;
                            //处理广告类型//

                            netPageItem.GT = itemInfo.GT;
                            netPageItem.Cmd = itemInfo.Cmd;

                            if (itemInfo.Href2 != null)
                            {
                                netPageItem.ADPicUrl = itemInfo.Href2;
                            }
                            if (itemInfo.Href3 != null)
                            {
                                netPageItem.WifiMusicUrl = itemInfo.Href3;
                                netPageItem.WifiDownLoadUrl = itemInfo.Href3;
                            }
                            if (itemInfo.Href4 != null)
                            {
                                netPageItem.GprsMusicUrl = itemInfo.Href4;
                                netPageItem.GprsDownloadUrl = itemInfo.Href4;
                            }
                            if (itemInfo.Href1 != null)
                            {
                                netPageItem.M4aMusicUrl = itemInfo.Href1;
                                netPageItem.M4aDownloadUrl = itemInfo.Href1;
                            }
                        }
                        //If ad pic group//
                        else if (CSTabType.EADPicGroup == itemInfo.Type)
                        {
                            // The group's pictures are copied one by one into the row's own list,
                            // so the row holds the same ADPic references.
                            netPageItem.Type = NetpageItemType.ADPicGroup;
                            foreach (ADPic pic in itemInfo.adPics)
                            {
                                //Store each pic to pic group//
                                netPageItem.adPics.Add(pic);
                            }
                        }

                        //如果非广告类型//
                        if (CSTabType.EAD != itemInfo.Type && CSTabType.EADPicGroup != itemInfo.Type)
                        {
                            // Rows that are neither ads nor ad groups use Href3 for Wi-Fi, Href2
                            // for mobile data and Href1 for M4A; ad groups get no URLs at all.
                            if (itemInfo.Href3 != null)
                            {
                                netPageItem.WifiMusicUrl = itemInfo.Href3;
                                netPageItem.WifiDownLoadUrl = itemInfo.Href3;
                            }
                            if (itemInfo.Href2 != null)
                            {
                                netPageItem.GprsMusicUrl = itemInfo.Href2;
                                netPageItem.GprsDownloadUrl = itemInfo.Href2;
                            }
                            if (itemInfo.Href1 != null)
                            {
                                netPageItem.M4aMusicUrl = itemInfo.Href1;
                                netPageItem.M4aDownloadUrl = itemInfo.Href1;
                            }
                        }

                        // Each text field is assigned on every row, with a fixed default from
                        // PublicConfig when the decoded text is missing.
                        if (itemInfo.Info2 != null)
                        {
                            netPageItem.Text2 = itemInfo.Info2;
                        }
                        else
                        {
                            //调整为默认文本
                            netPageItem.Text2 = PublicConfig.KUnknownSingerName;
                        }

                        if (itemInfo.Info1 != null)
                        {
                            netPageItem.Text1 = itemInfo.Info1;
                        }
                        else
                        {
                            //调整为默认文本
                            netPageItem.Text1 = PublicConfig.KUnknownSongName;
                        }

                        if (itemInfo.Info3 != null)
                        {
                            netPageItem.Text3 = itemInfo.Info3;
                        }
                        else
                        {
                            //调整为默认文本
                            netPageItem.Text3 = PublicConfig.KUnknownSingerName;
                        }
                        // MusicId is set only when GL is present; otherwise it keeps the value the
                        // new NetPageItem started with.
                        if (itemInfo.GL != null)
                        {
                            //注入音乐ID//
                            netPageItem.MusicId = itemInfo.GL;
                        }
                        // Copied without checks; items that lacked these elements pass on
                        // ItemInfo's defaults.
                        netPageItem.Duration = itemInfo.Duration;
                        netPageItem.Action = (int)itemInfo.Action;

                        // Size takes the MP3 size, not the M4A size.
                        netPageItem.Size = itemInfo.Mp3size;
                        netPageItem.Icon = itemInfo.Icon;

                        pageItemArray.Add(netPageItem);
                        index++;
                    }
                }
                else
                {
                    // Flags the response as empty when the decode produced no items.
                    Result = Response.R_NO_DATA;
                }
            }
        }
    }
}
