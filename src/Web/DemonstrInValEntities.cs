/*
 * Defines the EF Core context over one Products set and the product entity. Its data annotations
 * take effect only where code calls Validator, as NorthwindService.Submit does, because EF Core
 * does not check them on save. OnModelCreating seeds products 24, 25 and 38.
 */
namespace ValidationSystem.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using Microsoft.EntityFrameworkCore;

    /// <summary>
    /// The data model over the Northwind Products table, with a few of its rows.
    /// </summary>
    public class DemonstrInValEntities : DbContext
    {
        public DemonstrInValEntities(DbContextOptions<DemonstrInValEntities> options) : 
                base(options)
        {
        }

        public DbSet<Products> Products { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // HasData needs each row's key given explicitly, and these rows are written only when
            // the database is created, not on every start.
            modelBuilder.Entity<Products>().HasData(
                new Products { ProductID = 24, ProductName = "Guaraná Fantástica", SupplierID = 10, CategoryID = 1, QuantityPerUnit = "12 - 355 ml cans", UnitPrice = 4.5m, UnitsInStock = 20, UnitsOnOrder = 0, ReorderLevel = 0, Discontinued = true },
                new Products { ProductID = 25, ProductName = "NuNuCa Nuß-Nougat-Creme", SupplierID = 11, CategoryID = 3, QuantityPerUnit = "20 - 450 g glasses", UnitPrice = 14m, UnitsInStock = 76, UnitsOnOrder = 0, ReorderLevel = 30, Discontinued = false },
                new Products { ProductID = 38, ProductName = "Côte de Blaye", SupplierID = 18, CategoryID = 1, QuantityPerUnit = "12 - 75 cl bottles", UnitPrice = 263.5m, UnitsInStock = 17, UnitsOnOrder = 0, ReorderLevel = 15, Discontinued = false });
        }
    }

    /// <summary>
    /// A row of the Products table, with the data members and rules of the client's Products.
    /// </summary>
    public class Products
    {
        [Key()]
        public int ProductID { get; set; }

        /// <summary>
        /// Validator checks Required before any other attribute, so a null name reports only the
        /// Required message, and QueryCheck runs only on a name that is present.
        /// </summary>
        [CustomValidation(typeof(ProductNameValidator), "QueryCheck")]
        [Required(ErrorMessage="Lütfen ürün adını giriniz")]
        public string ProductName { get; set; }

        /// <summary>
        /// The attribute tests the number's text and needs the whole of it to match, so 10 passes
        /// while 123 and 5 fail.
        /// </summary>
        [RegularExpression("^\\d{2}")]
        [Required()]
        public Nullable<int> SupplierID { get; set; }

        [Required()]
        public Nullable<int> CategoryID { get; set; }

        [Required()]
        [StringLength(20, MinimumLength=3)]
        public string QuantityPerUnit { get; set; }

        /// <summary>
        /// The bounds are parsed as decimals and both are included: 300 passes, 300.01 and -0.4
        /// fail.
        /// </summary>
        [Range(typeof(decimal), "0", "300")]
        [Required()]
        public Nullable<decimal> UnitPrice { get; set; }

        [Range(0, 1000)]
        [Required()]
        public Nullable<short> UnitsInStock { get; set; }

        public Nullable<short> UnitsOnOrder { get; set; }

        public Nullable<short> ReorderLevel { get; set; }

        public bool Discontinued { get; set; }
    }
}
