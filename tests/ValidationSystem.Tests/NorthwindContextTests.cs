using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.Json;
using System.Windows.Ria.Data;
using ValidationSystem.Web;
using Xunit;

namespace ValidationSystem.Tests
{
    public class NorthwindContextTests
    {
        private const string Service = "DataService.axd/ValidationSystem-Web-NorthwindService/";

        private static NorthwindContext Load()
        {
            NorthwindContext context = new NorthwindContext();
            context.LoadProducts();
            return context;
        }

        [Fact]
        public void LoadProductsLoadsTheTableRows()
        {
            using (new TestSite())
            {
                NorthwindContext context = Load();
                Assert.Equal(new[] { 24, 25, 31, 38 }, context.Products.Select(product => product.ProductID));
                Assert.Equal("Côte de Blaye", context.Products.Last().ProductName);
            }
        }

        [Fact]
        public void EditingALoadedProductValidatesItAndNotifiesTheChange()
        {
            using (new TestSite())
            {
                Products product = Load().Products.First();
                Assert.Equal("Lütfen ürün adını giriniz", Assert.Throws<ValidationException>(() => product.ProductName = null).Message);
                Assert.Equal("Guaraná Fantástica", product.ProductName);
                string changed = null;
                product.PropertyChanged += (sender, e) => changed = e.PropertyName;
                product.UnitsInStock = 21;
                Assert.Equal("UnitsInStock", changed);
            }
        }

        [Fact]
        public void EachRuleRefusesABrokenValue()
        {
            Products product = new Products { ProductName = "select", SupplierID = 12, UnitPrice = 300m, CategoryID = 1 };
            Assert.Equal("Tehlikeli kelimeler yer almakta", Assert.Throws<ValidationException>(() => product.ProductName = "Select *").Message);
            Assert.Throws<ValidationException>(() => product.QuantityPerUnit = "ab");
            Assert.Throws<ValidationException>(() => product.SupplierID = 123);
            Assert.Throws<ValidationException>(() => product.UnitPrice = 300.01m);
            Assert.Throws<ValidationException>(() => product.UnitPrice = -0.4m);
            Assert.Throws<ValidationException>(() => product.UnitsInStock = 1001);
            Assert.Throws<ValidationException>(() => product.CategoryID = null);
            Assert.Equal(new object[] { "select", 12, 300m, 1 }, new object[] { product.ProductName, product.SupplierID, product.UnitPrice, product.CategoryID });
        }

        [Fact]
        public void SubmitChangesStoresEditsAdditionsAndRemovals()
        {
            using (new TestSite())
            {
                NorthwindContext context = Load();
                context.Products.First().UnitPrice = 5m;
                context.Products.Remove(context.Products.Last());
                Products added = new Products { ProductName = "Chai", SupplierID = 11, CategoryID = 1, QuantityPerUnit = "10 boxes x 20 bags", UnitPrice = 18m, UnitsInStock = 39 };
                context.Products.Add(added);
                context.SubmitChanges();
                Assert.NotEqual(0, added.ProductID);
                NorthwindContext reloaded = Load();
                Assert.Equal(new[] { 24, 25, 31, added.ProductID }, reloaded.Products.Select(product => product.ProductID));
                Assert.Equal(5m, reloaded.Products.First().UnitPrice);
            }
        }

        [Fact]
        public void InvalidChangesAreRefusedAndNothingIsStored()
        {
            using (new TestSite())
            {
                NorthwindContext context = Load();
                Products edited = context.Products.First();
                edited.UnitPrice = 5m;
                context.Products.Add(new Products { CategoryID = 1 });
                Assert.Throws<ValidationException>(() => context.SubmitChanges());

                string changeSet = JsonSerializer.Serialize(new object[] { new { operation = "Modified", entity = edited }, new { operation = "New", entity = new { supplierID = 11, categoryID = 1, quantityPerUnit = "10 boxes", unitPrice = 1, unitsInStock = 1 } } }, JsonSerializerOptions.Web);
                HttpDomainClient client = new HttpDomainClient(new Uri(Service, UriKind.Relative));
                Assert.Equal("Lütfen ürün adını giriniz", Assert.Throws<InvalidOperationException>(() => client.Submit(changeSet)).Message);
                Assert.Equal(4.5m, Load().Products.First().UnitPrice);
            }
        }

        [Fact]
        public void AComposedLoadLoadsOnlyTheMatchingProductsAndAReloadKeepsAnEdit()
        {
            using (TestSite site = new TestSite())
            {
                NorthwindContext context = new NorthwindContext(new HttpDomainClient(new Uri(site.Address + Service)));
                context.LoadProducts(NorthwindContext.ProductsQuery.Where(product => product.UnitPrice < 20m).OrderByDescending(product => product.UnitPrice).Take(2), null);
                Assert.Equal(new[] { 25, 31 }, context.Products.Select(product => product.ProductID));
                context.Products.First().ProductName = "NuNuCa";
                context.LoadProducts(NorthwindContext.ProductsQuery, MergeOption.KeepCurrentValues, null);
                Assert.Equal(new[] { "NuNuCa", "Gorgonzola Telino", "Guaraná Fantástica", "Côte de Blaye" }, context.Products.Select(product => product.ProductName));
            }
        }
    }
}
