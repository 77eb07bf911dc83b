/*
 * Sends requests over HTTP asynchronously. POST writes the request's GetData text to one fixed
 * host URL, while GET parses GetData as the URL itself. Each call wraps the request and the
 * caller's callbacks in a ResponseState that travels through the async callbacks as AsyncState.
 * For POST, HandleGetRequestStream writes the body and chains to HandleGetResponse, while a timer
 * races the response; GET goes straight to HandleResponse. ResponseState.TryInvoke settles that
 * race so that only the first party reports an outcome.
 */
using System;
using System.IO;
using System.Net;
using Tencent.Win8.QQMusicHD.Utility;

namespace Tencent.Win8.QQMusicHD.Core.NetService
{
    public partial class NetServiceProvider
    {
        /// <summary>
        /// Shared by every POST request; changing it affects all later ProcessPostRequest calls.
        /// ProcessGetRequest starts no timer.
        /// </summary>
        public static TimeSpan timeout = TimeSpan.FromSeconds(30);
        
        public static void ProcessPostRequest<T,TV>(T request, Action<object> processResponse = null, Action<Exception> onError = null, Action<NetServiceFailureCode, string> onFail = null, Action onFinally = null)
            where T : Request
            where TV : Response
        {
            // A null request returns silently, and no callback runs, not even onFinally.
            if (request == null)
            {
                return;
            }

            // Http Web Request
            var httpWebRequest = WebRequest.Create(new Uri(PublicConfig.hostService)) as HttpWebRequest;
            httpWebRequest.ContentType = "text/plain";
            httpWebRequest.Method = "POST";

            // Storing the web request on the context lets the error paths in
            // HandleGetRequestStream abort the call through request.Context.WebRequest.
            request.Context.WebRequest = httpWebRequest;
            request.Context.OnFail = onFail;

			var state = new ResponseState<T,TV>(httpWebRequest, request, processResponse, onError, onFail, onFinally);
            // The body is written later on a callback thread; this method returns before anything
            // is sent.
            httpWebRequest.BeginGetRequestStream(HandleGetRequestStream<T, TV>, state);

            //启动计时器
            TimerHelper.OnThreadPoolTimer(timeout, () =>
            {
                // When the timer fires with no response yet, whichever party wins TryInvoke
                // reports. If the timer wins, OnFail receives TimeOut with an empty message; if a
                // callback already reported, TryInvoke returns false and the timer does nothing.
                if (httpWebRequest.HaveResponse == false && state.TryInvoke(true))
                {
                    if (state.OnFail != null)
                    {
                        state.OnFail(NetServiceFailureCode.TimeOut,string.Empty);
                    }
                    // 中止后挂起的回调只调用OnFinally
                    httpWebRequest.Abort();
                }
            });
        }

        /// <summary>
        /// Http get方法发送请求
        /// 提供http 服务的所有情况都可以用的版本接口，包括发送后不管结果的请求
        /// </summary>
        /// <typeparam name="T">发送请求类型</typeparam>
        /// <typeparam name="TV">期待的返回类型</typeparam>
        /// <param name="request">请求的正文</param>
        /// <param name="processResponse"> 异步执行回调,只要processResponse不为空，就会参与异步执行回调 </param>
        /// <param name="onError"> 请求发送成功，服务器返回以外原因未得到匹配数据 执行回调 </param>
        /// <param name="onFail"> 请求发送不成功，服务器没有返回异常数据执行回调 </param>
        /// <param name="onFinally"> 无论执行回调是否执行，最后会执行此回调 </param>
        public static void ProcessGetRequest<T,TV>(T request, Action<object> processResponse = null, Action<Exception> onError = null, Action<NetServiceFailureCode, string> onFail = null, Action onFinally = null)
            where T : Request
			where TV : Response
		{
			// GET needs a non-null GetData because it is parsed as an absolute Uri; a malformed
			// string throws from the Uri constructor on the caller's thread, before any callback
			// is set up.
			if (request == null || request.GetData() == null)
			{
				return;
			}
			var url = new Uri(request.GetData());
			// Http Web Request
			var httpWebRequest = HttpWebRequest.CreateHttp(url);
            httpWebRequest.Method = "GET";

            // The context gets the same fields as in the POST path, but no timeout timer is
            // started for GET.
            request.Context.OnFail = onFail;
            request.Context.WebRequest = httpWebRequest;

			var state = new ResponseState<T,TV>(httpWebRequest, request, processResponse, onError, onFail, onFinally);
            httpWebRequest.BeginGetResponse(HandleResponse<T,TV>, state);
		}

