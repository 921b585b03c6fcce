/*
 * Runs the page through Plugin against a TestSite. The printed tree shows the loaded products. A
 * save click stores edits, additions and removals only once the form is in Edit mode. An
 * unreachable site ends as one line of script.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ria.Data;
using ValidationSystem.Web;
using Xunit;

namespace ValidationSystem.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Swaps Console.Out for a StringWriter while the action runs and returns what it wrote.
        /// </summary>
        private static string Console(Action action)
        {
            TextWriter console = System.Console.Out;
            StringWriter output = new StringWriter();
            System.Console.SetOut(output);
            action();
            System.Console.SetOut(console);
            return output.ToString();
        }

        [Fact]
        public void StartShowsThePageWithTheProducts()
        {
            using (new TestSite())
            {
                string page = Console(Plugin.Main);
                // MainPage has no name, hence the space before the newline; each level of the tree
                // adds two spaces.
                Assert.StartsWith("MainPage \n  StackPanel LayoutRoot\n    DataForm dfProducts (ReadOnly)\n      CategoryID=1, Discontinued=True, ProductID=24, ProductName=Guaraná Fantástica", page);
                Assert.EndsWith("ProductName=Côte de Blaye, QuantityPerUnit=12 - 75 cl bottles, ReorderLevel=15, SupplierID=18, UnitPrice=263.5, UnitsInStock=17, UnitsOnOrder=0\n    Button btnSaveChanges\n", page);
            }
        }

        [Fact]
        public void SaveStoresEditsAdditionsAndRemovalsOnlyInEditMode()
        {
            using (new TestSite())
            {
                Plugin plugin = Plugin.Start();
                MainPage page = (MainPage)plugin.Application.RootVisual;
                EntityList<Products> products = (EntityList<Products>)page.dfProducts.ItemsSource;
                products.First().UnitPrice = 5m;
                products.Remove(products.Last());
                Products added = new Products { ProductName = "Chai", SupplierID = 11, CategoryID = 1, QuantityPerUnit = "10 boxes x 20 bags", UnitPrice = 18m, UnitsInStock = 39 };
                products.Add(added);
                plugin.Click(page.btnSaveChanges);
                // The click in ReadOnly mode stored nothing, so three products still have a price
                // other than the edited 5.
                Assert.Equal(3, TestSite.Load().Products.Count(product => product.UnitPrice != 5m));
                page.dfProducts.Mode = DataFormMode.Edit;
                plugin.Click(page.btnSaveChanges);
                NorthwindContext reloaded = TestSite.Load();
                // Product 38 is gone, and the added product's ProductID was filled from the site's
                // answer to the save.
                Assert.Equal(new[] { 24, 25, added.ProductID }, reloaded.Products.Select(product => product.ProductID));
                Assert.Equal(5m, reloaded.Products.First().UnitPrice);
            }
        }

        [Fact]
        public void AnUnhandledErrorReachesThePageAsOneLineOfScript()
        {
            // The site is disposed before the page starts, so the page's first call to it is
            // refused.
            new TestSite().Dispose();
            // Plugin passes the refused connection to UnhandledException, and the printed script
            // is the whole output.
            Assert.Matches("^throw new Error\\(\"Unhandled Error in Silverlight Application Connection refused [^\n]*\"\\);\n$", Console(Plugin.Main));
        }
    }
}
