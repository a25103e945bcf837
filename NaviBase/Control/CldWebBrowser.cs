using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Navi.Base.Control
{
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

    /// <summary>
    /// 导航出错的参数：出错的地址
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }
    }

    /// <summary>
    /// 带导航出错事件 (NavigateError) 的浏览器控件；出错通知来自浏览器引擎的 DWebBrowserEvents2 事件
    /// </summary>
    public class CldWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// 为 true 时导航出错触发 NavigateError
        /// </summary>
        public bool isError { get; set; }

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        /// <summary>
        /// Mono's WebBrowser has no engine here (shared/DESIGN.md): its Navigate at times throws
        /// NullReferenceException for the missing page host. The page then stays blank, as after any Navigate here.
        /// </summary>
        public new void Navigate(string urlString)
        {
            try
            {
                base.Navigate(urlString);
            }
            catch (NullReferenceException)
            {
            }
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            if (isError && NavigateError != null)
                NavigateError(this, e);
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            if (ActiveXInstance != null)
                cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new WebBrowserEventSink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class WebBrowserEventSink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly CldWebBrowser browser;

            public WebBrowserEventSink(CldWebBrowser browser)
            {
                this.browser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                browser.OnNavigateError(new WebBrowserNavigateErrorEventArgs(Convert.ToString(url)));
            }
        }
    }

    /// <summary>
    /// 浏览器引擎事件接口中用到的 NavigateError (DISPID 271)
    /// </summary>
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents2
    {
        [DispId(271)]
        void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object url, [In] ref object frame,
            [In] ref object statusCode, [In, Out] ref bool cancel);
    }
}
