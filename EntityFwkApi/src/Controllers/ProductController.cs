/*
 * Serves MVC actions for product records. Single-record add, update, details and unbound forms all
 * render the shared "Viewer" view. Many list pages only set ViewBag layout values and pick a view.
 * JSON endpoints page, sort and filter products for client-side grids. Write actions start a unit
 * of work with UnitOfWorkBuilder.Start, call its Products repository, and then either commit and
 * redirect themselves or pass the result to RedirectViewModel. Outcome messages reach the next
 * request through TempData["Message"], and grid endpoints turn page and rows into a skip count
 * before delegating the query to GetList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EntityFwk.Extensions;
using EntityFwkApi.Domain;
using EntityFwkApi.Domain.Wrappers;
using EntityFwkApi.Models;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using EntityFwkApi.ViewModels;
using EntityFwkApi.ViewModels.Filters.JqGrid;

namespace EntityFwk.Controllers
{
    public partial class ProductController : Controller
    {
        #region Public Action

        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Takes the explicit urlReferrer when supplied, otherwise the request's referrer, and
        /// keeps it in ViewBag so BuildViewModel and the view get the same value; the id argument
        /// is null because no record exists yet.
        /// </summary>
        public async Task<IActionResult> Add(string urlReferrer = null)
        {
            ViewBag.UrlReferrer = urlReferrer ?? Request.GetUrlReferrer();
            return View("Viewer", await BuildViewModel("Add", "Products", ViewBag.UrlReferrer, null, EntityFwkApi.Domain.CrudOperation.Add));
        }

        /// <summary>
        /// On a valid model, converts the view model to a Product, adds it through a fresh unit of
        /// work, and lets RedirectViewModel choose the response. On an invalid model, the supplier
        /// and category dropdown sources and the action URL are rebuilt before the form is shown
        /// again.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Add(ProductViewModel viewModel, string returnUrl)
        {
            // Resolved before validation so both the redirect path and the redisplayed form see
            // the same return URL.
            ViewBag.ReturnUrl = Request.GetViewModelReturnUrl(returnUrl);

            if (ModelState.IsValid)
            {
                // Read before any repository work; RedirectViewModel uses this flag to choose the
                // response shape for posts coming from the inline or ListCrud grids.
                var isForListInlineOrListCrud = Request.IsFromListInlineOrListCrud();

                var product = viewModel.ToDomain();
                var unitOfWork = EntityFwkApi.Context.UnitOfWorkBuilder.Start();

                await unitOfWork.Products.Add(product);

                return RedirectViewModel(unitOfWork, viewModel, EntityFwkApi.Domain.CrudOperation.Add, isForListInlineOrListCrud);
            }

            viewModel.FillSupplierDdl();
            viewModel.FillCategoryDdl();
            viewModel.FillReActionUrl(HttpContext);

            return View("Viewer", viewModel);
        }

        /// <summary>
        /// Same referrer fallback as Add, but passes the id so BuildViewModel loads the existing
        /// record for editing.
        /// </summary>
        public async Task<IActionResult> Update(int id, string urlReferrer = null)
        {
            ViewBag.UrlReferrer = urlReferrer ?? Request.GetUrlReferrer();
            return View("Viewer", await BuildViewModel("Update", "Products", ViewBag.UrlReferrer, id, EntityFwkApi.Domain.CrudOperation.Update));
        }

        /// <summary>
        /// The key used for the existence check and the update comes from the converted view
        /// model's ProductID; the route id parameter is not read in this body.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Update(int id, ProductViewModel viewModel, string returnUrl)
        {
            ViewBag.ReturnUrl = Request.GetViewModelReturnUrl(returnUrl);

            if (ModelState.IsValid)
            {
                var isForListInlineOrListCrud = Request.IsFromListInlineOrListCrud();
                var product = viewModel.ToDomain();
                var unitOfWork = EntityFwkApi.Context.UnitOfWorkBuilder.Start();

                // Checks that the key still exists before updating; a missing record takes the
                // warning path below instead of calling Update.
                if (await unitOfWork.Products.IsFound(product.ProductID))
                {
                    await unitOfWork.Products.Update(product);
                    return RedirectViewModel(unitOfWork, viewModel, EntityFwkApi.Domain.CrudOperation.Update, isForListInlineOrListCrud);
                }

                TempData["Message"] = new Message { Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("RecordNotFound"), MessageLevel = MessageLevelType.Warning, ShowAnimated = false };

                // ViewBag is dynamic; assigning the value to a typed string lets the checks below
                // compile as ordinary string calls.
                string returnUrlValue = ViewBag.ReturnUrl;

                // A return URL is followed only when it is nonblank and IsUrlOfThisSite accepts
                // it; any other value, such as an absolute URL on another host, falls back to the
                // ListCrud page.
                if (string.IsNullOrWhiteSpace(returnUrlValue) || !IsUrlOfThisSite(returnUrlValue))
                    return RedirectToAction("ListCrud", "Product");

                return Redirect(returnUrlValue);
            }

            viewModel.FillSupplierDdl();
            viewModel.FillCategoryDdl();
            viewModel.FillReActionUrl(HttpContext);

            return View("Viewer", viewModel);
        }

        /// <summary>
        /// Uses CrudOperation.None so the shared Viewer shows the record without an add or update
        /// action; unlike Add and Update, the referrer comes only from the argument and may be
        /// null.
        /// </summary>
        public async Task<IActionResult> Details(int id, string urlReferrer)
        {
            ViewBag.UrlReferrer = urlReferrer;
            return View("Viewer", await BuildViewModel("Details", "Products", ViewBag.UrlReferrer, id, EntityFwkApi.Domain.CrudOperation.None));
        }

        public IActionResult ListCrudRedirect()
        {
            return RedirectToAction("ListCrud", "Product");
        }

        public IActionResult ListReadOnly()
        {
            // List pages set this container CSS class in ViewBag for their layout.
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListReadOnly");
        }

        /// <summary>
        /// ErrorMessage is reset to null so a plain load of the page shows no error text.
        /// </summary>
        public async Task<IActionResult> ListCrud()
        {
            ViewBag.ContainerCssClass = "containerFull";
            ViewBag.UrlReferrer = Request.GetUrlReferrer();
            ViewBag.ErrorMessage = null;

            return View("ListCrud", await BuildViewModel("ListCrud", "Product", ViewBag.UrlReferrer, null, EntityFwkApi.Domain.CrudOperation.None));
        }

        /// <summary>
        /// Handles two kinds of submission from the same form. When inputSubmit is "Submit" and
        /// data is present, serializedData is treated as a semicolon-separated id list and
        /// DeleteMultiple's response is returned instead of this view. Otherwise serializedData is
        /// deserialized as a JSON list of Product and saved in one call, and the page is rebuilt
        /// from fresh data.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> ListCrud(string inputSubmit, string serializedData)
        {
            ViewBag.ContainerCssClass = "containerFull";
            ViewBag.UrlReferrer = Request.GetUrlReferrer();
            ViewBag.ErrorMessage = null;

            // The delete branch does not use this instance, because DeleteMultiple starts its own
            // unit of work.
            var unitOfWork = EntityFwkApi.Context.UnitOfWorkBuilder.Start();

            if (inputSubmit == "Submit" && !string.IsNullOrWhiteSpace(serializedData))
                return await DeleteMultiple(serializedData);

            // Save receives the whole deserialized list and runs only when model binding
            // succeeded.
            if (ModelState.IsValid)
                await unitOfWork.Products.Save(JsonConvert.DeserializeObject<List<Product>>(serializedData));

            // Errors is read from the same repository that ran Save, so any entries collected
            // there produce the generic error message.
            if (unitOfWork.Products.Errors.Any())
                ViewBag.ErrorMessage = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("SomeErrorsOcurredStandard");

            return View("ListCrud", await BuildViewModel("ListCrud", "Product", ViewBag.UrlReferrer, null, EntityFwkApi.Domain.CrudOperation.None));
        }

        public IActionResult ListTotals()
        {
            return View("ListTotals");
        }

        public async Task<IActionResult> ListSearch()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListSearch", await BuildViewModel("ListSearch", "Product", null, null, EntityFwkApi.Domain.CrudOperation.None));
        }

        public IActionResult ListScrollLoad()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListScrollLoad");
        }

        public async Task<IActionResult> ListInline()
        {
            ViewBag.ContainerCssClass = "containerFull";
            ViewBag.UrlReferrer = Request.GetUrlReferrer();
            ViewBag.ErrorMessage = null;

            return View("ListInline", await BuildViewModel("ListInline", "Product", ViewBag.UrlReferrer, null, EntityFwkApi.Domain.CrudOperation.None));
        }

        /// <summary>
        /// The body is bound as a raw JSON string; the add and update inline endpoints share
        /// ListInlineOrListCrudPost and differ only in the CrudOperation they pass.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> ListInlineAdd([FromBody]string modelString)
        {
            return await ListInlineOrListCrudPost(modelString, EntityFwkApi.Domain.CrudOperation.Add);
        }

        [HttpPost]
        public async Task<IActionResult> ListInlineUpdate([FromBody]string modelString)
        {
            return await ListInlineOrListCrudPost(modelString, EntityFwkApi.Domain.CrudOperation.Update);
        }

        /// <summary>
        /// When the grid sends no sort values, sorting defaults to ProductID ascending.
        /// </summary>
        public async Task<IActionResult> ListForeach(string sidx, string sord, int? page)
        {
            ViewBag.ContainerCssClass = "containerFull";

            ViewBag.SortField = sidx ?? "ProductID";
            ViewBag.SortDirection = sord ?? "asc";

            return View("ListForeach", await BuildViewModel("ListForeach", "Product", null, null, EntityFwkApi.Domain.CrudOperation.None));
        }

        public IActionResult ListMasterDetailGridBySupplierID()
        {
            return View("ListMasterDetailGridBySupplierID");
        }

        public IActionResult ListMasterDetailGridByCategoryID()
        {
            return View("ListMasterDetailGridByCategoryID");
        }

        public IActionResult ListMasterDetailSubGridBySupplierID()
        {
            return View("ListMasterDetailSubGridBySupplierID");
        }

        public IActionResult ListMasterDetailSubGridByCategoryID()
        {
            return View("ListMasterDetailSubGridByCategoryID");
        }

        public IActionResult ListMultipleDelete()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListMultipleDelete");
        }

        public IActionResult ListGroupedBySupplierID()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListGroupedBySupplierID");
        }

        public IActionResult ListGroupedByCategoryID()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListGroupedByCategoryID");
        }

        public IActionResult ListTotalsGroupedBySupplierID()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListTotalsGroupedBySupplierID");
        }

        public IActionResult ListTotalsGroupedByCategoryID()
        {
            ViewBag.ContainerCssClass = "containerFull";
            return View("ListTotalsGroupedByCategoryID");
        }

        /// <summary>
        /// The supplier id is read from the request and turned into its description, which the view
        /// reads from ViewBag.
        /// </summary>
        public async Task<IActionResult> ListBySupplierID()
        {
            var supplierID = Request.GetSupplierID();
            ViewBag.ContainerCssClass = "containerFull";
            ViewBag.SupplierDescription = await EntityFwkApi.Helpers.ViewModelFillHelper.GetDesciption("Product", "Supplier", "SupplierID", supplierID);

            return View("ListBySupplierID");
        }

        /// <summary>
        /// Same pattern as ListBySupplierID, applied to the category id and its description.
        /// </summary>
        public async Task<IActionResult> ListByCategoryID()
        {
            var categoryID = Request.GetCategoryID();
            ViewBag.ContainerCssClass = "containerFull";
            ViewBag.CategoryDescription = await EntityFwkApi.Helpers.ViewModelFillHelper.GetDesciption("Product", "Category", "CategoryID", categoryID);

            return View("ListByCategoryID");
        }

        /// <summary>
        /// CrudOperation.Unbound builds a form that is not tied to a stored record.
        /// </summary>
        public async Task<IActionResult> Unbound()
        {
            return View("Viewer", await BuildViewModel("Unbound", "Product", null, null, EntityFwkApi.Domain.CrudOperation.Unbound));
        }

        /// <summary>
        /// A valid post makes no repository call with the view model. It chooses a message, commits
        /// the current unit of work, and redirects back to the GET action. The message is an
        /// informational success when the post came from a list grid or no return URL is set;
        /// otherwise it is a confirmation whose accept link is the return URL and whose decline
        /// link is the current request URL.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Unbound(ProductViewModel viewModel, string returnUrl)
        {
            ViewBag.ReturnUrl = Request.GetViewModelReturnUrl(returnUrl);

            if (ModelState.IsValid)
            {
                #region Process
                Message message;
                var isForListInlineOrListCrud = Request.IsFromListInlineOrListCrud();
                if (isForListInlineOrListCrud)
                {
                    message = new Message
                    {
                        Title = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("Successfully"),
                        Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("RecordProcessed"),
                        MessageLevel = MessageLevelType.Info,
                        ShowAnimated = true
                    };
                }
                else if (string.IsNullOrWhiteSpace(ViewBag.ReturnUrl))
                {
                    message = new Message
                    {
                        Title = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("Successfully"),
                        Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("RecordProcessed"),
                        MessageLevel = MessageLevelType.Info,
                        ShowAnimated = true
                    };
                }
                else
                {
                    message = new Message
                    {
                        Title = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("Confirmation"),
                        Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("DoYouWishConfirmTheRecordProcessed"),
                        MessageLevel = MessageLevelType.Confirm,
                        ShowAnimated = false,
                        UrlAccept = ViewBag.ReturnUrl,
                        UrlDecline = UriHelper.GetEncodedUrl(HttpContext.Request)
                    };
                }

                // TempData carries the message across the redirect so the GET Unbound view can
                // display it.
                TempData["Message"] = message;
                // Uses Current rather than Start, so it commits whichever unit of work is already
                // active for this request.
                EntityFwkApi.Context.UnitOfWorkBuilder.Current.CommitChanges();

                return RedirectToAction("Unbound", "Product");
                #endregion
            }

            viewModel.FillSupplierDdl();
            viewModel.FillCategoryDdl();
            viewModel.FillReActionUrl(HttpContext);

            return View("Viewer", viewModel);
        }

        /// <summary>
        /// Reuses DeleteMultiple with a single id string; because that string has no ';', the
        /// response is a redirect to ListCrud rather than JSON.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Delete(int id)
        {
            return await DeleteMultiple(id.ToString());
        }

        /// <summary>
        /// ids is a semicolon-separated list, for example "3;7;12". Each entry is parsed and
        /// checked with IsFound before Delete is called. The first entry that fails to parse or is
        /// not found stops the loop, and in that case CommitChanges is not called and no success
        /// message is set.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteMultiple(string ids)
        {
            var isToContinue = true;
            var unitOfWork = EntityFwkApi.Context.UnitOfWorkBuilder.Start();

            if (!string.IsNullOrWhiteSpace(ids))
            {
                // Split keeps empty entries, so a trailing ';' as in "3;" yields an empty entry
                // that fails TryParse and stops the loop.
                var items = ids.Split(';');

                foreach (var item in items)
                {
                    if (int.TryParse(item, out int productId))
                    {
                        if (await unitOfWork.Products.IsFound(productId))
                        {
                            await unitOfWork.Products.Delete(productId);
                        }
                        else
                        {
                            isToContinue = false;
                            break;
                        }
                    }
                    else
                    {
                        isToContinue = false;
                        break;
                    }
                }

                if (isToContinue)
                {
                    unitOfWork.CommitChanges();

                    // The wording depends only on whether the raw string contains ';': "3;7" gives
                    // the plural RecordsDeleted, and "3" gives the singular RecordDeleted.
                    if (ids.Contains(';'))
                    {
                        TempData["Message"] = new Message
                        {
                            Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("RecordsDeleted"),
                            MessageLevel = MessageLevelType.Info,
                            ShowAnimated = true
                        };
                    }
                    else
                    {
                        TempData["Message"] = new Message
                        {
                            Description = EntityFwkApi.Helpers.GlobalizationHelper.GetGlobalResourceValue("RecordDeleted"),
                            MessageLevel = MessageLevelType.Info,
                            ShowAnimated = true
                        };
                    }
                }
            }

            // The ?? false covers null ids. Requests with several ids get JSON carrying the
            // ListCrud URL for client script to follow, while single or empty ids get an ordinary
            // redirect.
            if (ids?.Contains(';') ?? false)
                return Json(new { success = true, url = Url.Action("ListCrud") });

            return RedirectToAction("ListCrud");
        }

        #endregion

        #region Private Action

        /// <summary>
        /// This method returns the data to be rendered in the grid.
        /// It is called internally in the grid by ajax.
        /// </summary>
        /// <param name="sidx">Column to be sorted</param>
        /// <param name="sord">Sort direction</param>
        /// <param name="page">Current page</param>
        /// <param name="rows">Quantity of rows to be returned in the grid</param>
        /// <returns>JSON object of returned result</returns>
        public async Task<IActionResult> GridData(string sidx, string sord, int page, int rows)
        {
            // Converts the 1-based page into a row offset; for example, page 3 with 20 rows skips
            // 40 rows, and page 1 skips 0.
            var skip = rows * (page - 1);

            // The first ten nulls leave every field filter unset, so only sorting and paging
            // apply; the trailing null is passed through to GetList unchanged.
            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            // Every grid endpoint below returns this same shape, with DataCountByPage taken from
            // the returned list and PageSize and PageNumber echoed from the request.
            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// _search is the grid's flag for whether filtering is on and is parsed as a bool. When
        /// true, filters is converted by JqGridFilter.ConvertToModel, and each rule whose Field
        /// equals a Product property name sets the matching typed argument for GetList.
        /// </summary>
        public async Task<IActionResult> GridDataWithFilters(string _search, string nd, int rows, int page, string sidx, string sord, string filters = "")
        {
            int? productID = null, supplierID = null, categoryID = null;
            string productName = null, quantityPerUnit = null;
            decimal? unitPrice = null;
            short? unitsInStock = null, unitsOnOrder = null, reorderLevel = null;
            bool? discontinued = null;

            if (bool.Parse(_search))
            {
                foreach (var item in JqGridFilter.ConvertToModel(filters).Rules.ToList())
                {
                    // Rules for other fields are ignored, blank Data leaves that filter null, and
                    // if a field appears twice the later rule wins. Numbers and bools are parsed
                    // with the current culture, so "12.5" becomes 12.5m only where '.' is the
                    // decimal separator.
                    switch (item.Field)
                    {
                        case nameof(Product.ProductID): productID = string.IsNullOrWhiteSpace(item.Data) ? (int?)null : int.Parse(item.Data); break;
                        case nameof(Product.ProductName): productName = item.Data; break;
                        case nameof(Product.SupplierID): supplierID = string.IsNullOrWhiteSpace(item.Data) ? (int?)null : int.Parse(item.Data); break;
                        case nameof(Product.CategoryID): categoryID = string.IsNullOrWhiteSpace(item.Data) ? (int?)null : int.Parse(item.Data); break;
                        case nameof(Product.QuantityPerUnit): quantityPerUnit = item.Data; break;
                        case nameof(Product.UnitPrice): unitPrice = string.IsNullOrWhiteSpace(item.Data) ? (decimal?)null : decimal.Parse(item.Data); break;
                        case nameof(Product.UnitsInStock): unitsInStock = string.IsNullOrWhiteSpace(item.Data) ? (short?)null : short.Parse(item.Data); break;
                        case nameof(Product.UnitsOnOrder): unitsOnOrder = string.IsNullOrWhiteSpace(item.Data) ? (short?)null : short.Parse(item.Data); break;
                        case nameof(Product.ReorderLevel): reorderLevel = string.IsNullOrWhiteSpace(item.Data) ? (short?)null : short.Parse(item.Data); break;
                        case nameof(Product.Discontinued): discontinued = string.IsNullOrWhiteSpace(item.Data) ? (bool?)null : bool.Parse(item.Data); break;
                    }
                }
            }

            var skip = rows * (page - 1);
            var modelsForList = await GetList(productID, productName, supplierID, categoryID, quantityPerUnit, unitPrice, unitsInStock, unitsOnOrder, reorderLevel, discontinued, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Runs the same unfiltered, sorted and paged query as GridData.
        /// </summary>
        public async Task<IActionResult> GridDataWithTotals(string sidx, string sord, int page, int rows)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Runs the same query as GridData; the query does not group by supplier.
        /// </summary>
        public async Task<IActionResult> GridDataGroupedBySupplierID(string sidx, string sord, int page, int rows)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Runs the same query as GridData; the query does not group by category.
        /// </summary>
        public async Task<IActionResult> GridDataGroupedByCategoryID(string sidx, string sord, int page, int rows)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Runs the same unfiltered query as GridData.
        /// </summary>
        public async Task<IActionResult> GridDataTotalsGroupedBySupplierID(string sidx, string sord, int page, int rows)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Runs the same unfiltered query as GridData.
        /// </summary>
        public async Task<IActionResult> GridDataTotalsGroupedByCategoryID(string sidx, string sord, int page, int rows)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// supplierID goes in the third filter position, the slot the unfiltered endpoints leave
        /// null, to restrict the page to that supplier's products.
        /// </summary>
        public async Task<IActionResult> GridDataBySupplierID(string sidx, string sord, int page, int rows, int? supplierID)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, supplierID, null, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// categoryID goes in the fourth filter position to restrict the page to that category's
        /// products.
        /// </summary>
        public async Task<IActionResult> GridDataByCategoryID(string sidx, string sord, int page, int rows, int? categoryID)
        {
            var skip = rows * (page - 1);

            var modelsForList = await GetList(null, null, null, categoryID, null, null, null, null, null, null, sidx, sord, rows, skip, null);

            var jsonData = new ModelForJsonGrid<Product>
            {
                DataCountByPage = modelsForList.Count,
                PageSize = rows,
                PageNumber = page,
                Models = modelsForList.ToList()
            };

            return Json(jsonData);
        }

        /// <summary>
        /// Returns true for any URL that Url.IsLocalUrl accepts, such as "/Product/ListCrud".
        /// Otherwise the URL must parse as an absolute http or https URL whose host equals the
        /// current request's host, compared without regard to case; the port is not compared.
        /// </summary>
        private bool IsUrlOfThisSite(string url)
        {
            if (Url.IsLocalUrl(url))
                return true;

            return Uri.TryCreate(url, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Host.Host, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
    }
}
