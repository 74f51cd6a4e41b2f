// Stand-in for Unity's WWW: a real HTTP POST of the body with the given headers; text is the body
// of the response.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();
        private readonly HttpRequestMessage _request;
        private readonly Task<string> _response;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
            foreach (var header in headers)
            {
                _request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            _response = Send(_request);
        }

        public string text
        {
            get { return _response.Result; }
        }

        /// <summary>
        /// Frames here take no real time, so a coroutine that waits for the response waits for it at
        /// once.
        /// </summary>
        internal void WaitForResponse()
        {
            _response.Wait();
        }

        public void Dispose()
        {
            _request.Dispose();
        }

        private static async Task<string> Send(HttpRequestMessage request)
        {
            var response = await Client.SendAsync(request);
            return await response.Content.ReadAsStringAsync();
        }
    }
}
