using System;

namespace PrineRex.Utils.Parse
{
    public static class URLUtils
    {
        /// <summary>
        /// The unescaped value of key in a whole URL ("https://a.b/c?origin=x") or in a bare query
        /// ("?origin=x"); empty when the key is absent.
        /// </summary>
        public static string GetQueryValue(string url, string key)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            int start = url.IndexOf('?');
            string query = start >= 0 ? url.Substring(start + 1) : url;
            int end = query.IndexOf('#');
            if (end >= 0)
            {
                query = query.Substring(0, end);
            }
            foreach (string pair in query.Split('&'))
            {
                int eq = pair.IndexOf('=');
                string name = eq >= 0 ? pair.Substring(0, eq) : pair;
                if (Uri.UnescapeDataString(name) == key)
                {
                    return eq >= 0 ? Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' ')) : string.Empty;
                }
            }
            return string.Empty;
        }
    }
}
