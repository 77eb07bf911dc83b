/*
 * Parses an XML reply describing one album by reading the first item under the body element. It
 * copies the item's type, GL, two picture links and two names into properties. Each element is
 * optional, and a missing one leaves its property at its previous value. Names arrive
 * Base64-encoded and are decoded here, while the links and GL are stored as given. The type text
 * is parsed as an integer and cast to CSTabType, so non-numeric text throws.
 */
using System;
using Tencent.Win8.QQMusicHD.Core.Protocol;
using System.Xml.Linq;

namespace Tencent.Win8.QQMusicHD.Core.NetService.Responses
{
    public class AlbumResponse : Response
    {
        public CSTabType Type { set; get; }
        public String GL { set; get; }
        public String AlbumPicUrl { set; get; }
        public String SingerPicUrl { set; get; }
        public String AlbumName { set; get; }
        public String SingerName { set; get; }

        public override void HandleResponse(object stream)
        {
            String result = stream as string;
            // The payload must be the reply text; XElement.Parse throws on malformed XML.
            XElement contentNode = XElement.Parse(result);
            XElement body = contentNode.Element(QMXMLElements.KBody);
            if (body != null)
            {
                // Only the first item element is read, and any later items are ignored.
                XElement item = body.Element(QMXMLElements.KItem);
                if (item != null)
                {
                    if (item.Element(QMXMLElements.KType) != null)
                    {
                        this.Type = (CSTabType)Int32.Parse(item.Element(QMXMLElements.KType).Value);
                    }
                    if (item.Element(QMXMLElements.KGL) != null)
                    {
                        this.GL = item.Element(QMXMLElements.KGL).Value;
                    }
                    if (item.Element(QMXMLElements.KHref1) != null)
                    {
                        this.AlbumPicUrl = item.Element(QMXMLElements.KHref1).Value;
                    }
                    if (item.Element(QMXMLElements.KHref2) != null)
                    {
                        this.SingerPicUrl = item.Element(QMXMLElements.KHref2).Value;
                    }
                    if (item.Element(QMXMLElements.KInfo1) != null)
                    {
                        this.AlbumName = Base64Helper.DecodeFromBase64(item.Element(QMXMLElements.KInfo1).Value);
                    }
                    if (item.Element(QMXMLElements.KInfo2) != null)
                    {
                        this.SingerName = Base64Helper.DecodeFromBase64(item.Element(QMXMLElements.KInfo2).Value);
                    }
                }
            }
        }
    }
}
