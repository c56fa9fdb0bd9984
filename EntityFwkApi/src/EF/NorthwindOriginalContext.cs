/*
 * Maps the Categories, Suppliers and Products tables with their keys, required names and length
 * limits, and seeds eight categories and four suppliers. UnitOfWorkBuilder.CreateContext builds
 * each instance with SQLite and a query tracking behavior of its own. A product refers to one
 * supplier and one category; a supplier lists its products, while a category holds no collection
 * of them. EnsureCreated at startup builds the schema and writes the seed rows from this model.
 */
using Microsoft.EntityFrameworkCore;

namespace EntityFwkApi.EF;

/// <summary>
/// The Entity Framework Core context over the Northwind Categories, Products and Suppliers tables.
/// The entities and their properties are internal, which EF's conventions don't pick up, so each
/// one is mapped here.
/// </summary>
public class NorthwindOriginalContext : DbContext
{
    /// <summary>
    /// The options bring the SQLite connection and the tracking behavior that CreateContext chose.
    /// </summary>
    public NorthwindOriginalContext(DbContextOptions<NorthwindOriginalContext> options) : base(options)
    {
    }

    /// <summary>
    /// Set&lt;T&gt;() hands back the context's set for the entity on each read, so these properties
    /// need no backing field.
    /// </summary>
    internal DbSet<Category> Categories => Set<Category>();

    internal DbSet<Product> Products => Set<Product>();

    internal DbSet<Supplier> Suppliers => Set<Supplier>();

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<Category>(entity =>
        {
            entity.ToTable("Categories");
            // An int key is generated on insert by EF's convention, so after the eight seeded rows
            // the next category gets key 9, as the tests expect.
            entity.HasKey(c => c.CategoryID);
            // SQLite does not enforce the length of a text column, so this limit only shapes the
            // column type.
            entity.Property(c => c.CategoryName).IsRequired().HasMaxLength(15);
            entity.Property(c => c.Description);
            // The eight Northwind categories, so that a first run has categories to choose from.
            entity.HasData(
                new { CategoryID = 1, CategoryName = "Beverages", Description = "Soft drinks, coffees, teas, beers, and ales" },
                new { CategoryID = 2, CategoryName = "Condiments", Description = "Sweet and savory sauces, relishes, spreads, and seasonings" },
                new { CategoryID = 3, CategoryName = "Confections", Description = "Desserts, candies, and sweet breads" },
                new { CategoryID = 4, CategoryName = "Dairy Products", Description = "Cheeses" },
                new { CategoryID = 5, CategoryName = "Grains/Cereals", Description = "Breads, crackers, pasta, and cereal" },
                new { CategoryID = 6, CategoryName = "Meat/Poultry", Description = "Prepared meats" },
                new { CategoryID = 7, CategoryName = "Produce", Description = "Dried fruit and bean curd" },
                new { CategoryID = 8, CategoryName = "Seafood", Description = "Seaweed and fish" });
        });

        // Suppliers follow the same pattern: a required company name and length limits on the
        // contact and address fields.
        modelBuilder.Entity<Supplier>(entity =>
        {
            entity.ToTable("Suppliers");
            entity.HasKey(s => s.SupplierID);
            entity.Property(s => s.CompanyName).IsRequired().HasMaxLength(40);
            entity.Property(s => s.ContactName).HasMaxLength(30);
            entity.Property(s => s.ContactTitle).HasMaxLength(30);
            entity.Property(s => s.Address).HasMaxLength(60);
            entity.Property(s => s.City).HasMaxLength(15);
            entity.Property(s => s.Region1).HasMaxLength(15);
            entity.Property(s => s.PostalCode).HasMaxLength(10);
            entity.Property(s => s.Country).HasMaxLength(15);
            entity.Property(s => s.Phone).HasMaxLength(24);
            entity.Property(s => s.Fax).HasMaxLength(24);
            // HomePage has no length limit.
            entity.Property(s => s.HomePage);
            // A few Northwind suppliers, so that a first run has suppliers to choose from.
            entity.HasData(
                new { SupplierID = 1, CompanyName = "Exotic Liquids", ContactName = "Charlotte Cooper", ContactTitle = "Purchasing Manager", Address = "49 Gilbert St.", City = "London", PostalCode = "EC1 4SD", Country = "UK", Phone = "(171) 555-2222" },
                new { SupplierID = 2, CompanyName = "New Orleans Cajun Delights", ContactName = "Shelley Burke", ContactTitle = "Order Administrator", Address = "P.O. Box 78934", City = "New Orleans", Region1 = "LA", PostalCode = "70117", Country = "USA", Phone = "(100) 555-4822" },
                new { SupplierID = 3, CompanyName = "Grandma Kelly's Homestead", ContactName = "Regina Murphy", ContactTitle = "Sales Representative", Address = "707 Oxford Rd.", City = "Ann Arbor", Region1 = "MI", PostalCode = "48104", Country = "USA", Phone = "(313) 555-5735", Fax = "(313) 555-3349" },
                new { SupplierID = 4, CompanyName = "Tokyo Traders", ContactName = "Yoshi Nagase", ContactTitle = "Marketing Manager", Address = "9-8 Sekimai Musashino-shi", City = "Tokyo", PostalCode = "100", Country = "Japan", Phone = "(03) 3555-5011" });
        });

        // This entity names its keys ProductId, SupplierId and CategoryId, unlike the ID spelling
        // of the other entities and of Models.Product.
        modelBuilder.Entity<Product>(entity =>
        {
            entity.ToTable("Products");
            entity.HasKey(p => p.ProductId);
            entity.Property(p => p.ProductName).IsRequired().HasMaxLength(40);
            entity.Property(p => p.SupplierId);
            entity.Property(p => p.CategoryId);
            entity.Property(p => p.QuantityPerUnit).HasMaxLength(20);
            // SQLite can neither ORDER BY nor compare a decimal column, so the price is stored as
            // a double.
            entity.Property(p => p.UnitPrice).HasConversion<double?>();
            entity.Property(p => p.UnitsInStock);
            entity.Property(p => p.UnitsOnOrder);
            entity.Property(p => p.ReorderLevel);
            entity.Property(p => p.Discontinued);
            // Each product points to one supplier through SupplierId, and the supplier's Products
            // collection is the other end of that link.
            entity.HasOne(p => p.Supplier).WithMany(s => s.Products).HasForeignKey(p => p.SupplierId);
            // WithMany() has no navigation, because EF.Category holds no collection of products.
            entity.HasOne(p => p.Category).WithMany().HasForeignKey(p => p.CategoryId);
        });
    }
}