        /// <summary>
        /// Static async callbacks receive only the IAsyncResult, so this object carries the web
        /// request, the request and all the caller's callbacks between them.
        /// </summary>
        private class ResponseState<T,TV>
            where T : Request
            where TV : Response
        {
            public WebRequest WebRequest { get; private set; }
            public T Request { get; private set; }
            public Action<object> ProcessResponse { get; private set; }
            public Action<Exception> OnError { get; private set; }
            public Action<NetServiceFailureCode, string> OnFail { get; private set; }
            public Action OnFinally { get; private set; }

            /// <summary>
            /// Becomes true once either flag is set; TryInvoke sets exactly one of the two.
            /// </summary>
            public bool WasFailureOrCompleteInvoked 
            { 
                get { return WasCompletedInvoked || WasFailureInvoked; } 
            }

            public bool WasFailureInvoked { get; set; }
            public bool WasCompletedInvoked { get; set; }

            /// <summary>
            /// 计时器与回调在不同线程：先登记者报告结果，之后的不再报告
            /// </summary>
            public bool TryInvoke(bool failure)
            {
                // Locking on the state object makes the check and the set a single step. Example:
                // the timer and the response callback arrive together; the first sets its flag and
                // gets true, and the second sees a flag already set and gets false.
                lock (this)
                {
                    if (this.WasFailureOrCompleteInvoked)
                    {
                        return false;
                    }
                    this.WasFailureInvoked = failure;
                    this.WasCompletedInvoked = !failure;
                    return true;
                }
            }

            public ResponseState(WebRequest webRequest, T request, Action<object> processResponse, Action<Exception> onError, Action<NetServiceFailureCode, string> onFail, Action onFinally)
            {
                this.WebRequest = webRequest;
                this.Request = request;
                this.ProcessResponse = processResponse;
                this.OnError = onError;
                this.OnFail = onFail;
                this.OnFinally = onFinally;
            }
        }

        /// <summary>
        /// post方式获取RequestStream的回调
        /// </summary>
        private static void HandleGetRequestStream<T,TV>(IAsyncResult asyncResult)
            where T : Request
            where TV : Response
        {
            // The cast relies on AsyncState being the ResponseState that ProcessPostRequest passed
            // in.
            var state = asyncResult.AsyncState as ResponseState<T,TV>;
            T request = state.Request;
            try
            {
                var httpWebRequest = state.WebRequest as HttpWebRequest;
                var requestStream = httpWebRequest.EndGetRequestStream(asyncResult);

                // Disposing the writer flushes the text and closes the underlying request stream
                // before the response is requested; StreamWriter's default encoding is UTF-8.
                var streamWrite = new StreamWriter(requestStream);
                string postData = request.GetData();
                streamWrite.Write(postData);
                streamWrite.Dispose();

                //接收返回
                httpWebRequest.BeginGetResponse(HandleGetResponse<T,TV>, state);

            }
            catch (WebException webException)
            {
                // Each catch logs the message and calls OnFail with HttpError only if TryInvoke
                // wins, so a timeout already reported is not reported again. It then marks the
                // context done, calls OnFinally whether or not it won, and aborts the request.
                LogUtility.Log(webException.Message);
                if (state.TryInvoke(true) && state.OnFail!= null)
                {
                    state.OnFail(NetServiceFailureCode.HttpError, webException.Message);
                }
                request.Context.WasCompletedOrFailureInvoked = true;
                if (state.OnFinally != null)
                {
                    state.OnFinally();
                }
                request.Context.WebRequest.Abort();
            }
            catch (ArgumentException er)
            {
                // Handled exactly like the WebException case.
                LogUtility.Log(er.Message);
                if (state.TryInvoke(true) && state.OnFail!= null)
                {
                    state.OnFail(NetServiceFailureCode.HttpError, er.Message);
                }
                request.Context.WasCompletedOrFailureInvoked = true;
                if (state.OnFinally != null)
                {
                    state.OnFinally();
                }
                request.Context.WebRequest.Abort();
            }
            catch(Exception ex)
            {
                // Any other exception gets the same handling, so every failure in writing the body
                // ends with OnFinally and an abort.
                LogUtility.Log(ex.Message);
                if (state.TryInvoke(true) && state.OnFail!= null)
                {
                    state.OnFail(NetServiceFailureCode.HttpError, ex.Message);
                }
                request.Context.WasCompletedOrFailureInvoked = true;
                if (state.OnFinally != null)
                {
                    state.OnFinally();
                }
                request.Context.WebRequest.Abort();
 
            }
        }
    }
}
