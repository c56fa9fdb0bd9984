using System;
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace EntityFwk.Extensions
{
    /// <summary>
    /// What the product controller reads from a request: where it came from, where to return to,
    /// and the supplier or category a list page is opened for.
    /// </summary>
    public static class HttpRequestExtensions
    {
        /// <summary>
        /// The Referer header, or null when the request has none.
        /// </summary>
        public static string GetUrlReferrer(this HttpRequest request)
        {
            var referrer = request.Headers.Referer.ToString();
            return string.IsNullOrEmpty(referrer) ? null : referrer;
        }

        /// <summary>
        /// The return URL that the form posted, else the urlReferrer the form page was opened with.
        /// </summary>
        public static string GetViewModelReturnUrl(this HttpRequest request, string returnUrl)
        {
            return string.IsNullOrWhiteSpace(returnUrl) ? request.Query["urlReferrer"].FirstOrDefault() : returnUrl;
        }

        /// <summary>
        /// True when the return URL or the referrer is the ListInline or ListCrud page.
        /// </summary>
        public static bool IsFromListInlineOrListCrud(this HttpRequest request)
        {
            var returnUrl = request.GetViewModelReturnUrl(request.HasFormContentType ? request.Form["returnUrl"].ToString() : null);
            return IsListInlineOrListCrud(returnUrl) || IsListInlineOrListCrud(request.GetUrlReferrer());
        }

        public static int? GetSupplierID(this HttpRequest request)
        {
            return GetQueryInt(request, "supplierID");
        }

        public static int? GetCategoryID(this HttpRequest request)
        {
            return GetQueryInt(request, "categoryID");
        }

        private static bool IsListInlineOrListCrud(string url)
        {
            var path = url?.Split('?')[0].TrimEnd('/');
            return path != null
                && (path.EndsWith("/Product/ListInline", StringComparison.OrdinalIgnoreCase)
                    || path.EndsWith("/Product/ListCrud", StringComparison.OrdinalIgnoreCase));
        }

        private static int? GetQueryInt(HttpRequest request, string key)
        {
            return int.TryParse(request.Query[key], out var value) ? value : null;
        }
    }
}
