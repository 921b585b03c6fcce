/*
 * Checks the client's products against a running TestSite. Setters refuse each broken rule and
 * keep the old value. A submit that breaks a rule is refused by both the client and the site, and
 * nothing is stored. A composed query loads only the matching products, and a reload keeps an
 * unsaved edit.
 */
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
        [Fact]
        public void EachRuleRefusesABrokenValueAndKeepsTheOldOne()
        {
            using (new TestSite())
            {
                Products product = TestSite.Load().Products.First();
                Assert.Equal("Lütfen ürün adını giriniz", Assert.Throws<ValidationException>(() => product.ProductName = null).Message);
                Assert.Equal("Tehlikeli kelimeler yer almakta", Assert.Throws<ValidationException>(() => product.ProductName = "Select *").Message);
                Assert.Throws<ValidationException>(() => product.QuantityPerUnit = "ab");
                // The pattern must match the whole text, and 123 has three digits.
                Assert.Throws<ValidationException>(() => product.SupplierID = 123);
                Assert.Throws<ValidationException>(() => product.UnitPrice = 300.01m);
                Assert.Throws<ValidationException>(() => product.UnitPrice = -0.4m);
                Assert.Throws<ValidationException>(() => product.UnitsInStock = 1001);
                Assert.Throws<ValidationException>(() => product.CategoryID = null);
                // Each refused set left product 24's seeded values in place, so setters validate
                // before they store.
                Assert.Equal(new object[] { "Guaraná Fantástica", 10, 4.5m, 1 }, new object[] { product.ProductName, product.SupplierID, product.UnitPrice, product.CategoryID });
                string changed = null;
                product.PropertyChanged += (sender, e) => changed = e.PropertyName;
                // Plain select is accepted where Select * was not, and an accepted set raises
                // PropertyChanged with the property's name.
                product.ProductName = "select";
                Assert.Equal("ProductName", changed);
            }
        }

        [Fact]
        public void InvalidChangesAreRefusedAndNothingIsStored()
        {
            using (new TestSite())
            {
                NorthwindContext context = TestSite.Load();
                Products edited = context.Products.First();
                edited.UnitPrice = 5m;
                context.Products.Add(new Products { CategoryID = 1 });
                // The added product lacks required values, so the client refuses the submit before
                // anything is sent.
                Assert.Throws<ValidationException>(() => context.SubmitChanges());

                // The same change set is sent by hand, past the client's checks, so the site's own
                // validation answers; its 400 text comes back as an InvalidOperationException.
                string changeSet = "[" + JsonSerializer.Serialize(new { operation = "Modified", entity = edited }, JsonSerializerOptions.Web) + ",{\"operation\":\"New\",\"entity\":{\"categoryID\":1}}]";
                HttpDomainClient client = new HttpDomainClient(new Uri(TestSite.Service, UriKind.Relative));
                Assert.Equal("Lütfen ürün adını giriniz", Assert.Throws<InvalidOperationException>(() => client.Submit(changeSet)).Message);
                // The price is still 4.5 because the site validates every entry before adding or
                // updating any, so the valid edit was not stored either.
                Assert.Equal(4.5m, TestSite.Load().Products.First().UnitPrice);
            }
        }

        [Fact]
        public void AComposedLoadLoadsOnlyTheMatchingProductsAndAReloadKeepsAnEdit()
        {
            using (TestSite site = new TestSite())
            {
                NorthwindContext context = new NorthwindContext(new HttpDomainClient(new Uri(site.Address + TestSite.Service)));
                // The prices are 4.5, 14 and 263.5: under 20 keeps 24 and 25, descending order
                // puts 14 first, and Take(1) leaves product 25.
                context.LoadProducts(NorthwindContext.ProductsQuery.Where(product => product.UnitPrice < 20m).OrderByDescending(product => product.UnitPrice).Take(1), null);
                Assert.Equal(25, context.Products.Single().ProductID);
                context.Products.First().ProductName = "NuNuCa";
                // Merge adds only products not already cached, so 25 keeps its unsaved name and
                // stays first, with 24 and 38 after it.
                context.LoadProducts(NorthwindContext.ProductsQuery, MergeOption.KeepCurrentValues, null);
                Assert.Equal(new[] { "NuNuCa", "Guaraná Fantástica", "Côte de Blaye" }, context.Products.Select(product => product.ProductName));
            }
        }
    }
}
