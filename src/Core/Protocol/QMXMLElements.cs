/*
 * Collects the element names for the service's XML as shared static strings, grouped by protocol
 * area: common and session fields, paging, item fields, session command 100, favorites command
 * 113, and favorites directories. The fields are static readonly rather than const, so their
 * values are read at run time and they cannot serve as switch case labels or attribute arguments.
 * Callers refer to these fields instead of repeating the literal names, so renaming an element
 * here changes it for every such caller at once.
 */
namespace Tencent.Win8.QQMusicHD.Core.Protocol
{
    /// <summary>
    /// 服务返回XML的元素名
    /// </summary>
    public class QMXMLElements
    {
        // 公共
        public static readonly string KMeta = "meta";
        public static readonly string KBody = "body";
        public static readonly string KItem = "item";
        public static readonly string KSession = "session";
        public static readonly string KUid = "uid";
        public static readonly string KSid = "sid";
        /// <summary>
        /// KQQ, KUid and KSid are three distinct element names: qq, uid and sid.
        /// </summary>
        public static readonly string KQQ = "qq";
        public static readonly string KCid = "cid";
        public static readonly string KSeq = "seq";
        public static readonly string KSkey = "skey";

        // 分页
        public static readonly string KSin = "sin";
        public static readonly string KEin = "ein";
        public static readonly string KSum = "sum";
        /// <summary>
        /// KPath and KDir are separate names, path and dir, and KDir differs from the favorites
        /// directory name d declared further down.
        /// </summary>
        public static readonly string KPath = "path";
        public static readonly string KDir = "dir";

        // 条目
        public static readonly string KType = "type";
        public static readonly string KAct = "act";
        public static readonly string KGT = "gt";
        public static readonly string KGL = "gl";
        public static readonly string KGroup = "group";
        public static readonly string KDur = "duration";
        /// <summary>
        /// The field name is shortened, but its value is the full word duration.
        /// </summary>
        public static readonly string KIcon = "icon";
        /// <summary>
        /// The numbered names run info1 to info3, href1 to href4 and size1 to size2, each its own
        /// element name.
        /// </summary>
        public static readonly string KInfo1 = "info1";
        public static readonly string KInfo2 = "info2";
        public static readonly string KInfo3 = "info3";
        public static readonly string KHref1 = "href1";
        public static readonly string KHref2 = "href2";
        public static readonly string KHref3 = "href3";
        public static readonly string KHref4 = "href4";
        public static readonly string KTxt = "txt";
        public static readonly string KSize1 = "size1";
        public static readonly string KSize2 = "size2";
        public static readonly string KLink = "link";
        public static readonly string KMark = "mark";

        // 会话 cid 100
        public static readonly string KMt = "mt";
        public static readonly string KPds = "pds";
        public static readonly string KMds = "mds";
        public static readonly string KUtyp = "utyp";
        public static readonly string KUtxt = "utxt";
        public static readonly string KUurl = "uurl";

        // 收藏 cid 113
        public static readonly string KFavo = "favor";
        public static readonly string KRet = "ret";
        public static readonly string KA8crt = "a8crt";
        public static readonly string KImg = "img";
        public static readonly string KNickName = "nickname";
        public static readonly string KFace = "face";
        public static readonly string KGreen = "green";

        // 收藏目录
        public static readonly string KDirCount = "dc";
        /// <summary>
        /// Directory names are short: dc for the directory count and d for one directory, while
        /// KDirVersion maps to dv.
        /// </summary>
        public static readonly string KDirectory = "d";
        /// <summary>
        /// KDirId and KDirName use the plain values id and name, the same strings another element
        /// could use elsewhere.
        /// </summary>
        public static readonly string KDirId = "id";
        public static readonly string KDirVersion = "dv";
        public static readonly string KDirName = "name";
        public static readonly string KDirContentCount = "count";
        public static readonly string KDirOption = "option";
    }
}
