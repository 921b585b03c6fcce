/*
 * Shows the context's product list in the DataForm and saves edits. The list is bound before
 * LoadProducts runs, so loaded rows appear in the form when they arrive.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ria.Data;
using ValidationSystem.Web;

namespace ValidationSystem
{
    public partial class MainPage : UserControl
    {
        NorthwindContext context = null;

        public MainPage()
        {
            InitializeComponent();

            //Map the in-memory collection to the DataForm's ItemsSource
            context = new NorthwindContext();
             dfProducts.ItemsSource = context.Products;

            context.LoadProducts();
        }

        private void btnSaveChanges_Click(object sender, RoutedEventArgs e)
        {
            // Changes are submitted only while the form is in Edit mode; clicks in any other mode
            // do nothing.
            if (dfProducts.Mode == System.Windows.Controls.DataFormMode.Edit)
                context.SubmitChanges();
        }
    }
}
