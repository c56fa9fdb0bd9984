/*
 * These helpers build the product pages' view model, fetch a page of products, and finish a save.
 * BuildViewModel copies a stored product into the view model and, for ListForeach, loads one page
 * through GetList. GetList turns the grid's sort field and direction into the sort expression the
 * business layer takes. RedirectViewModel and ListInlineOrListCrudPost commit the unit of work's
 * held changes before they answer, so the Add and Update calls before them only queue work. Every
 * read goes through UnitOfWorkBuilder.Current, the unit of work of the request's asynchronous
 * flow.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EntityFwkApi.Context;
using EntityFwkApi.Domain;
using EntityFwkApi.Helpers;
using EntityFwkApi.Models;
using EntityFwkApi.ViewModels;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace EntityFwk.Controllers
{
    /// <summary>
    /// The product controller's helpers: the view model of each page, a page of products, and
    /// what follows a committed change.
    /// </summary>
    public partial class ProductController
    {
        /// <summary>
        /// Rows per ListForeach page; page 3 skips 10 * (3 - 1) = 20 rows and takes the next 10.
        /// </summary>
        public const int ListForeachPageSize = 10;

        private async Task<ProductViewModel> BuildViewModel(string action, string entity, string urlReferrer, int? id, CrudOperation operation)
        {
            var viewModel = new ProductViewModel { ActionName = action, Operation = operation, UrlReferrer = urlReferrer };

            // Without an id, as on Add or a list, the product fields keep their defaults; with an
            // id whose product is missing, only ProductID is set.
            if (id.HasValue)
            {
                viewModel.ProductID = id.Value;
                var product = await UnitOfWorkBuilder.Current.ProductBusinessLayer.SelectByPrimaryKeyAsync(id.Value);

                if (product != null)
                {
                    viewModel.ProductName = product.ProductName;
                    viewModel.SupplierID = product.SupplierID;
                    viewModel.CategoryID = product.CategoryID;
                    viewModel.QuantityPerUnit = product.QuantityPerUnit;
                    viewModel.UnitPrice = product.UnitPrice;
                    viewModel.UnitsInStock = product.UnitsInStock;
                    viewModel.UnitsOnOrder = product.UnitsOnOrder;
                    viewModel.ReorderLevel = product.ReorderLevel;
                    viewModel.Discontinued = product.Discontinued;
                }
            }

            if (action == "ListForeach")
            {
                // A missing, non-numeric, zero or negative page falls back to 1, so the skip is
                // never negative; "?page=0" reads as page 1.
                int page = int.TryParse(Request.Query["page"], out var number) && number > 0 ? number : 1;
                ViewBag.PageNumber = page;
                // Every filter is null, so the page covers all products, sorted by the ViewBag's
                // sort field and direction.
                viewModel.Products = await GetList(null, null, null, null, null, null, null, null, null, null, ViewBag.SortField, ViewBag.SortDirection, ListForeachPageSize, ListForeachPageSize * (page - 1), null);
            }

            // Both lists mark the item whose key equals the SupplierID or CategoryID set above as
            // selected.
            viewModel.FillSupplierDdl();
            viewModel.FillCategoryDdl();
            viewModel.FillReActionUrl(HttpContext);

            return viewModel;
        }

        /// <summary>
        /// A page of products through SelectSkipAndTakeDynamicWhereAsync, sorted by sidx and sord as
        /// ProductRepository reads them ("ProductName", "ProductName DESC"); an empty sidx sorts by
        /// the default.
        /// </summary>
        private async Task<List<Product>> GetList(int? productID, string productName, int? supplierID, int? categoryID, string quantityPerUnit, decimal? unitPrice, short? unitsInStock, short? unitsOnOrder, short? reorderLevel, bool? discontinued, string sidx, string sord, int rows, int skip, object last)
        {
            string sortByExpression = null;

            // sidx "UnitPrice" with sord "desc" in any case gives "UnitPrice DESC"; any other
            // sord, null included, gives "UnitPrice"; a blank sidx leaves null for the default
            // order.
            if (!string.IsNullOrWhiteSpace(sidx))
                sortByExpression = string.Equals(sord, "desc", StringComparison.OrdinalIgnoreCase) ? sidx + " DESC" : sidx;

            return await UnitOfWorkBuilder.Current.ProductBusinessLayer.SelectSkipAndTakeDynamicWhereAsync(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued, rows, skip, sortByExpression);
        }

        /// <summary>
        /// Commits the unit of work, leaves a Message as Unbound does, and redirects to the return
        /// URL when it is of this site, else to ListCrud.
        /// </summary>
        private IActionResult RedirectViewModel(UnitOfWork unitOfWork, ProductViewModel viewModel, CrudOperation operation, bool isForListInlineOrListCrud)
        {
            // Runs the queued changes first; if one throws, the exception leaves before any
            // message or redirect is set.
            unitOfWork.CommitChanges();

            string returnUrl = ViewBag.ReturnUrl;
            // A confirmation is asked only when a return URL exists and the request did not come
            // from ListInline or ListCrud.
            var isToConfirm = !isForListInlineOrListCrud && !string.IsNullOrWhiteSpace(returnUrl);

            // TempData can carry this Message object only because Program registers the Newtonsoft
            // serializer; UrlDecline sends the user back to the URL of this request.
            TempData["Message"] = isToConfirm
                ? new Message
                {
                    Title = GlobalizationHelper.GetGlobalResourceValue("Confirmation"),
                    Description = GlobalizationHelper.GetGlobalResourceValue("DoYouWishConfirmTheRecordProcessed"),
                    MessageLevel = MessageLevelType.Confirm,
                    ShowAnimated = false,
                    UrlAccept = returnUrl,
                    UrlDecline = UriHelper.GetEncodedUrl(HttpContext.Request)
                }
                : new Message
                {
                    Title = GlobalizationHelper.GetGlobalResourceValue("Successfully"),
                    Description = GlobalizationHelper.GetGlobalResourceValue("RecordProcessed"),
                    MessageLevel = MessageLevelType.Info,
                    ShowAnimated = true
                };

            // A blank return URL, or one that fails IsUrlOfThisSite, leads to ListCrud.
            if (string.IsNullOrWhiteSpace(returnUrl) || !IsUrlOfThisSite(returnUrl))
                return RedirectToAction("ListCrud", "Product");

            return Redirect(returnUrl);
        }

        /// <summary>
        /// Adds or updates the product that ListInline posts as JSON, and answers JSON.
        /// </summary>
        private async Task<IActionResult> ListInlineOrListCrudPost(string modelString, CrudOperation operation)
        {
            var product = JsonConvert.DeserializeObject<Product>(modelString);
            // Start puts a new unit of work in place of the current one, so only the change queued
            // below is committed here.
            var unitOfWork = UnitOfWorkBuilder.Start();

            // Only an update checks that the key exists; a missing key answers success false and
            // queues nothing.
            if (operation == CrudOperation.Update && !await unitOfWork.Products.IsFound(product.ProductID))
                return Json(new { success = false, message = GlobalizationHelper.GetGlobalResourceValue("RecordNotFound") });

            // Any operation other than Add is queued as an update.
            if (operation == CrudOperation.Add)
                await unitOfWork.Products.Add(product);
            else
                await unitOfWork.Products.Update(product);

            // Blocks until the queued insert or update is written; an exception there propagates
            // instead of returning JSON.
            unitOfWork.CommitChanges();

            return Json(new { success = true, message = GlobalizationHelper.GetGlobalResourceValue("RecordProcessed") });
        }
    }
}
