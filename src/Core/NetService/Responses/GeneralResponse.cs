/*
 * Decodes a list reply with GeneralResponseHelper and turns its song items into GeneralListItem
 * entries. The helper's Sin, Ein and Sum are copied onto the list before items are added, so the
 * paging values are present even when no item passes the type filter. Only items of type
 * EMusicDetailTXT become entries. An empty item array sets Result to R_NO_DATA instead. Missing
 * names fall back to PublicConfig placeholders, and each link fills both its play and download
 * property.
 */
using System;
using System.Collections.Generic;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    public class GeneralResponse : Response
    {
        private GeneralList list = new GeneralList();

        public GeneralList GetList()
        {
            return this.list;
        }

        public override void HandleResponse(object stream)
        {
            if (stream != null)
            {
                String result = stream as String;
                GeneralResponseHelper helper = new GeneralResponseHelper();
                helper.Decode(result);

                this.list.Sin = helper.Sin;
                this.list.Ein = helper.Ein;
                this.list.Total = helper.Sum;

                List<ItemInfo> itemArray = helper.GetItemArray();
                if (itemArray.Count > 0)
                {
                    // index counts every item, including skipped ones, so IndexCol is the position
                    // in the reply. For items [song, other, song], the two songs get 0 and 2.
                    Int32 index = 0;
                    foreach (var item in itemArray)
                    {
                        if (item.Type == CSTabType.EMusicDetailTXT)
                        {
                            GeneralListItem targetItem = new GeneralListItem();
                            targetItem.IndexCol = index;
                            if (item.Info1 != null)
                            {
                                targetItem.Text1 = item.Info1;
                            }
                            else
                            {
                                targetItem.Text1 = PublicConfig.KUnknownSongName;
                            }
                            if (item.Info2 != null)
                            {
                                targetItem.Text2 = item.Info2;
                            }
                            else
                            {
                                targetItem.Text2 = PublicConfig.KUnknownSingerName;
                            }
                            if (item.Info3 != null)
                            {
                                targetItem.Text3 = item.Info3;
                            }
                            else
                            {
                                targetItem.Text3 = PublicConfig.KUnknownAlbumName;
                            }
                            // Href3 fills the Wifi pair, Href2 the Gprs pair and Href1 the M4a
                            // pair. A null link leaves both properties of its pair unset.
                            if(item.Href3 != null)
                            {
                                targetItem.WifiMusicUrl = item.Href3;
                                targetItem.WifiDownLoadUrl = item.Href3;
                            }
                            if (item.Href2 != null)
                            {
                                targetItem.GprsMusicUrl = item.Href2;
                                targetItem.GprsDownloadUrl = item.Href2;
                            }
                            if (item.Href1 != null)
                            {
                                targetItem.M4aMusicUrl = item.Href1;
                                targetItem.M4aDownloadUrl = item.Href1;
                            }
                            if (item.GL != null)
                            {
                                targetItem.MusicId = item.GL;
                            }

                            // Unlike FavoResponse.FillList, Icon is copied here, and the item's
                            // Option and Link are not read.
                            if(item.Icon != null)
                            {
                                targetItem.Icon =item.Icon;
                            }
                            targetItem.Duration = item.Duration;
                            targetItem.Size = item.Mp3size;

                            list.AddItem(targetItem);
                        }
                        index++;
                    }
                }
                else
                {
                    // Result changes only here, so a reply that has items keeps whatever Result
                    // already held.
                    this.Result = Response.R_NO_DATA;
                }
            }

        }
    }
}
