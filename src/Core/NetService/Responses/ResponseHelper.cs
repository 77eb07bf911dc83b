/*
 * Turns XML response text into typed objects. GeneralResponseHelper parses the meta block
 * (counters, path, directory) and the body's item list, including nested advertisement groups, and
 * base64-decodes the text fields. SearchResponse runs that parse and maps song, singer and album
 * items into SearchItem records. SessionResponse reads the session and update fields from the
 * body's session element by itself. Decode clears the earlier counters and items before it parses,
 * so one helper can be reused, but a list already taken from GetItemArray is emptied and refilled
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Tencent.Win8.QQMusicHD.Core.Protocol;
using Windows.UI.Popups;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    //广告，歌曲类型及其他信息
    public class GeneralResponseHelper
    {
        //歌曲列表
        private List<ItemInfo> itemArray = new List<ItemInfo>();

        /// <summary>
        /// Sin, Ein and Sum hold the integer values of the meta elements with the matching keys.
        /// Reset sets each to 0, so a response that lacks one reports 0 rather than the previous
        /// response's value.
        /// </summary>
        public int Sin { get; set; }
        public int Ein { get; set; }
        public int Sum { get; set; }
        /// <summary>
        /// Path is stored after base64 decoding, while Dir keeps the element text unchanged. Reset
        /// sets both to String.Empty, not null.
        /// </summary>
        public string Path { get; set; }
        public string Dir { get; set; }

        /// <summary>
        /// Set to true when any body item carries a lyric that is still non-blank after decoding
        /// and trimming. Reset does not set it back.
        /// </summary>
        public bool HasLyric { get; set; }

        /// <summary>
        /// Returns the helper's own list, not a copy, so later Decode or Reset calls change what
        /// the caller holds.
        /// </summary>
        public List<ItemInfo> GetItemArray()
        {
            return itemArray;
        }
        //解析数据
        public void Decode(string xmlStream)
        {
            // Null input leaves every property and the item list exactly as the last parse left
            // them. Non-null input is reset first, so malformed XML makes XElement.Parse throw
            // after the old data is already gone.
            if (xmlStream != null)
            {
                Reset();
                XElement rootElement = XElement.Parse(xmlStream);
                // The meta block and each of its children are optional. A missing element keeps
                // the value Reset gave it, while a present but non-numeric counter makes
                // Int32.Parse throw and stops the whole parse.
                XElement XmlMeta = rootElement.Element(QMXMLElements.KMeta);
                if (XmlMeta != null)
                {
                    if (XmlMeta.Element(QMXMLElements.KSin) != null)
                        Sin = Int32.Parse(XmlMeta.Element(QMXMLElements.KSin).Value);
                    if (XmlMeta.Element(QMXMLElements.KEin) != null)
                        Ein = Int32.Parse(XmlMeta.Element(QMXMLElements.KEin).Value);
                    if (XmlMeta.Element(QMXMLElements.KSum) != null)
                        Sum = Int32.Parse(XmlMeta.Element(QMXMLElements.KSum).Value);
                    if (XmlMeta.Element(QMXMLElements.KPath) != null)
                        Path = Base64Helper.DecodeFromBase64(XmlMeta.Element(QMXMLElements.KPath).Value);
                    if (XmlMeta.Element(QMXMLElements.KDir) != null)
                        Dir = XmlMeta.Element(QMXMLElements.KDir).Value;
                }
                XElement xmlBody = rootElement.Element(QMXMLElements.KBody);
                if (xmlBody != null)
                {//解析body
                    // Elements returns direct children only, so item elements nested inside a
                    // group are not added to itemArray here; they are read below as ADPic entries
                    // of their parent.
                    IEnumerable<XElement> itemsPerGroup = xmlBody.Elements(QMXMLElements.KItem);

                    foreach (XElement xElement in itemsPerGroup)
                    {
                        ItemInfo itemInfo = new ItemInfo();
                        if (xElement.Element(QMXMLElements.KType) != null)
                            itemInfo.Type = (CSTabType)Int32.Parse(xElement.Element(QMXMLElements.KType).Value);
                        if (xElement.Element(QMXMLElements.KAct) != null)
                            itemInfo.Action = (CSTabAction)Int32.Parse(xElement.Element(QMXMLElements.KAct).Value);
                        if (xElement.Element(QMXMLElements.KCid) != null)
                            itemInfo.Cmd = (CSTabCmd)Int32.Parse(xElement.Element(QMXMLElements.KCid).Value);
                        if (xElement.Element(QMXMLElements.KGT) != null)
                            itemInfo.GT = Int32.Parse(xElement.Element(QMXMLElements.KGT).Value);
                        if (xElement.Element(QMXMLElements.KGL) != null)
                            itemInfo.GL = xElement.Element(QMXMLElements.KGL).Value;
                        //全部广告
                        if (xElement.Element(QMXMLElements.KGroup) != null)
                        {
                            // Each child item of the group becomes one ADPic on the current item,
                            // in document order. After the loop, parsing of the parent's own
                            // fields resumes.
                            XElement XmlADitems = xElement.Element(QMXMLElements.KGroup);
                            IEnumerable<XElement> ADitemsPerGroup = XmlADitems.Elements(QMXMLElements.KItem);
                            foreach (XElement ADxElement in ADitemsPerGroup)
                            {
                                ADPic adInfo = new ADPic();
                                if (ADxElement.Element(QMXMLElements.KType) != null)
                                    adInfo.Type = (CSTabType)Int32.Parse(ADxElement.Element(QMXMLElements.KType).Value);
                                if (ADxElement.Element(QMXMLElements.KAct) != null)
                                    adInfo.Action = (CSTabAction)Int32.Parse(ADxElement.Element(QMXMLElements.KAct).Value);
                                //m4a的Url
                                if (ADxElement.Element(QMXMLElements.KHref1) != null)
                                    adInfo.M4aUrl = ADxElement.Element(QMXMLElements.KHref1).Value;

                                // For ad entries the Href slots 1 to 4 map to M4aUrl, PicURL,
                                // WiFiUrl and GprsUrl in that order. Top-level items keep them as
                                // Href1 to Href4, and SearchResponse applies its own mapping.
                                if (ADxElement.Element(QMXMLElements.KHref2) != null)
                                    adInfo.PicURL = ADxElement.Element(QMXMLElements.KHref2).Value;

                                if (ADxElement.Element(QMXMLElements.KHref3) != null)
                                    adInfo.WiFiUrl = ADxElement.Element(QMXMLElements.KHref3).Value;

                                if (ADxElement.Element(QMXMLElements.KHref4) != null)
                                    adInfo.GprsUrl = ADxElement.Element(QMXMLElements.KHref4).Value;
                                //广告目标ID
                                if (ADxElement.Element(QMXMLElements.KCid) != null)
                                    adInfo.Cmd = (CSTabCmd)Int32.Parse(ADxElement.Element(QMXMLElements.KCid).Value);
                                //第三方调用ID
                                if (ADxElement.Element(QMXMLElements.KGL) != null)
                                    adInfo.GL = ADxElement.Element(QMXMLElements.KGL).Value;

                                if (ADxElement.Element(QMXMLElements.KGT) != null)
                                    adInfo.GT = Int32.Parse(ADxElement.Element(QMXMLElements.KGT).Value);

                                // The Info fields are base64-decoded for ads as for items, while
                                // Href, GL and Icon values are kept as raw text.
                                if (ADxElement.Element(QMXMLElements.KInfo1) != null)
                                    adInfo.Info1 = Base64Helper.DecodeFromBase64(ADxElement.Element(QMXMLElements.KInfo1).Value);

                                if (ADxElement.Element(QMXMLElements.KInfo2) != null)
                                    adInfo.Info2 = Base64Helper.DecodeFromBase64(ADxElement.Element(QMXMLElements.KInfo2).Value);

                                if (ADxElement.Element(QMXMLElements.KInfo3) != null)
                                    adInfo.Info3 = Base64Helper.DecodeFromBase64(ADxElement.Element(QMXMLElements.KInfo3).Value);
                                itemInfo.adPics.Add(adInfo);
                            }
                        }

                        if (xElement.Element(QMXMLElements.KDur) != null)
                            itemInfo.Duration = Int32.Parse(xElement.Element(QMXMLElements.KDur).Value);

                        if (xElement.Element(QMXMLElements.KIcon) != null)
                            itemInfo.Icon = xElement.Element(QMXMLElements.KIcon).Value;

                        if (xElement.Element(QMXMLElements.KInfo1) != null)
                            itemInfo.Info1 = Base64Helper.DecodeFromBase64(xElement.Element(QMXMLElements.KInfo1).Value);

                        if (xElement.Element(QMXMLElements.KInfo2) != null)
                            itemInfo.Info2 = Base64Helper.DecodeFromBase64(xElement.Element(QMXMLElements.KInfo2).Value);

                        if (xElement.Element(QMXMLElements.KInfo3) != null)
                            itemInfo.Info3 = Base64Helper.DecodeFromBase64(xElement.Element(QMXMLElements.KInfo3).Value);

                        // The Href values are stored unchanged. Which slot means which stream is
                        // decided by the consumer; SearchResponse treats Href1 as m4a, Href2 as
                        // GPRS and Href3 as Wi-Fi.
                        if (xElement.Element(QMXMLElements.KHref1) != null)
                            itemInfo.Href1 = xElement.Element(QMXMLElements.KHref1).Value;

                        if (xElement.Element(QMXMLElements.KHref2) != null)
                            itemInfo.Href2 = xElement.Element(QMXMLElements.KHref2).Value;

                        if (xElement.Element(QMXMLElements.KHref3) != null)
                            itemInfo.Href3 = xElement.Element(QMXMLElements.KHref3).Value;

                        if (xElement.Element(QMXMLElements.KHref4) != null)
                            itemInfo.Href4 = xElement.Element(QMXMLElements.KHref4).Value;

                        if (xElement.Element(QMXMLElements.KTxt) != null)//lrc
                        {
                            itemInfo.Lyric = Base64Helper.DecodeFromBase64(xElement.Element(QMXMLElements.KTxt).Value);
                            // For example, a lyric that decodes to "  \n" trims to length 0, so
                            // the item keeps its Lyric text but HasLyric is left as it was.
                            if(itemInfo.Lyric !=null && itemInfo.Lyric.Trim().Length>0)//排除返回的空Lrc，认为没有
                            {
                                HasLyric = true;
                            }
                        }

                        // Size1 fills M4asize and Size2 fills Mp3size. Either stays at its default
                        // when its element is absent.
                        if (xElement.Element(QMXMLElements.KSize1) != null)
                            itemInfo.M4asize = Int32.Parse(xElement.Element(QMXMLElements.KSize1).Value);

                        if (xElement.Element(QMXMLElements.KSize2) != null)
                            itemInfo.Mp3size = Int32.Parse(xElement.Element(QMXMLElements.KSize2).Value);

                        // Every body item is appended whatever its type. Filtering by type is left
                        // to consumers such as SearchResponse.
                        itemArray.Add(itemInfo);
                    }
                }
            }
        }
        //重置数据
        private void Reset()
        {
            // Clears the list in place rather than replacing it, so the reference returned earlier
            // by GetItemArray stays the live list.
            Path = String.Empty;
            Dir = String.Empty;
            Sin = 0;
            Ein = 0;
            Sum = 0;
            if (itemArray != null)
                itemArray.Clear();
        }
    }
    //搜索
    public class SearchResponse : Response
    {
        /// <summary>
        /// HandleResponse only appends to this list, so entries from an earlier call remain after a
        /// second call on the same instance.
        /// </summary>
        private List<SearchItem> searchItemArray = new List<SearchItem>();
        /// <summary>
        /// Sin and Ein are copied from the helper, and Total takes the helper's Sum.
        /// </summary>
        public int Sin { get; set; }
        public int Ein { get; set; }
        public int Total { get; set; }
        public List<SearchItem> GetItemArray()
        {
            return searchItemArray;
        }

        public override void HandleResponse(Object stream)
        {
            if (stream != null)
            {
                // A stream that is not a String becomes null here. Decode then does nothing, the
                // fresh helper's list is empty, and the method ends in the R_NO_DATA branch.
                String qmResponse = stream as String;
                var helper = new GeneralResponseHelper();

                helper.Decode(qmResponse);
                List<ItemInfo> xItemArray = helper.GetItemArray();

                Sin = helper.Sin;
                Ein = helper.Ein;
                Total = helper.Sum;

                // R_NO_DATA is set only when the body held no items at all. If items exist but
                // none is a song, singer or album type, searchItemArray stays empty and Result is
                // not touched here.
                if (xItemArray.Count > 0)
                {
                    // index counts every decoded item, not only the ones kept. With items [ad,
                    // song, singer], the song gets IndexCol 1 and the singer 2, which are
                    // positions in the helper's list.
                    int index = 0;
                    foreach (ItemInfo xItemInfo in xItemArray)
                    {
                        // For song rows, Info1 to Info3 become song, singer and album names. Each
                        // falls back to its configured unknown-name text when the element was
                        // absent.
                        if (xItemInfo.Type == CSTabType.EMusicDetailTXT)
                        {
                            SearchItem searchItem = new SearchItem();
                            searchItem.IndexCol = index;
                            if (xItemInfo.Info1 != null)
                            {
                                searchItem.Text1 = xItemInfo.Info1;
                            }
                            else
                                searchItem.Text1 = PublicConfig.KUnknownSongName;

                            if (xItemInfo.Info2 != null)
                            {
                                searchItem.Text2 = xItemInfo.Info2;
                            }
                            else
                                searchItem.Text2 = PublicConfig.KUnknownSingerName;

                            if (xItemInfo.Info3 != null)
                            {
                                searchItem.Text3 = xItemInfo.Info3;
                            }
                            else
                                searchItem.Text3 = PublicConfig.KUnknownAlbumName;


                            // Play and download URLs share one value per variant: Href3 is used
                            // for Wi-Fi, Href2 for GPRS and Href1 for m4a. A URL left null here
                            // means the item lacked that Href.
                            if (xItemInfo.Href3 != null)
                            {
                                searchItem.WifiMusicUrl = xItemInfo.Href3;
                                searchItem.WifiDownLoadUrl = xItemInfo.Href3;
                            }
                            if (xItemInfo.Href2 != null)
                            {
                                searchItem.GprsMusicUrl = xItemInfo.Href2;
                                searchItem.GprsDownloadUrl = xItemInfo.Href2;
                            }
                            if (xItemInfo.Href1 != null)
                            {
                                searchItem.M4aMusicUrl = xItemInfo.Href1;
                                searchItem.M4aDownloadUrl = xItemInfo.Href1;
                            }
                            if (xItemInfo.GL != null)
                            {
                                searchItem.MusicId = xItemInfo.GL;
                            }

                            if (xItemInfo.Icon != null)
                            {
                                searchItem.Icon = xItemInfo.Icon;
                            }

                            searchItem.Duration = xItemInfo.Duration;
                            // Size takes Mp3size only; the item's M4asize is not carried over.
                            searchItem.Size = xItemInfo.Mp3size;
                            searchItemArray.Add(searchItem);
                        }
                        else if (xItemInfo.Type == CSTabType.ESingerSubTXT)
                        {
                            SearchItem searchItem = new SearchItem();
                            searchItem.IndexCol = index;
                            if (xItemInfo.Info1 != null)
                            {
                                searchItem.Text1 = xItemInfo.Info1;
                            }
                            else
                                searchItem.Text1 = PublicConfig.KUnknownSingerName;

                            // Info3 was base64-decoded and must now parse as an integer, or
                            // Int32.Parse throws and aborts the remaining items. When it is
                            // absent, SubItemNum is set to -2.
                            if (xItemInfo.Info3 != null)
                            {
                                searchItem.SubItemNum = Int32.Parse(xItemInfo.Info3);
                            }
                            else
                                searchItem.SubItemNum = -2;
                            searchItem.GT = xItemInfo.GT;
                            if (xItemInfo.GL != null)
                            {
                                searchItem.MusicId = xItemInfo.GL;
                            }
                            searchItemArray.Add(searchItem);
                        }
                        else if (xItemInfo.Type == CSTabType.EAlbumSubTXT)
                        {
                            // Album rows put the album name in Text1 and the singer in Text2, and
                            // carry no Text3 or URLs.
                            SearchItem searchItem = new SearchItem();
                            searchItem.IndexCol = index;
                            if (xItemInfo.Info1 != null)
                            {
                                searchItem.Text1 = xItemInfo.Info1;
                            }
                            else
                                searchItem.Text1 = PublicConfig.KUnknownAlbumName;

                            if (xItemInfo.Info2 != null)
                            {
                                searchItem.Text2 = xItemInfo.Info2;
                            }
                            else
                                searchItem.Text2 = PublicConfig.KUnknownSingerName;

                            if (xItemInfo.Info3 != null)
                            {
                                searchItem.SubItemNum = Int32.Parse(xItemInfo.Info3);
                            }
                            else
                                searchItem.SubItemNum = -2;
                            searchItem.GT = xItemInfo.GT;
                            if (xItemInfo.GL != null)
                            {
                                searchItem.MusicId = xItemInfo.GL;
                            }
                            searchItemArray.Add(searchItem);
                        }
                        // Incremented after every item, including the types that are skipped, to
                        // keep IndexCol aligned with the helper's list.
                        index++;
                    }
                }
                else
                {
                    Result = Response.R_NO_DATA;
                }
            }
        }
    }

    /// <summary>
    /// Fills session and update properties from body/session. There is no null guard, so a null or
    /// non-string stream reaches XElement.Parse as null, which throws ArgumentNullException. Absent
    /// elements leave their properties at null or 0.
    /// </summary>
    public class SessionResponse : Response
    {
        public String UserId { get; set; }

        public String SessionNo { get; set; }

        public String MachineType { get; set; }

        public String PicDownloadIp { get; set; }

        public String MusicDownloadIp { get; set; }

        public int UpdateType { get; set; }

        public String UpdateText { get; set; }
        
        public String UpdateUrl { get; set; }

        public override void HandleResponse(Object stream)
        {
            String qmResponse = stream as String;
            XElement rootElement = XElement.Parse(qmResponse);

            XElement xmlBody = rootElement.Element(QMXMLElements.KBody);
            if (xmlBody != null)
            {
                XElement xmlSession = xmlBody.Element(QMXMLElements.KSession);

                if (xmlSession != null)
                {
                    if (xmlSession.Element(QMXMLElements.KUid) != null)
                        UserId = xmlSession.Element(QMXMLElements.KUid).Value;

                    if (xmlSession.Element(QMXMLElements.KSid) != null)
                        SessionNo = xmlSession.Element(QMXMLElements.KSid).Value;

                    if (xmlSession.Element(QMXMLElements.KMt) != null)
                        MachineType = xmlSession.Element(QMXMLElements.KMt).Value;

                    if (xmlSession.Element(QMXMLElements.KPds) != null)
                        PicDownloadIp = xmlSession.Element(QMXMLElements.KPds).Value;

                    if (xmlSession.Element(QMXMLElements.KMds) != null)
                        MusicDownloadIp = xmlSession.Element(QMXMLElements.KMds).Value;

                    // UpdateType stays 0 when the element is missing. A present but non-numeric
                    // value throws from int.Parse, leaving only the fields before it filled.
                    if (xmlSession.Element(QMXMLElements.KUtyp) != null)
                        UpdateType = int.Parse(xmlSession.Element(QMXMLElements.KUtyp).Value);

                    // The update text is base64-decoded, while the update URL that follows is
                    // stored verbatim.
                    if (xmlSession.Element(QMXMLElements.KUtxt) != null)
                        UpdateText = Base64Helper.DecodeFromBase64(xmlSession.Element(QMXMLElements.KUtxt).Value);
                    
                    if (xmlSession.Element(QMXMLElements.KUurl) != null)
                        UpdateUrl = xmlSession.Element(QMXMLElements.KUurl).Value;
                }
            }
        }
    }
}
