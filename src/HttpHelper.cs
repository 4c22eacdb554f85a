/*
 * Downloads a URL's raw bytes with WebClient and decodes them with the caller's encoding, or UTF-8
 * by default. Any exception gives an empty string.
 */
using System;
using System.Net;
using System.Text;

namespace God
{
    public static class HttpHelper
    {
        //GET 网页，失败时返回空字符串
        public static string FastGetHtml2(string url, Encoding encoding)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    // The body is decoded from bytes here, so the given encoding is used rather
                    // than any charset the server reports.
                    return encoding.GetString(wc.DownloadData(url));
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string FastGetHtml(string url)
        {
            return FastGetHtml2(url, Encoding.UTF8);
        }
    }
}
