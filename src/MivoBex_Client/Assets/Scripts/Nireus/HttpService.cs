/*
 * Performs blocking HTTP GETs through one HttpClient shared by a lazily created singleton, and
 * hands each result to a callback instead of returning it.
 */
using System;
using System.Net.Http;
using UnityEngine;

namespace Nireus
{
    public class HttpService
    {
        private static HttpService _instance;
        private HttpClient _client = new HttpClient();

        public static HttpService getInstance()
        {
            if (_instance == null)
            {
                _instance = new HttpService();
            }

            return _instance;
        }

        //one GET; the callback gets the body, or null when the request fails or is not a success
        public void get(string url, Action<string> callback)
        {
            string res = null;

            try
            {
                // Result blocks until the response arrives, so the callback has run by the time
                // get returns; errors such as a refused connection are caught below.
                HttpResponseMessage response = _client.GetAsync(url).Result;
                if (response.IsSuccessStatusCode)
                {
                    res = response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception e)
            {
                Debug.Log("HttpService get failed: " + e.Message);
            }

            callback(res);
        }
    }
}
