using EntityFwkApi.Models;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;

#pragma warning disable CS1591, CS8603, CS8632
namespace EntityFwkApi.BusinessLayer
{
    public partial class ProductBusinessLayer : IProductBusinessLayer
    {
        #region "Select"

        /// <summary>
        /// Both queries filter on the same key, so a found product costs two round trips: AnyAsync
        /// first, then SingleAsync to load it. When no row matches, efProduct stays null and
        /// Models.Product is built from null. Its constructor must therefore accept a null entity,
        /// and callers get an object back rather than null.
        /// </summary>
        public async Task<Models.Product> SelectByPrimaryKeyAsync(Int32 productID)
        {
            //
            // Here is the the entity framework data context, a virtual representation of the database.
            // The context is able to sends SQL commands to, and get data back from, the database.
            // The EF table entities appear as properties of the data context.
            //
            // Note that the using statement calls Dispose on the data context when we are done with it.
            // Dispose closes the connection to the database, and is important to help ensure scalability.
            //
            EF.Product efProduct;

            using (EF.NORTHWNDContext dataContext = new())
            {
                //
                // Here we will prepare for efficient execution by creating an 
                // inner join between products and categories tables,
                // plus a left join between products and suppliers tables.
                IQueryable<EF.Product>? queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);

                //
                // The LINQ (above) will be executed.
                // The LINQ will prepare this SQL command for SQL server:
                //    SELECT * FROM Products
                //    INNER JOIN Categories ON Products.CategoryID = Categories.CategoryID
                //    LEFT OUTER JOIN Suppliers ON Products.SupplierID = Suppliers.SupplierID
                //    WHERE Products.ProductID = @productID
                //
                // Executing the SQL will produce a collection of EF.Product objects that contains
                // zero or one Product objects. Each of these Product objects will have nested 
                // within it the objects Category and (possibly) Supplier. We have specified this
                // via the Include method calls, above.
                //
                // The following is required by our coding standards which dictate that every
                // test of any program logic must define a condition and an action. The empty
                // action in this example indicates that nothing additional is needed in the 
                // case where SQL returns zero rows.
                //
                _ = await queryJoin
                    .Where(tbl => tbl.ProductID == productID)
                    .AnyAsync() switch
                    {
                        var ifTrueWeFoundRow when ifTrueWeFoundRow == true =>
                            // Return a reference to the found product to our caller.
                            efProduct = await queryJoin
                                .Where(tbl => tbl.ProductID == productID)
                                .SingleAsync(),
                        _ =>
                            // Comment above describes our standards based reason for this empty block.
                            efProduct = null
                    };
            }

            //
            // Before us now is either null, or a reference to a found product entitity.
            //
            return new Models.Product(efProduct);
        }

