// Stand-in for the engine's web request (UnityEngine.WWW): a real HTTP GET or POST through HttpClient; WWW_BASE, when set, redirects every request to that address.
// The start's frames run faster than the clock, so a coroutine that finds the request still pending waits for its answer:
// the answer is there at the first frame after the yield, on any machine (the client's timeout bounds the wait).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        readonly Task sending;
        volatile bool done;
        string body = "";
        string failure;

        public WWW(string url)
            : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            sending = Task.Run(() => Send(url, postData));
        }

        public string text
        {
            get { return done ? body : ""; }
        }

        public string error
        {
            get { return done ? failure : null; }
        }

        public bool isDone
        {
            get { return done; }
        }

        public override bool keepWaiting
        {
            get
            {
                if (!done)
                {
                    sending.Wait();
                }
                return !done;
            }
        }

        async Task Send(string url, byte[] postData)
        {
            try
            {
                Uri uri = new Uri(url);
                string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE");
                if (!string.IsNullOrEmpty(baseUrl))
                {
                    uri = new Uri(baseUrl.TrimEnd('/') + uri.PathAndQuery);
                }
                HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                }
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + (response.ReasonPhrase ?? response.StatusCode.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            done = true;
        }
    }
}
