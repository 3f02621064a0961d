using System;
using System.Reflection;
using System.Windows.Forms;
using GarteLio.GallevanDatabase;
using JobManagement;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    public class JobManagementCustomerTests
    {
        static T Field<T>(CustomerForm form, string name) => (T)typeof(CustomerForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        static void Click(Button button) => typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });

        [Fact]
        public void NewStartsABlankCustomerAndEditOpensThePickedOneForEditing()
        {
            var made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1", Catalog = "GallevanMDF" };
            using (var form = new CustomerForm(CustomerForm.FromWhere.HomeScreen, new ConnectionParameters(made)))
            {
                CustomerInfo details = Field<CustomerInfo>(form, "ctlCustomerInfo");
                details.ReadOnly = true;
                Click(Field<Button>(form, "NewCustomerButton"));
                Assert.NotEqual(Guid.Empty, form.CurrentCustomer.CustomerID);
                Assert.Null(form.CurrentCustomer.ID);
                Assert.False(details.ReadOnly);
                Assert.False(Field<Button>(form, "NewCustomerButton").Enabled);

                // Edit takes the customer picked in the list and unlocks its details.
                Customer picked = new Customer { ID = "AB-1" };
                details.ReadOnly = true;
                Field<ListBox>(form, "CustomerListBox").Items.Add(new CustomerForm.QueriedCustomer { Customer = picked });
                Field<ListBox>(form, "CustomerListBox").SelectedIndex = 0;
                form.CurrentCustomer = new Customer();
                Click(Field<Button>(form, "EditButton"));
                Assert.Same(picked, form.CurrentCustomer);
                Assert.False(details.ReadOnly);
            }
        }
    }
}
