/*
 * Parses an XML login/favorites reply into one LoginInfo object built from plain data holders.
 * FavoResponseHelper owns that LoginInfo. Decode reads Sid from the meta section, then reads the
 * account fields under the body's favorites element, then walks each directory element and its
 * item elements, building one DirInfo per directory and one ItemInfo per item. Info() holds parsed
 * data only after Decode has run, and it returns the same instance each time, so a later Decode
 * keeps changing it. Names and item texts are Base64-decoded, numbers go through int.Parse, and
 * any absent element leaves its property at the default.
 */
using Tencent.Win8.QQMusicHD.Core.Protocol;

using System.Collections.Generic;
using System.Xml.Linq;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    /// <summary>
    /// One favorites directory: its id, version, Base64-decoded name, count and option as read from
    /// the reply, plus its parsed items in document order.
    /// </summary>
    public class DirInfo
    {
        public string DirId
        {
            get;
            set;
        }

        public string DirVersion
        {
            get;
            set;
        }

        public string DirName
        {
            get;
            set;
        }

        /// <summary>
        /// Set from the reply's content-count element rather than from itemInfo.Count, so the two
        /// can differ.
        /// </summary>
        public int Count
        {
            get;
            set;
        }

        public int Option
        {
            get;
            set;
        }

        /// <summary>
        /// Starts empty, so a directory with no item elements still has a usable list; Decode
        /// appends items in the order they appear.
        /// </summary>
        public List<ItemInfo> itemInfo = new List<ItemInfo>();
    }

    /// <summary>
    /// Account and session data read from one reply, together with the directories listed after it.
    /// </summary>
    public class LoginInfo
    {
        public int Seq
        {
            get;
            set;
        }

        public string QQ
        {
            get;
            set;
        }

        public int Ret
        {
            get;
            set;
        }

        public string Skey
        {
            get;
            set;
        }

        public string A8crt
        {
            get;
            set;
        }

        /// <summary>
        /// Raw bytes decoded from Base64 text; stays null when the reply has no image element.
        /// </summary>
        public byte[] Img
        {
            get;
            set;
        }

        public int ImgLength
        {
            get;
            set;
        }

        /// <summary>
        /// Taken from the reply's own count element and not from the number of directory elements
        /// actually parsed into dirInfo.
        /// </summary>
        public int DirCount
        {
            get;
            set;
        }

        /// <summary>
        /// True only when the reply's value parses to exactly 1; any other integer gives false, and
        /// non-numeric text throws.
        /// </summary>
        public bool Green
        {
            get;
            set;
        }

        public string NickName
        {
            get;
            set;
        }

        public string FaceUri
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the meta section rather than the body, so it can be filled even when the
        /// favorites element is absent.
        /// </summary>
        public string Sid
        {
            get;
            set;
        }

        /// <summary>
        /// Decode appends to this list and never clears it, so decoding twice on one helper
        /// accumulates directories from both replies.
        /// </summary>
        public List<DirInfo> dirInfo = new List<DirInfo>();
    }

    public class FavoResponseHelper
    {
        /// <summary>
        /// The single result object, created along with the helper and reused by every Decode call.
        /// </summary>
        private LoginInfo loginInfo = new LoginInfo();

        /// <summary>
        /// Returns the shared instance itself, so fields written by a later Decode show through
        /// references taken earlier.
        /// </summary>
        public LoginInfo Info()
        {
            return loginInfo;
        }

        /// <summary>
        /// A null string is ignored and leaves loginInfo untouched. Malformed XML makes
        /// XElement.Parse throw. A present numeric element whose text is not an integer makes
        /// int.Parse throw FormatException, which ends the decode with only the fields read so far.
        /// Element returns the first child with the name or null, and the null checks keep absent
        /// children from throwing.
        /// </summary>
        public void Decode(string xmlStream)
        {
            if (xmlStream != null)
            {
                XElement rootEle = XElement.Parse(xmlStream);
                XElement metaEle = rootEle.Element(QMXMLElements.KMeta);

                if (metaEle != null)
                {
                    if (metaEle.Element(QMXMLElements.KSid) != null)
                    {
                        loginInfo.Sid = metaEle.Element(QMXMLElements.KSid).Value;
                    }
                }

                // Login fields sit under the body's favorites element; if either element is
                // missing, Sid is the only field that can be filled.
                XElement loginMsgEle = rootEle.Element(QMXMLElements.KBody);

                if (loginMsgEle != null)
                {
                    XElement favoriteEle = loginMsgEle.Element(QMXMLElements.KFavo);

                    if (favoriteEle != null)
                    {
                        if (favoriteEle.Element(QMXMLElements.KSeq) != null)
                        {
                            loginInfo.Seq = int.Parse(favoriteEle.Element(QMXMLElements.KSeq).Value);
                        }

                        if (favoriteEle.Element(QMXMLElements.KQQ) != null)
                        {
                            loginInfo.QQ = favoriteEle.Element(QMXMLElements.KQQ).Value;
                        }

                        if (favoriteEle.Element(QMXMLElements.KRet) != null)
                        {
                            loginInfo.Ret = int.Parse(favoriteEle.Element(QMXMLElements.KRet).Value);
                        }

                        if (favoriteEle.Element(QMXMLElements.KSkey) != null)
                        {
                            loginInfo.Skey = favoriteEle.Element(QMXMLElements.KSkey).Value;
                        }

                        if (favoriteEle.Element(QMXMLElements.KImg) != null)
                        {
                            // Kept as bytes, unlike the text fields below, which are decoded from
                            // Base64 into strings.
                            loginInfo.Img = Base64Helper.DecodeFromBase64ToArray(favoriteEle.Element(QMXMLElements.KImg).Value);
                        }

                        if (favoriteEle.Element(QMXMLElements.KDirCount) != null)
                        {
                            loginInfo.DirCount = int.Parse(favoriteEle.Element(QMXMLElements.KDirCount).Value);
                        }

                        if (favoriteEle.Element(QMXMLElements.KNickName) != null)
                        {
                            loginInfo.NickName = Base64Helper.DecodeFromBase64(favoriteEle.Element(QMXMLElements.KNickName).Value);
                        }

                        if (favoriteEle.Element(QMXMLElements.KFace) != null)
                        {
                            loginInfo.FaceUri = favoriteEle.Element(QMXMLElements.KFace).Value;
                        }

                        if (favoriteEle.Element(QMXMLElements.KGreen) != null)
                        {
                            loginInfo.Green = (int.Parse(favoriteEle.Element(QMXMLElements.KGreen).Value) == 1);
                        }
                        if (favoriteEle.Element(QMXMLElements.KA8crt) != null)
                        {
                            loginInfo.A8crt = favoriteEle.Element(QMXMLElements.KA8crt).Value;
                        }
                        //create directory list//
                        IEnumerable<XElement> directoryEles = favoriteEle.Elements(QMXMLElements.KDirectory);
                        // Elements yields every directory child in document order, and each one
                        // becomes one DirInfo; an empty sequence leaves dirInfo unchanged.
                        foreach (XElement directoryEle in directoryEles)
                        {
                            DirInfo dirInfo = new DirInfo();

                            if (directoryEle.Element(QMXMLElements.KDirId) != null)
                            {
                                dirInfo.DirId = directoryEle.Element(QMXMLElements.KDirId).Value;
                            }

                            if (directoryEle.Element(QMXMLElements.KDirVersion) != null)
                            {
                                dirInfo.DirVersion = directoryEle.Element(QMXMLElements.KDirVersion).Value;
                            }

                            if (directoryEle.Element(QMXMLElements.KDirName) != null)
                            {
                                dirInfo.DirName = Base64Helper.DecodeFromBase64(directoryEle.Element(QMXMLElements.KDirName).Value);
                            }

                            if (directoryEle.Element(QMXMLElements.KDirContentCount) != null)
                            {
                                dirInfo.Count = int.Parse(directoryEle.Element(QMXMLElements.KDirContentCount).Value);
                            }

                            if (directoryEle.Element(QMXMLElements.KDirOption) != null)
                            {
                                dirInfo.Option = int.Parse(directoryEle.Element(QMXMLElements.KDirOption).Value);
                            }

                            //create song list//
                            IEnumerable<XElement> itemInfoEles = directoryEle.Elements(QMXMLElements.KItem);
                            // Each item element yields one ItemInfo; fields whose elements are
                            // absent stay at ItemInfo's defaults.
                            foreach (XElement itemInfoEle in itemInfoEles)
                            {
                                ItemInfo item = new ItemInfo();

                                if (itemInfoEle.Element(QMXMLElements.KDirOption) != null)
                                {
                                    item.Option = int.Parse(itemInfoEle.Element(QMXMLElements.KDirOption).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KType) != null)
                                {
                                    // The integer is cast straight to the enum with no range
                                    // check, so an unknown code becomes an unnamed enum value
                                    // instead of an error.
                                    item.Type = (CSTabType)int.Parse(itemInfoEle.Element(QMXMLElements.KType).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KAct) != null)
                                {
                                    item.Action = (CSTabAction)int.Parse(itemInfoEle.Element(QMXMLElements.KAct).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KCid) != null)
                                {
                                    item.Cmd = (CSTabCmd)int.Parse(itemInfoEle.Element(QMXMLElements.KCid).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KGT) != null)
                                {
                                    item.GT = int.Parse(itemInfoEle.Element(QMXMLElements.KGT).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KGL) != null)
                                {
                                    item.GL = itemInfoEle.Element(QMXMLElements.KGL).Value;
                                }

                                if (itemInfoEle.Element(QMXMLElements.KLink) != null)
                                {
                                    item.Link = int.Parse(itemInfoEle.Element(QMXMLElements.KLink).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KDur) != null)
                                {
                                    item.Duration = int.Parse(itemInfoEle.Element(QMXMLElements.KDur).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KInfo1) != null)
                                {
                                    item.Info1 = Base64Helper.DecodeFromBase64(itemInfoEle.Element(QMXMLElements.KInfo1).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KInfo2) != null)
                                {
                                    item.Info2 = Base64Helper.DecodeFromBase64(itemInfoEle.Element(QMXMLElements.KInfo2).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KInfo3) != null)
                                {
                                    item.Info3 = Base64Helper.DecodeFromBase64(itemInfoEle.Element(QMXMLElements.KInfo3).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KHref1) != null)
                                {
                                    item.Href1 = itemInfoEle.Element(QMXMLElements.KHref1).Value;
                                }

                                if (itemInfoEle.Element(QMXMLElements.KHref2) != null)
                                {
                                    item.Href2 = itemInfoEle.Element(QMXMLElements.KHref2).Value;
                                }

                                if (itemInfoEle.Element(QMXMLElements.KHref3) != null)
                                {
                                    item.Href3 = itemInfoEle.Element(QMXMLElements.KHref3).Value;
                                }

                                // Size1 is stored as the M4A size and Size2 as the MP3 size.
                                if (itemInfoEle.Element(QMXMLElements.KSize1) != null)
                                {
                                    item.M4asize = int.Parse(itemInfoEle.Element(QMXMLElements.KSize1).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KSize2) != null)
                                {
                                    item.Mp3size = int.Parse(itemInfoEle.Element(QMXMLElements.KSize2).Value);
                                }

                                if (itemInfoEle.Element(QMXMLElements.KMark) != null)
                                {
                                    item.Mark = Base64Helper.DecodeFromBase64(itemInfoEle.Element(QMXMLElements.KMark).Value);
                                }

                                // Items and directories are added only after all their fields are
                                // read, so a parse exception midway leaves the current item and
                                // its directory out of the lists.
                                dirInfo.itemInfo.Add(item);
                            }

                            loginInfo.dirInfo.Add(dirInfo);
                        }
                    }

                }
            }
        }
    }
}
