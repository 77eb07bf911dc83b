/*
 * Finishes an asynchronous HTTP request. It ends the call, reads the whole body into memory,
 * builds a response of type TV and hands it to the callbacks held in the ResponseState. The two
 * one-argument callbacks differ only in whether the body is decompressed before the response
 * parses it. The success, failure and error callbacks run only when state.TryInvoke agrees. The
 * request's context is marked completed on every path, and OnFinally runs last whatever happened.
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
        /// post方式获取Response的回调，返回数据需解压
        /// </summary>
        private static void HandleGetResponse<T,TV>(IAsyncResult asyncResult)
            where T : Request
            where TV : Response
        {
            HandleResponse<T,TV>(asyncResult, true);
        }

        /// <summary>
        /// get方式获取Response的回调，返回数据原样交给Response
        /// </summary>
        private static void HandleResponse<T,TV>(IAsyncResult asyncResult)
            where T : Request
            where TV : Response
        {
            HandleResponse<T,TV>(asyncResult, false);
        }

        private static void HandleResponse<T,TV>(IAsyncResult asyncResult, bool compressed)
            where T : Request
            where TV : Response
        {
            var state = asyncResult.AsyncState as ResponseState<T,TV>;
            T request = state.Request;
            try
            {
                var httpWebRequest = state.WebRequest as HttpWebRequest;
                // EndGetResponse throws WebException for error statuses, timeouts and aborts, and
                // the first catch handles those.
                var httpWebResponse = httpWebRequest.EndGetResponse(asyncResult) as HttpWebResponse;
                request.Context.WebResponse = httpWebResponse;

                byte[] data;
                using (var responseStream = httpWebResponse.GetResponseStream())
                using (var memoryStream = new MemoryStream())
                {
                    responseStream.CopyTo(memoryStream);
                    data = memoryStream.ToArray();
                }

                // TV needs a public parameterless constructor. Data keeps the raw bytes, while
                // HandleResponse gets either the decompressed result or the same bytes.
                TV response = Activator.CreateInstance<TV>();
                response.Req = request;
                response.Data = data;
                response.HandleResponse(compressed ? (object)response.DeCompress() : data);

                request.Context.WasCompletedOrFailureInvoked = true;
                if (state.TryInvoke(false) && state.ProcessResponse != null)
                {
                    state.ProcessResponse(response);
                }
            }
            catch (WebException webException)
            {
                // TryInvoke is called before the status is checked, so a cancelled request still
                // passes through it even though nothing is reported.
                LogUtility.Log(webException.Message);
                // 超时由计时器报告并中止请求，取消不再报告
                if (state.TryInvoke(true) && webException.Status != WebExceptionStatus.RequestCanceled && state.OnFail != null)
                {
                    state.OnFail(NetServiceFailureCode.HttpError, webException.Message);
                }
                request.Context.WasCompletedOrFailureInvoked = true;
            }
            catch (Exception ex)
            {
                // Any other exception lands here, including one from parsing or from
                // ProcessResponse itself; whether OnError then runs is again up to TryInvoke.
                LogUtility.Log(ex.Message);
                request.Context.WasCompletedOrFailureInvoked = true;
                if (state.TryInvoke(true) && state.OnError != null)
                {
                    state.OnError(ex);
                }
            }
            finally
            {
                if (state.OnFinally != null)
                {
                    state.OnFinally();
                }
            }
        }
    }
}
