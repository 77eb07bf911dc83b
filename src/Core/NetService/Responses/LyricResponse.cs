/*
 * Interprets a lyric reply in one of two ways. If the helper reports HasLyric and the first item
 * carries lyric text, that text is stored directly. Otherwise, when the originating LyricRequest
 * used SearchType 0, each ELRC item becomes a LyricItem candidate and ShowLyricList is set. A
 * reply with no items sets Result to R_NO_DATA.
 */
using System;
using System.Collections.Generic;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    public class LyricResponse : Response
    {
        public String Lyric { set; get; }
        public Boolean HasLyric { set; get; }
        public Boolean ShowLyricList { get; set; }
        private List<LyricItem> lyricArray = new List<LyricItem>();
        public List<LyricItem> GetLyricArray()
        {
            return lyricArray;
        }
        private void AddItem(LyricItem item)
        {
            this.lyricArray.Add(item);
        }
        public override void HandleResponse(object stream)
        {
            if (stream != null)
            {
                String result = stream as String;
                // Req must hold the LyricRequest that produced this reply. Its SearchType is read
                // whenever the reply has no lyric text in its first item.
                LyricRequest req = this.Req as LyricRequest;
                GeneralResponseHelper helper = new GeneralResponseHelper();
                helper.Decode(result);

                if (helper.GetItemArray().Count > 0)
                {
                    List<ItemInfo> itemArray = helper.GetItemArray();
                    // Only the first item is checked for lyric text. If HasLyric is set but that
                    // item has none, processing falls through to the SearchType test.
                    if (helper.HasLyric && itemArray[0].Lyric != null)
                    {   // 说明cacheid状态返回歌词
                        this.HasLyric = helper.HasLyric;
                        this.Lyric = itemArray[0].Lyric;
                    }
                    else if (req.SearchType == 0)
                    {   // 说明tip返回歌词列表
                        // With SearchType 1 or 2 and no lyric in the first item, neither branch
                        // runs, so no lyric or list is stored and Result stays unchanged.
                        foreach (var item in itemArray)
                        {
                            if (item.Type == CSTabType.ELRC)
                            {
                                LyricItem targetItem = new LyricItem();
                                if (item.Info1 != null)
                                {
                                    targetItem.SongName = item.Info1;
                                }
                                else
                                {
                                    targetItem.SongName = PublicConfig.KUnknownSongName;
                                }
                                if (item.Info2 != null)
                                {
                                    targetItem.SingerName = item.Info2;
                                }
                                else
                                {
                                    targetItem.SingerName = PublicConfig.KUnknownSingerName;
                                }
                                if (item.Href1 != null)
                                {
                                    // Href1 is kept as the candidate's CacheId; a null Href1
                                    // leaves it unset.
                                    targetItem.CacheId = item.Href1;
                                }
                                // Action holds the numeric CSTabType value, which is always ELRC
                                // here because of the check above.
                                targetItem.Action = (Int32)item.Type;
                                AddItem(targetItem);
                            }
                        }
                        // ShowLyricList is set even when no item is ELRC, so the list can be empty
                        // while this flag is true.
                        ShowLyricList = true;
                    }
                }
                else
                {
                    this.Result = Response.R_NO_DATA;
                }
            }
        }
    }
}
