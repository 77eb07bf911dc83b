/*
 * Defines the abstract base for requests. Subclasses supply GetData, which NetServiceProvider
 * sends as a POST body or parses as a GET URL. RequestContext holds per-call state that the
 * provider fills in, such as the web request and the failure callback. Both constructors default
 * Method to EPost and CmdId to unknown, and each creates a fresh context.
 */
using System;
using System.Net;

namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    public class RequestContext
    {
        /// <summary>
        /// 请求webrequest
        /// </summary>
        public HttpWebRequest WebRequest { get; set; }


        /// <summary>
        /// 返回httRequest
        /// </summary>
        public HttpWebResponse WebResponse { get; set; }

        /// <summary>
        /// 是否已经调用complete。
        /// </summary>
        public bool WasCompletedOrFailureInvoked { get; set; }

        /// <summary>
        /// 数据获取失败错误回调
        /// </summary>
        public Action<NetServiceFailureCode, string> OnFail { get; set; }
        
    }

    public abstract class Request
    {
        public abstract string GetData();

        public RequestType Method { get; set; }

        /// <summary>
        /// 网络请求类型
        /// </summary>
        public RequestCmdId CmdId { get; set; }

        /// <summary>
        /// 请求环境
        /// </summary>
        public RequestContext Context { get; set; }

        public string QQNum { get; set; }

        public string SessionId { get; set; }

        public string Uid { get; set; }

        /// <summary>
        /// sessionId defaults to an empty string; uid and qqNum are stored as given, even when they
        /// are null.
        /// </summary>
        public Request(string uid, string qqNum, string sessionId="")
        {
            this.Uid = uid;
            this.QQNum = qqNum;
            this.SessionId = sessionId;

            this.Method = RequestType.EPost;
            this.CmdId = RequestCmdId.ERequestCmdIdUnknown;
            this.Context = new RequestContext();
        }

        /// <summary>
        /// Uses empty strings rather than null for the three identity fields.
        /// </summary>
        public Request()
        {
            this.Uid = String.Empty;
            this.QQNum = String.Empty;
            this.SessionId = String.Empty;

            this.Method = RequestType.EPost;
            this.CmdId = RequestCmdId.ERequestCmdIdUnknown;
            this.Context = new RequestContext();
        }

        /// <summary>
        /// Does nothing here; ProcessPostRequest starts its own timer and does not call this
        /// method.
        /// </summary>
        public virtual void StartTimer(TimeSpan interval)
        {
            
        }
    }
}