        /// <summary>
        /// Each comparer boxes the field and calls IComparable.CompareTo on objA's value. If objA's
        /// field is a nullable type holding no value, the boxed value is null and the call throws
        /// NullReferenceException. objB's value may be null, since CompareTo with a null argument
        /// is defined for the built-in types.
        /// </summary>
        static public Comparison<Models.Product> ByProductID =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.ProductID).CompareTo(objB.ProductID); };

        /// <summary>
        /// String comparison here goes through String.CompareTo, which is culture-sensitive. The
        /// order can differ from the database collation used by the sort switches below.
        /// </summary>
        static public Comparison<Models.Product> ByProductName =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.ProductName).CompareTo(objB.ProductName); };

        static public Comparison<Models.Product> BySupplierID =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.SupplierID).CompareTo(objB.SupplierID); };

        static public Comparison<Models.Product> ByCategoryID =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.CategoryID).CompareTo(objB.CategoryID); };

        static public Comparison<Models.Product> ByQuantityPerUnit =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.QuantityPerUnit).CompareTo(objB.QuantityPerUnit); };

        static public Comparison<Models.Product> ByUnitPrice =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.UnitPrice).CompareTo(objB.UnitPrice); };

        static public Comparison<Models.Product> ByUnitsInStock =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.UnitsInStock).CompareTo(objB.UnitsInStock); };

        static public Comparison<Models.Product> ByUnitsOnOrder =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.UnitsOnOrder).CompareTo(objB.UnitsOnOrder); };

        static public Comparison<Models.Product> ByReorderLevel =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.ReorderLevel).CompareTo(objB.ReorderLevel); };

        static public Comparison<Models.Product> ByDiscontinued =
                                                    delegate (Models.Product objA, Models.Product objB)
                                                    { return ((IComparable)objA.Discontinued).CompareTo(objB.Discontinued); };


        /// <summary>
        /// This counts all products with one COUNT query; an empty table gives 0.
        /// </summary>
        public async Task<Int32> GetRecordCountAsync()
        {
            Int32 iRecordCount;

            // Each call creates and disposes its own context, so no tracked entities or open
            // connection outlive the call.
            using (EF.NORTHWNDContext dataContext = new())
            {
                iRecordCount = await dataContext.Products.CountAsync();
            }

            return iRecordCount;
        }

        public async Task<Int32> GetRecordCountBySupplierIDAsync(Int32? supplierID)
        {
            Int32 iRecordCount;

            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the inner join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category);

                // Include does not change the number of rows counted, only what would be loaded.
                // With EF Core's default null semantics, a null supplierID counts the products
                // that have no supplier.
                iRecordCount = await queryJoin.Where(prod => prod.SupplierID == supplierID)
                                              .CountAsync();
            }

            return iRecordCount;
        }

        public async Task<Int32> GetRecordCountByCategoryIDAsync(Int32? categoryID)
        {
            Int32 iRecordCount;

            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the inner join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category);

                // A null categoryID counts products whose CategoryID is null, by the same null
                // semantics.
                iRecordCount = await queryJoin.Where(prod => prod.CategoryID == categoryID)
                                              .CountAsync();
            }

            return iRecordCount;
        }

        /// <summary>
        /// Every supplied filter is ANDed onto the query. A null value, or an empty string for the
        /// two text filters, leaves that column unfiltered, so all nulls count the whole table.
        /// Keep these filters identical to the list methods with the same parameters, or the counts
        /// will not match the paged rows.
        /// </summary>
        public async Task<Int32> GetRecordCountDynamicWhereAsync(Int32? productID,
                                                     String? productName,
                                                     Int32? supplierID,
                                                     Int32? categoryID,
                                                     String? quantityPerUnit,
                                                     Decimal? unitPrice,
                                                     Int16? unitsInStock,
                                                     Int16? unitsOnOrder,
                                                     Int16? reorderLevel,
                                                     Boolean? discontinued)
        {
            // Count the records.
            Int32 iRecordCount;

            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the inner join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category);

                // The filters below are added one by one onto this query. Nothing is sent to the
                // database until CountAsync.
                IQueryable<EF.Product> queryJoinDynamicWhere = queryJoin;

                #region "Dynamic WHERE clause"
                //
                // Dynamic WHERE clause.
                //
                if (productID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductID == productID);
                }

                if (String.IsNullOrEmpty(productName) == false)
                {
                    // ProductName is matched as a substring, so "ch" counts every name containing
                    // "ch". QuantityPerUnit below must match exactly.
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductName.Contains(productName));
                }

                if (supplierID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.SupplierID == supplierID);
                }

                if (categoryID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.CategoryID == categoryID);
                }

                if (String.IsNullOrEmpty(quantityPerUnit) == false)
                {
                    // This is an exact comparison, unlike the substring match used for
                    // ProductName.
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.QuantityPerUnit == quantityPerUnit);
                }

                if (unitPrice.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitPrice == unitPrice);
                }

                if (unitsInStock.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsInStock == unitsInStock);
                }

                if (unitsOnOrder.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsOnOrder == unitsOnOrder);
                }

                if (reorderLevel.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ReorderLevel == reorderLevel);
                }

                if (discontinued.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.Discontinued == discontinued);
                }

                #endregion

                // The count covers only rows meeting every supplied filter.
                iRecordCount = await queryJoinDynamicWhere.CountAsync();
            }

            return iRecordCount;
        }

        /// <summary>
        /// This returns one page of all products, ordered by sortByExpression, with Category and
        /// Supplier loaded.
        /// </summary>
        public async Task<List<Models.Product>> SelectSkipAndTakeAsync(Int32 rows, Int32 startRowIndex, String sortByExpression)
        {
            List<EF.Product> efProductCol;

            using (EF.NORTHWNDContext dataContext = new())
            {
                //
                // Here we will prepare for efficient execution by creating an 
                // inner join between products and categories tables,
                // plus a left join between products and suppliers tables.
                IQueryable<EF.Product>? queryJoinSkipTake = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);

                // Sorting must be applied before Skip and Take so that each page is a slice of a
                // fixed order. Any expression not listed, including a DESC with different spacing
                // or case, sorts by ProductID ascending.
                queryJoinSkipTake = sortByExpression switch
                {
                    "ProductID" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductName),
                    "SupplierID" => queryJoinSkipTake.OrderBy(tbl => tbl.SupplierID),
                    "SupplierID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.SupplierID),
                    "CategoryID" => queryJoinSkipTake.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoinSkipTake.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoinSkipTake.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoinSkipTake.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoinSkipTake.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoinSkipTake.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID)
                };

                // startRowIndex is a count of rows to skip, not a page number. For 12 rows per
                // page, page 3 needs startRowIndex 24 and returns rows 25 through 36. A start
                // beyond the last row gives an empty list.
                queryJoinSkipTake = queryJoinSkipTake
                    //
                    // Skip and Take will be added to the above SQL command.
                    //
                    // Skip and Take, when executed together, allow us to break up the database's data into
                    // subsets of entities. The statements below ask for the subset of data that starts on the
                    // second row (startRowIndex was specified as 1) and ask for the next 12 rows (rows was
                    // specified as 12 by the business layer caller).
                    // Equally important is that Skip and Take tell the database to send us back only rows 2 through 13,
                    // rather than all rows. In this way, our entity framework communication to the database is
                    // vastly more efficient.
                    .Skip(startRowIndex)
                    .Take(rows);

                //
                // The LINQ (above) will be executed.
                // The LINQ will prepare this SQL command for SQL server:
                //   select *
                //   from (SELECT p.*
                //      FROM Products p INNER JOIN 
                //           Categories c ON p.CategoryID = c.CategoryID LEFT OUTER JOIN 
                //           Suppliers s ON p.SupplierID = s.SupplierID
                //      ORDER BY ProductID
                //      OFFSET 1 ROWS
                //      FETCH NEXT 12 ROWS ONLY) as p;
                //
                // Executing the SQL will produce a collection of EF.Product objects that contains
                // from zero to 12 Product objects. Each of these Product objects will have nested 
                // within it the objects Category and (possibly) Supplier. We have specified this
                // via the Include method calls, above.
                //
                efProductCol = await queryJoinSkipTake.ToListAsync();
            }

            #region "Convert to business objects"

            // Conversion happens after the context is disposed, so only data already loaded by the
            // Include calls is available to the Models.Product constructor.
            var customSelectProductList = from efProduct in efProductCol
                                          select new Models.Product(efProduct);

            // Returned requested rows to our caller as a list of Product objects.
            return customSelectProductList.ToList();


            #endregion
        }

        /// <summary>
        /// This returns one page of the products whose SupplierID equals supplierID.
        /// </summary>
        public async Task<List<Models.Product>> SelectSkipAndTakeBySupplierIDAsync(Int32 rows,
                                                                                   Int32 startRowIndex,
                                                                                   String sortByExpression,
                                                                                   Int32? supplierID)
        {
            // Only Category is included here, so Supplier is not loaded on the returned entities.
            // Ordering by Supplier.CompanyName still translates, because EF joins Suppliers for
            // the ORDER BY.
            List<EF.Product> efProductCol;

            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the inner join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category);

                //
                // Here we will prepare for efficient execution by creating an 
                // inner join between products and categories tables,
                // plus a left join between products and suppliers tables.
                IQueryable<EF.Product>? queryJoinSkipTake = queryJoin.Where(prod => prod.SupplierID == supplierID);


                queryJoinSkipTake = sortByExpression switch
                {
                    "ProductID" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductName),
                    "CategoryID" => queryJoinSkipTake.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoinSkipTake.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoinSkipTake.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoinSkipTake.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoinSkipTake.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoinSkipTake.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID)
                };

                // Skip counts rows after the supplier filter, so startRowIndex refers to that
                // supplier's products only.
                queryJoinSkipTake = queryJoinSkipTake
                    //
                    // Skip and Take will be added to the above SQL command.
                    //
                    // Skip and Take, when executed together, allow us to break up the database's data into
                    // subsets of entities. The statements below ask for the subset of data that starts on the
                    // second row (startRowIndex was specified as 1) and ask for the next 12 rows (rows was
                    // specified as 12 by the business layer caller).
                    // Equally important is that Skip and Take tell the database to send us back only rows 2 through 13,
                    // rather than all rows. In this way, our entity framework communication to the database is
                    // vastly more efficient.
                    .Skip(startRowIndex)
                    .Take(rows);

                //
                // The LINQ (above) will be executed.
                // The LINQ will prepare this SQL command for SQL server:
                //   select *
                //   from(SELECT p.*
                //      FROM Products p INNER JOIN
                //           Categories c ON p.CategoryID = c.CategoryID
                //      WHERE p.SupplierID = 1
                //      ORDER BY ProductID
                //      OFFSET 1 ROWS
                //      FETCH NEXT 12 ROWS ONLY) as p;
                //
                // Executing the SQL will produce a collection of EF.Product objects that contains
                // zero or more Product objects. Each of these Product objects will have nested 
                // within it the objects Category and (possibly) Supplier. We have specified this
                // via the Include method calls, above.
                //
                efProductCol = await queryJoinSkipTake.ToListAsync();
            }

            #region "Convert to business objects"

            // Supplier was not included in this query, so the constructor receives entities whose
            // Supplier is not loaded.
            var customSelectProductList = from efProduct in efProductCol
                                          select new Models.Product(efProduct);

            // Return to our caller.
            return customSelectProductList.ToList();


            #endregion
        }

        /// <summary>
        /// This returns one page of the products whose CategoryID equals categoryID.
        /// </summary>
        public async Task<List<Models.Product>> SelectSkipAndTakeByCategoryIDAsync(Int32 rows,
                                                                                   Int32 startRowIndex,
                                                                                   String sortByExpression,
                                                                                   Int32? categoryID)
        {
            // Only Supplier is included in this query, so each returned entity's Category
            // navigation is not loaded. Sorting on Category.CategoryName still works because EF
            // adds the join to the SQL for the ORDER BY.
            List<EF.Product> efProductCol;

            using (EF.NORTHWNDContext dataContext = new())
            {
                //
                // Here we will prepare for efficient execution by creating an 
                // inner join between products and categories tables,
                // plus a left join between products and suppliers tables.
                IQueryable<EF.Product>? queryJoinSkipTake = dataContext.Products.Where(prod => prod.CategoryID == categoryID)
                    .Include(prod =>
                                prod.Supplier);

                queryJoinSkipTake = sortByExpression switch
                {
                    "ProductID" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductName),
                    "SupplierID" => queryJoinSkipTake.OrderBy(tbl => tbl.SupplierID),
                    "SupplierID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.SupplierID),
                    "CategoryID" => queryJoinSkipTake.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoinSkipTake.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoinSkipTake.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoinSkipTake.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoinSkipTake.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoinSkipTake.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID)
                };

                // Skip counts rows after the category filter, so startRowIndex refers to that
                // category's products only.
                queryJoinSkipTake = queryJoinSkipTake
                    //
                    // Skip and Take will be added to the above SQL command.
                    //
                    // Skip and Take, when executed together, allow us to break up the database's data into
                    // subsets of entities. The statements below ask for the subset of data that starts on the
                    // second row (startRowIndex was specified as 1) and ask for the next 12 rows (rows was
                    // specified as 12 by the business layer caller).
                    // Equally important is that Skip and Take tell the database to send us back only rows 2 through 13,
                    // rather than all rows. In this way, our entity framework communication to the database is
                    // vastly more efficient.
                    .Skip(startRowIndex)
                    .Take(rows);

                //
                // The LINQ (above) will be executed.
                // The LINQ will prepare this SQL command for SQL server:
                //   select *
                //   from (SELECT p.*
                //      FROM Products p LEFT OUTER JOIN 
                //           Suppliers s ON p.SupplierID = s.SupplierID
                //      WHERE p.CategoryID = 1
                //      ORDER BY ProductID
                //      OFFSET 1 ROWS
                //      FETCH NEXT 12 ROWS ONLY) as p;
                //
                // Executing the SQL will produce a collection of EF.Product objects that contains
                // from zero to 12 Product objects. Each of these Product objects will have nested 
                // within it the objects Category and (possibly) Supplier. We have specified this
                // via the Include method calls, above.
                //
                efProductCol = await queryJoinSkipTake.ToListAsync();
            }

            #region "Convert to business objects"

            // Category was not included in this query, so the constructor receives entities whose
            // Category is not loaded.
            var customSelectProductList = from efProduct in efProductCol
                                          select new Models.Product(efProduct);
            // Return to our caller.
            return customSelectProductList.ToList();

            #endregion
        }

        /// <summary>
        /// The filters here must stay the same as in GetRecordCountDynamicWhereAsync, because a
        /// pager pairs this page with that count.
        /// </summary>
        public async Task<List<Models.Product>> SelectSkipAndTakeDynamicWhereAsync(Int32? productID,
                                                                                   String? productName,
                                                                                   Int32? supplierID,
                                                                                   Int32? categoryID,
                                                                                   String? quantityPerUnit,
                                                                                   Decimal? unitPrice,
                                                                                   Int16? unitsInStock,
                                                                                   Int16? unitsOnOrder,
                                                                                   Int16? reorderLevel,
                                                                                   Boolean? discontinued,
                                                                                   Int32 rows,
                                                                                   Int32 startRowIndex,
                                                                                   String sortByExpression)
        {
            List<EF.Product> efProductCol;

            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category);

                // The same filter chain is used here as in the count method; no SQL runs until
                // ToListAsync.
                IQueryable<EF.Product> queryJoinDynamicWhere = queryJoin;

                #region "Dynamic WHERE clause"
                //
                // Dynamic WHERE clause.
                //
                if (productID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductID == productID);
                }

                if (String.IsNullOrEmpty(productName) == false)
                {
                    // Substring match, so an empty name is never passed through; IsNullOrEmpty
                    // above keeps it from matching every row.
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductName.Contains(productName));
                }

                if (supplierID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.SupplierID == supplierID);
                }

                if (categoryID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.CategoryID == categoryID);
                }

                if (String.IsNullOrEmpty(quantityPerUnit) == false)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.QuantityPerUnit == quantityPerUnit);
                }

                if (unitPrice.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitPrice == unitPrice);
                }

                if (unitsInStock.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsInStock == unitsInStock);
                }

                if (unitsOnOrder.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsOnOrder == unitsOnOrder);
                }

                if (reorderLevel.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ReorderLevel == reorderLevel);
                }

                if (discontinued.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.Discontinued == discontinued);
                }
                #endregion

                // Filtering is finished at this point; sorting and paging are applied to the
                // filtered query.
                IQueryable<EF.Product> queryJoinSkipTake = queryJoinDynamicWhere;


                // Ordering must come before Skip and Take. Without a fixed ORDER BY, the database
                // may return different rows for the same page on each call.
                queryJoinSkipTake = sortByExpression switch
                {
                    "ProductID" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoinSkipTake.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ProductName),
                    "SupplierID" => queryJoinSkipTake.OrderBy(tbl => tbl.SupplierID),
                    "SupplierID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.SupplierID),
                    "CategoryID" => queryJoinSkipTake.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoinSkipTake.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoinSkipTake.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoinSkipTake.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoinSkipTake.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoinSkipTake.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoinSkipTake.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoinSkipTake.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoinSkipTake.OrderBy(tbl => tbl.ProductID)
                };

                // Skip and Take apply after all filters and the sort, so startRowIndex is a
                // position within the filtered result.
                queryJoinSkipTake = queryJoinSkipTake
                    //
                    // Skip and Take will be added to the above SQL command.
                    //
                    // Skip and Take, when executed together, allow us to break up the database's data into
                    // subsets of entities. The statements below ask for the subset of data that starts on the
                    // second row (startRowIndex was specified as 1) and ask for the next 12 rows (rows was
                    // specified as 12 by the business layer caller).
                    // Equally important is that Skip and Take tell the database to send us back only rows 2 through 13,
                    // rather than all rows. In this way, our entity framework communication to the database is
                    // vastly more efficient.
                    .Skip(startRowIndex)
                    .Take(rows);

                //
                // The LINQ (above) will be executed.
                // The LINQ will prepare this SQL command for SQL server:
                //   select *
                //   from (SELECT p.*
                //      FROM Products p INNER JOIN
                //           Categories c ON p.CategoryID = c.CategoryID
                //      WHERE p.SupplierID = 1
                //      ORDER BY ProductID
                //      OFFSET 1 ROWS
                //      FETCH NEXT 12 ROWS ONLY) as p;
                //
                // Executing the SQL will produce a collection of EF.Product objects that contains
                // zero or more Product objects. Each of these Product objects will have nested 
                // within it the objects Category and (possibly) Supplier. We have specified this
                // via the Include method calls, above.
                //
                efProductCol = await queryJoinSkipTake.ToListAsync();
            }

            #region "Convert to business objects"

            var customSelectProductList = from efProduct in efProductCol
                                          select new Models.Product(efProduct);

            // Return to our caller.
            return customSelectProductList.ToList();

            #endregion
        }

        /// <summary>
        /// This loads every product with its Category and Supplier. No ORDER BY is sent, so the row
        /// order is whatever the database returns.
        /// </summary>
        public async Task<List<Models.Product>> SelectAllAsync()
        {
            // Some of our asynchronous code below only runs after this asynchronous method completes and returns
            // a result to store in this structure. We will declare storage for the Product entities, and immediately
            // set this reference to null to clear away that storage for new efProductCol results.
            List<EF.Product>? efProductCol;
            // Create a list of business objects that populate the products dropdownlist user control.
            //
            // EF: Same concept, different query strings, "Select" statement is in this method.
            using (EF.NORTHWNDContext dataContext = new())
            {
                //
                // Here we will prepare for efficient execution by creating an 
                // inner join between products and categories tables,
                // plus a left join between products and suppliers tables.
                IQueryable<EF.Product>? queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);

                // All rows are read in one query with both joins; conversion happens after the
                // context is disposed.
                efProductCol = await queryJoin.ToListAsync();
            }

            // The new empty list is replaced straight away by the converted results; an empty
            // table gives an empty list, not null.
            List<Models.Product> productCol = new();
            productCol = (from efProduct in efProductCol
                          select new Models.Product(efProduct)).ToList();

            return productCol;
        }

        /// <summary>
        /// This loads every product in the requested order; an unknown expression sorts by
        /// ProductID.
        /// </summary>
        public async Task<List<Models.Product>> SelectAllAsync(String sortByExpression)
        {
            // Some of our asynchronous code below only runs after this asynchronous method completes and returns
            // a result to store in this structure. We will declare storage for the Product entities, and immediately
            // set this reference to null to clear away that storage for new efProductCol results.
            List<EF.Product>? efProductCol;

            // Create a list of business objects that populate the products dropdownlist user control.
            //
            // EF: Same concept, different query strings, "Select" statement is in this method.
            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);


                // These cases must match the strings callers send, since any other value silently
                // sorts by ProductID.
                queryJoin = sortByExpression switch
                {
                    "ProductID" => queryJoin.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoin.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoin.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoin.OrderByDescending(tbl => tbl.ProductName),
                    "SupplierID" => queryJoin.OrderBy(tbl => tbl.SupplierID),
                    "SupplierID DESC" => queryJoin.OrderByDescending(tbl => tbl.SupplierID),
                    "CategoryID" => queryJoin.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoin.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoin.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoin.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoin.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoin.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoin.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoin.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoin.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoin.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoin.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoin.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoin.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoin.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoin.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoin.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoin.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoin.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoin.OrderBy(tbl => tbl.ProductID)
                };

                // The order set by the switch is kept through the conversion below.
                efProductCol = await queryJoin.ToListAsync();
            }

            // An empty table yields an empty list here.
            List<Models.Product> productCol = new();
            productCol = (from efProduct in efProductCol
                          select new Models.Product(efProduct)).ToList();

            return productCol;
        }

        /// <summary>
        /// This applies the same optional filters as the counting method and returns every match,
        /// unordered and unpaged.
        /// </summary>
        public async Task<List<Models.Product>> SelectAllDynamicWhereAsync(Int32? productID,
                                                                           String? productName,
                                                                           Int32? supplierID,
                                                                           Int32? categoryID,
                                                                           String? quantityPerUnit,
                                                                           Decimal? unitPrice,
                                                                           Int16? unitsInStock,
                                                                           Int16? unitsOnOrder,
                                                                           Int16? reorderLevel,
                                                                           Boolean? discontinued)
        {
            // Some of our asynchronous code below only runs after this asynchronous method completes and returns
            // a result to store in this structure. We will declare storage for the Product entities, and immediately
            // set this reference to null to clear away that storage for new efProductCol results.
            List<EF.Product>? efProductCol;

            // Create a list of business objects that populate the products dropdownlist user control.
            //
            // EF: Same concept, different query strings, "Select" statement is in this method.
            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);

                // Each supplied filter narrows this query further; none of them is evaluated in
                // memory.
                IQueryable<EF.Product> queryJoinDynamicWhere = queryJoin;

                #region "Dynamic WHERE clause"
                //
                // Dynamic WHERE clause.
                //
                if (productID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductID == productID);
                }

                if (String.IsNullOrEmpty(productName) == false)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductName.Contains(productName));
                }

                if (supplierID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.SupplierID == supplierID);
                }

                if (categoryID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.CategoryID == categoryID);
                }

                if (String.IsNullOrEmpty(quantityPerUnit) == false)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.QuantityPerUnit == quantityPerUnit);
                }

                if (unitPrice.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitPrice == unitPrice);
                }

                if (unitsInStock.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsInStock == unitsInStock);
                }

                if (unitsOnOrder.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsOnOrder == unitsOnOrder);
                }

                if (reorderLevel.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ReorderLevel == reorderLevel);
                }

                if (discontinued.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.Discontinued == discontinued);
                }
                #endregion

                // No ORDER BY is applied here, so callers that need a stable order must sort the
                // result themselves, for example with SortByExpressionAsync.
                efProductCol = await queryJoinDynamicWhere.ToListAsync();
            }

            // When no product meets the filters, an empty list is returned.
            List<Models.Product> productCol = new();
            productCol = (from efProduct in efProductCol
                          select new Models.Product(efProduct)).ToList();

            return productCol;
        }

        /// <summary>
        /// This is the same as the overload above, but sorted on the server by sortByExpression
        /// after filtering.
        /// </summary>
        public async Task<List<Models.Product>> SelectAllDynamicWhereAsync(Int32? productID,
                                                                           String? productName,
                                                                           Int32? supplierID,
                                                                           Int32? categoryID,
                                                                           String? quantityPerUnit,
                                                                           Decimal? unitPrice,
                                                                           Int16? unitsInStock,
                                                                           Int16? unitsOnOrder,
                                                                           Int16? reorderLevel,
                                                                           Boolean? discontinued,
                                                                           String sortByExpression)
        {
            // Some of our asynchronous code below only runs after this asynchronous method completes and returns
            // a result to store in this structure. We will declare storage for the Product entities, and immediately
            // set this reference to null to clear away that storage for new efProductCol results.
            List<EF.Product>? efProductCol;

            // Create a list of business objects that populate the products dropdownlist user control.
            //
            // EF: Same concept, different query strings, "Select" statement is in this method.
            using (EF.NORTHWNDContext dataContext = new())
            {
                // Define the join.
                IQueryable<EF.Product> queryJoin = dataContext.Products
                    .Include(prod =>
                                prod.Category)
                    .Include(prod =>
                                prod.Supplier);

                // The filters are added first so that the sort below orders only the matching
                // rows.
                IQueryable<EF.Product> queryJoinDynamicWhere = queryJoin;

                #region "Dynamic WHERE clause"
                //
                // Dynamic WHERE clause.
                //
                if (productID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductID == productID);
                }

                if (String.IsNullOrEmpty(productName) == false)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ProductName.Contains(productName));
                }

                if (supplierID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.SupplierID == supplierID);
                }

                if (categoryID.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.CategoryID == categoryID);
                }

                if (String.IsNullOrEmpty(quantityPerUnit) == false)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.QuantityPerUnit == quantityPerUnit);
                }

                if (unitPrice.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitPrice == unitPrice);
                }

                if (unitsInStock.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsInStock == unitsInStock);
                }

                if (unitsOnOrder.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.UnitsOnOrder == unitsOnOrder);
                }

                if (reorderLevel.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.ReorderLevel == reorderLevel);
                }

                if (discontinued.HasValue == true)
                {
                    queryJoinDynamicWhere = queryJoinDynamicWhere.Where(prod => prod.Discontinued == discontinued);
                }

                #endregion

                // Sorting follows filtering so that only matching rows are ordered. An unknown
                // expression sorts by ProductID ascending.
                queryJoinDynamicWhere = sortByExpression switch
                {
                    "ProductID" => queryJoinDynamicWhere.OrderBy(tbl => tbl.ProductID),
                    "ProductID DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.ProductID),
                    "ProductName" => queryJoinDynamicWhere.OrderBy(tbl => tbl.ProductName),
                    "ProductName DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.ProductName),
                    "SupplierID" => queryJoinDynamicWhere.OrderBy(tbl => tbl.SupplierID),
                    "SupplierID DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.SupplierID),
                    "CategoryID" => queryJoinDynamicWhere.OrderBy(tbl => tbl.CategoryID),
                    "CategoryID DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.CategoryID),
                    "QuantityPerUnit" => queryJoinDynamicWhere.OrderBy(tbl => tbl.QuantityPerUnit),
                    "QuantityPerUnit DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.QuantityPerUnit),
                    "UnitPrice" => queryJoinDynamicWhere.OrderBy(tbl => tbl.UnitPrice),
                    "UnitPrice DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.UnitPrice),
                    "UnitsInStock" => queryJoinDynamicWhere.OrderBy(tbl => tbl.UnitsInStock),
                    "UnitsInStock DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.UnitsInStock),
                    "UnitsOnOrder" => queryJoinDynamicWhere.OrderBy(tbl => tbl.UnitsOnOrder),
                    "UnitsOnOrder DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.UnitsOnOrder),
                    "ReorderLevel" => queryJoinDynamicWhere.OrderBy(tbl => tbl.ReorderLevel),
                    "ReorderLevel DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.ReorderLevel),
                    "Discontinued" => queryJoinDynamicWhere.OrderBy(tbl => tbl.Discontinued),
                    "Discontinued DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.Discontinued),
                    "Category.CategoryName" => queryJoinDynamicWhere.OrderBy(tbl => tbl.Category.CategoryName),
                    "Category.CategoryName DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.Category.CategoryName),
                    "Supplier.CompanyName" => queryJoinDynamicWhere.OrderBy(tbl => tbl.Supplier.CompanyName),
                    "Supplier.CompanyName DESC" => queryJoinDynamicWhere.OrderByDescending(tbl => tbl.Supplier.CompanyName),
                    _ => queryJoinDynamicWhere.OrderBy(tbl => tbl.ProductID)
                };

                // The sorted, filtered rows are read in a single query.
                efProductCol = await queryJoinDynamicWhere.ToListAsync();
            }

            // When no product meets the filters, an empty list is returned.
            List<Models.Product> productCol = new();
            productCol = (from efProduct in efProductCol
                          select new Models.Product(efProduct)).ToList();

            return productCol;
        }

        /// <summary>
        /// This fills the drop-down list. Only ProductID and ProductName are set on each returned
        /// object; every other property keeps the default Models.Product gives it, and Category and
        /// Supplier are not filled in.
        /// </summary>
        public async Task<List<Models.Product>> SelectProductDropDownListDataAsync()
        {
            // Create a list of business objects that populate the products dropdownlist user control.
            //
            // We could invoke the above SelectAll() method,
            // but instead use the Select method shown below to return fewer columns (ProductID & ProductName).
            // Note that Select method is part of the LINQ capability offered by C# language.
            //
            List<Models.Product>? productCol;

            using (EF.NORTHWNDContext dataContext = new())
            {
                IQueryable<EF.Product>? queryJoin = dataContext.Products;

                // ToListAsync runs before the projection, so the projection to ID and name happens
                // in memory after the rows are read.
                var selectionCol = from efProduct in await queryJoin.ToListAsync()
                                   select new
                                   {
                                       ProductID = efProduct.ProductID,
                                       ProductName = efProduct.ProductName
                                   };

                // The objects are built with the parameterless constructor, not the one taking an
                // entity. Any mapping that constructor does is not applied here.
                productCol = (from ourProduct in selectionCol.ToList()
                              select new Models.Product
                              {
                                  ProductID = ourProduct.ProductID,
                                  ProductName = ourProduct.ProductName
                              }).ToList();
            }

            return productCol;
        }

        /// <summary>
        /// This sorts in memory with LINQ to Objects and nothing in it is awaited, so it finishes
        /// synchronously. The caller's list is not reordered; a new sorted list is returned.
        /// OrderBy is stable, so rows with equal keys keep their incoming order.
        /// </summary>
        public async Task<List<Models.Product>> SortByExpressionAsync(List<Models.Product> objProductsList, String sortExpression)
        {
            #region Conditional assignments.

            // Ordering here uses .NET default comparers, not the database collation. Strings may
            // order differently than the server-side sorts in the paging methods.
            objProductsList = sortExpression switch
            {
                "ProductID" => objProductsList.OrderBy(prod => prod.ProductID).ToList(),
                "ProductID DESC" => objProductsList.OrderByDescending(prod => prod.ProductID).ToList(),
                "ProductName" => objProductsList.OrderBy(prod => prod.ProductName).ToList(),
                "ProductName DESC" => objProductsList.OrderByDescending(prod => prod.ProductName).ToList(),
                "SupplierID" => objProductsList.OrderBy(prod => prod.SupplierID).ToList(),
                "SupplierID DESC" => objProductsList.OrderByDescending(prod => prod.SupplierID).ToList(),
                "CategoryID" => objProductsList.OrderBy(prod => prod.CategoryID).ToList(),
                "CategoryID DESC" => objProductsList.OrderByDescending(prod => prod.CategoryID).ToList(),
                "QuantityPerUnit" => objProductsList.OrderBy(prod => prod.QuantityPerUnit).ToList(),
                "QuantityPerUnit DESC" => objProductsList.OrderByDescending(prod => prod.QuantityPerUnit).ToList(),
                "UnitPrice" => objProductsList.OrderBy(prod => prod.UnitPrice).ToList(),
                "UnitPrice DESC" => objProductsList.OrderByDescending(prod => prod.UnitPrice).ToList(),
                "UnitsInStock" => objProductsList.OrderBy(prod => prod.UnitsInStock).ToList(),
                "UnitsInStock DESC" => objProductsList.OrderByDescending(prod => prod.UnitsInStock).ToList(),
                "UnitsOnOrder" => objProductsList.OrderBy(prod => prod.UnitsOnOrder).ToList(),
                "UnitsOnOrder DESC" => objProductsList.OrderByDescending(prod => prod.UnitsOnOrder).ToList(),
                "ReorderLevel" => objProductsList.OrderBy(prod => prod.ReorderLevel).ToList(),
                "ReorderLevel DESC" => objProductsList.OrderByDescending(prod => prod.ReorderLevel).ToList(),
                "Discontinued" => objProductsList.OrderBy(prod => prod.Discontinued).ToList(),
                "Discontinued DESC" => objProductsList.OrderByDescending(prod => prod.Discontinued).ToList(),
                "Category.CategoryName" => objProductsList.OrderBy(prod => prod.Category.CategoryName).ToList(),
                "Category.CategoryName DESC" => objProductsList.OrderByDescending(prod => prod.Category.CategoryName).ToList(),
                "Supplier.CompanyName" => objProductsList.OrderBy(prod => prod.Supplier.CompanyName).ToList(),
                "Supplier.CompanyName DESC" => objProductsList.OrderByDescending(prod => prod.Supplier.CompanyName).ToList(),
                _ => objProductsList.OrderBy(prod => prod.ProductID).ToList()
            };
            #endregion

            return objProductsList;
        }

        #endregion

        #region "Insert, Update, Delete"

        /// <summary>
        /// This adds one product and returns its key as saved by the database.
        /// </summary>
        public async Task<Int32> InsertAsync(Models.Product objProduct)
        {
            // ProductID is copied from the caller as it stands. Any other column the caller left
            // unset is written as whatever default Models.Product holds.
            EF.Product newEFProduct = new()
            {
                ProductID = objProduct.ProductID,
                ProductName = objProduct.ProductName,
                SupplierID = objProduct.SupplierID,
                CategoryID = objProduct.CategoryID,
                QuantityPerUnit = objProduct.QuantityPerUnit,
                UnitPrice = objProduct.UnitPrice,
                UnitsInStock = objProduct.UnitsInStock,
                UnitsOnOrder = objProduct.UnitsOnOrder,
                ReorderLevel = objProduct.ReorderLevel,
                Discontinued = objProduct.Discontinued
            };

            using (EF.NORTHWNDContext dataContext = new())
            {
                try
                {
                    dataContext.Products.Add(newEFProduct);

                    // After SaveChangesAsync, EF writes any store-generated key back into
                    // newEFProduct. That is why the ID is read from the entity afterwards, not
                    // from objProduct.
                    await dataContext.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    // A failed insert surfaces as a plain Exception carrying only the provider
                    // message. The caller's objProduct.ProductID is left unchanged in that case.
                    throw new Exception($"Insert() member function failed. Database Provider Error: {ex.Message}");
                }
            }

            // The caller's object is updated in place with the saved key and the same value is
            // returned, so either can be used afterwards.
            objProduct.ProductID = newEFProduct.ProductID;

            return newEFProduct.ProductID;
        }

        /// <summary>
        /// This overwrites every non-key column of one existing product with the values in
        /// objProduct.
        /// </summary>
        public async Task UpdateAsync(Models.Product objProduct)
        {
            using (EF.NORTHWNDContext dataContext = new())
            {
                // The product must already exist. A missing ID makes SingleAsync throw
                // InvalidOperationException outside the try block, so it reaches the caller
                // unwrapped.
                EF.Product efProduct = await dataContext.Products.SingleAsync(tbl => tbl.ProductID == objProduct.ProductID);

                //
                // Replace only the portion of the entity that the caller indicated should change.
                //
                efProduct.ProductName = objProduct.ProductName;
                // ProductID is never assigned because it is the key that located the row. Every
                // other column is overwritten with the caller's value, including nulls. Change
                // tracking then sends only the columns whose values actually differ.
                efProduct.SupplierID = objProduct.SupplierID;
                efProduct.CategoryID = objProduct.CategoryID;
                efProduct.QuantityPerUnit = objProduct.QuantityPerUnit;
                efProduct.UnitPrice = objProduct.UnitPrice;
                efProduct.UnitsInStock = objProduct.UnitsInStock;
                efProduct.UnitsOnOrder = objProduct.UnitsOnOrder;
                efProduct.ReorderLevel = objProduct.ReorderLevel;
                efProduct.Discontinued = objProduct.Discontinued;

                try
                {
                    //
                    // Save our data changes to the underlying database.
                    //
                    _ = await dataContext.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    // The wrapper keeps only ex.Message, so constraint or concurrency details
                    // reach the caller as text in a plain Exception.
                    throw new Exception($"Update() member function failed. Database Provider Error: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// This removes one product by key. The ID must exist, or SingleAsync throws.
        /// </summary>
        public async Task DeleteAsync(Int32 productID)
        {
            using (EF.NORTHWNDContext dataContext = new())
            {
                // When no product has this ID, SingleAsync throws InvalidOperationException here,
                // before the try block, so that case is not wrapped.
                EF.Product efProduct = await dataContext.Products.SingleAsync(tbl => tbl.ProductID == productID);

                try
                {
                    //
                    // Save our data changes to the underlying database.
                    //
                    _ = dataContext.Products.Remove(efProduct);

                    _ = await dataContext.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    // Only the provider message text survives in the new Exception; callers have
                    // to match on Exception, not on the provider's exception type.
                    throw new Exception($"Delete() member function failed. Database Provider Error: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// This removes each listed product in turn, saving after each one.
        /// </summary>
        public async Task DeleteMultipleAsync(List<Int32> productIDList)
        {
            using (EF.NORTHWNDContext dataContext = new())
            {
                // Each product is looked up, removed and saved on its own, so every iteration is a
                // separate SaveChangesAsync. If one fails, the deletions already saved stay
                // committed and the rest of the list is not processed. A duplicate ID finds no row
                // on its second pass, so SingleAsync throws. An empty list does nothing.
                foreach (Int32 productID in productIDList)
                {
                    // SingleAsync is outside the try block. A missing ID throws
                    // InvalidOperationException directly, without the "Delete() member function
                    // failed" wrapper.
                    EF.Product efProduct = await dataContext.Products.Where(tbl => tbl.ProductID == productID).SingleAsync();

                    try
                    {
                        //
                        // Save our data changes to the underlying database.
                        //
                        _ = dataContext.Products.Remove(efProduct);

                        _ = await dataContext.SaveChangesAsync();
                    }
                    catch (Exception ex)
                    {
                        // The wrapper carries only ex.Message, so callers see a plain Exception
                        // whose text names Delete().
                        throw new Exception($"Delete() member function failed. Database Provider Error: {ex.Message}");
                    }
                }
            }
        }
        #endregion

        #region IExample business layer method

        //
        // For my curiosity and testing at home..how to use our interface IExample outside our inheritance.
        //
        String IProductBusinessLayer.JustAnExampleBusinessLayerMethod()
        {
            // The explicit interface member forwards to a method defined elsewhere in this partial
            // class, so it is reachable only through an IProductBusinessLayer reference.
            return this.JustAnExampleBusinessLayerMethodInHerePlease();
        }
        #endregion
    }
}
