/*
 * Turns a decoded favourites reply into a status and a GeneralList. HandleResponse decodes the
 * text through FavoResponseHelper, then reads the FavoRequest in Req to learn which command
 * produced the reply: login, pull-directory or pull-items. The Ret code in the resulting LoginInfo
 * picks the status. On success, login and directory replies fill the list with directories through
 * FillDir, and item replies fill it with songs through FillList. The list is created once per
 * response object and only appended to, so handling a second reply on the same object adds to the
 * entries already there.
 */
using System;
using System.Collections.Generic;
using Tencent.Win8.QQMusicHD.Core.NetService.Requests;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    public class FavoResponse : Response
    {
        /// <summary>
        /// Starts as an empty LoginInfo so Info() has a value even when HandleResponse is never
        /// called or receives a null payload; each handled reply replaces it with the helper's
        /// result.
        /// </summary>
        private LoginInfo loginInfo = new LoginInfo();
        private GeneralList list = new GeneralList();
        public FavoResponseStatus Status { get; private set; }
        public LoginInfo Info()
        {
            return this.loginInfo;
        }

        public GeneralList GetList()
        {
            return this.list;
        }

        public override void HandleResponse(object stream)
        {
            if (stream != null)
            {
                String result = stream as String;
                FavoResponseHelper favoHelper = new FavoResponseHelper();
                favoHelper.Decode(result);
                this.loginInfo = favoHelper.Info();

                // 根据不同的状态进行处理
                FavoRequest req = this.Req as FavoRequest;
                // Req must be the FavoRequest that produced this reply. Its CmdId decides how Ret
                // is read, because the same helper decodes all three reply kinds.
                if (req.CmdId == RequestCmdId.ERequestCmdFavoLogin)
                {   // 登录
                    // Ret 0 means success. A successful login also carries the directory list, so
                    // it is filled the same way as a directory pull.
                    if (this.loginInfo.Ret == 0)
                    {
                        Status = FavoResponseStatus.LoginSucess;
                        FillDir(this.loginInfo);
                    }
                    else if (1 == this.loginInfo.Ret)
                    {
                        // Each non-zero code in this chain maps one-to-one to a named status. The
                        // numbers are taken from the reply and not interpreted further here.
                        Status = FavoResponseStatus.LoginFailed;
                    }
                    else if (101 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.NeedSecureCode;
                    }
                    else if (105 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.LoginForbidden;
                    }
                    else if (201 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.LoginPWFail;
                    }
                    else if (202 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.LoginFreqError;
                    }
                    else if (203 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.LoginPWError;
                    }
                    else if (205 == this.loginInfo.Ret)
                    {
                        Status = FavoResponseStatus.LoginQQNumError;
                    }
                    else
                    {
                        // Any Ret without a case above, for example 204, ends as
                        // LoginStatusUnknown.
                        Status = FavoResponseStatus.LoginStatusUnknown;
                    }
                }
                else if (req.CmdId == RequestCmdId.ERequestCmdFavoDir)
                {   // 拉目录
                    // Directory and item pulls do not tell error codes apart: any non-zero Ret
                    // gives the single failure status.
                    if (this.loginInfo.Ret == 0)
                    {
                        Status = FavoResponseStatus.PullDirSucess;
                        FillDir(this.loginInfo);
                    }
                    else
                    {
                        Status = FavoResponseStatus.PullDirFailed;
                    }
                }
                else if (req.CmdId == RequestCmdId.ERequestCmdFavoItem)
                {   // 拉条目
                    if (this.loginInfo.Ret == 0)
                    {
                        Status = FavoResponseStatus.GetAllItem;
                        FillList(this.loginInfo);
                    }
                    else
                    {
                        Status = FavoResponseStatus.GetItemFailed;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one list item per directory in the reply, copying its name, count, id and version,
        /// and clears OutDate. A directory whose id parses to 0 is skipped. The id must be numeric
        /// text, or Int32.Parse throws and the remaining directories are not added.
        /// </summary>
        private void FillDir(LoginInfo info)
        {
            if (info != null)
            {
                List<DirInfo> dirs = info.dirInfo;
                if(dirs != null)
                {
                    for(int i=0, Len=dirs.Count; i<Len; i++)
                    {
                        DirInfo dirInfo =dirs[i];

                        // Example: directories with ids "0", "3" and "7" add two items, for 3 and
                        // 7.
                        int id = Int32.Parse(dirInfo.DirId);
                        if (id != 0)
                        {   // 排除"我红心的"
                            GeneralListItem item = new GeneralListItem();
                            item.Text1 = dirInfo.DirName;
                            item.SubCount = dirInfo.Count;
                            item.DirId = dirInfo.DirId;
                            item.DirVer = dirInfo.DirVersion;
                            item.OutDate = false;
                            list.AddItem(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the items of every directory and adds a song entry for each item of type
        /// EMusicDetailTXT with a non-zero Option; all other items are skipped. IndexCol is the
        /// item's position within its own directory, so numbering restarts at 0 for each directory
        /// and skipped items leave gaps.
        /// </summary>
        private void FillList(LoginInfo info)
        {
            if (info != null)
            {
                List<DirInfo> dirs = info.dirInfo;
                if (dirs != null)
                {
                    for (int i = 0, Len = dirs.Count; i < Len; i++)
                    {
                        DirInfo dirInfo = dirs[i];
                        List<ItemInfo> itemInfos = dirInfo.itemInfo;
                        if (itemInfos != null)
                        {
                            for(int j=0, len=itemInfos.Count; j<len; j++)
                            {
                                ItemInfo item = itemInfos[j];
                                if (item.Type == CSTabType.EMusicDetailTXT && item.Option != 0)
                                {
                                    GeneralListItem targetItem = new GeneralListItem();
                                    // Example: if a directory's item 0 is skipped and items 1 and
                                    // 2 are kept, they get IndexCol 1 and 2.
                                    targetItem.IndexCol = j;
                                    if (item.Info1 != null)
                                    {
                                        targetItem.Text1 = item.Info1;
                                    }
                                    else
                                    {
                                        // Missing song, singer or album names fall back to
                                        // PublicConfig placeholders, so all three text columns are
                                        // always set.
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
                                    // Each link fills both its play and download property: Href3
                                    // goes to the Wifi pair, Href2 to Gprs and Href1 to M4a. A
                                    // null link leaves both properties of its pair unset.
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
                                    if (item.GL!= null)
                                    {
                                        targetItem.MusicId = item.GL;
                                    }
                                    targetItem.Duration = item.Duration;
                                    targetItem.Size = item.Mp3size;
                                    // The item's Link value is what ends up in the list item's
                                    // Type.
                                    targetItem.Type = item.Link;
                                    list.AddItem(targetItem);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
