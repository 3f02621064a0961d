using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using GarteLio.GallevanDatabase;
using InventoryReceiver.ViewModel;
using JobManagement;
using ServiceContracts;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// The desktop database side: no SQL Server is here, so each job runs up to the server.
    /// </summary>
    public class DatabaseSideTests
    {
        // A made connection that points at this machine, where no server listens.
        static readonly Context.ConnectionParameters Made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1", Catalog = "GallevanMDF", Username = "sa", Password = "none" };

        static void Invoke(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);

        [Fact]
        public void TheContextTranslatesTheJobListAndACustomerSearchWithParameters()
        {
            using (Context db = new Context(Made.ConnectionString))
            {
                Assert.Contains("FROM [dbo].[Jobs]", db.GetCommand(db.Jobs.Select(job => new { job.JobID, job.ID })).CommandText);
                var search = db.GetCommand(db.Customers.Where(customer => customer.ContactInfo.ShipToLast.StartsWith("Smi")));
                Assert.Contains("[dbo].[ContactInfo]", search.CommandText);
                Assert.Equal("Smi%", search.Parameters.Cast<SqlParameter>().Single().Value);
            }
        }

        [Fact]
        public void ACreatedJobIsSentToTheServerAndItsFailureKeptForTheCaller()
        {
            var made = new MadeConnection();
            made.Db.Jobs.InsertOnSubmit(new Job { JobID = Guid.NewGuid(), ID = "J-1", Description = "Kitchen", CreationDate = DateTime.Today });
            Assert.True(made.Db.StandardizedSubmitChanges());
            Assert.StartsWith("INSERT INTO [dbo].[Jobs]", made.Sent.Single().CommandText);
            using (Context db = new Context(Made.ConnectionString + ";Connect Timeout=2"))
            {
                db.Jobs.InsertOnSubmit(new Job { JobID = Guid.NewGuid(), ID = "J-1", Description = "Kitchen", CreationDate = DateTime.Today });
                Assert.False(db.StandardizedSubmitChanges());
                Assert.NotNull(db.SQLResults);
            }
        }

        [Fact]
        public void SearchListsTheReadCustomersWhoseIDStartsWithTheTypedOne()
        {
            using (var form = new CustomerForm(CustomerForm.FromWhere.HomeScreen, new GarteLio.GallevanDatabase.ConnectionParameters(Made)))
            {
                Customer smith = new Customer { ID = "AB-1", ContactInfo = new ContactInfo { ShipToFirst = "Ann", ShipToLast = "Smith" }, Jobs = new List<Job> { new Job { ID = "J-1", Description = "Kitchen" } } };
                typeof(CustomerForm).GetField("cmdListOfCustomers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new List<Customer> { smith, new Customer { ID = "CD-2" }, new Customer() });
                form.CurrentCustomer = new Customer { ID = "ab" };
                Invoke(form, "SearchCustomersbutton_CheckedChanged", form, EventArgs.Empty);
                ListBox list = (ListBox)typeof(CustomerForm).GetField("CustomerListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(new[] { "Smith, Ann" }, list.Items.Cast<object>().Select(item => item.ToString()));
                // Picking the customer makes it current and lists its jobs.
                list.SelectedIndex = 0;
                Assert.Same(smith, form.CurrentCustomer);
                BindingSource jobs = (BindingSource)typeof(CustomerForm).GetField("jobBindingSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal("J-1", ((Job)jobs[0]).ID);
            }
        }

        [Fact]
        public void NewJobOkClosesWithTheTypedDescription()
        {
            using (var form = new NewJobForm { JobID = "J-7" })
            {
                ((TextBox)typeof(NewJobForm).GetField("tbJobDescription", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text = "Island";
                Invoke(form, "btnOK_Click", form, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("Island", form.Description);
            }
        }

        [Fact]
        public void RemoveRowTakesOnlyTheSelectedRowOffTheOrder()
        {
            var model = (InventoryReceiverViewModel)FormatterServices.GetUninitializedObject(typeof(InventoryReceiverViewModel));
            PurchaseOrderLineItemGroup a = new PurchaseOrderLineItemGroup("A", "Marble", new List<GarteLio.GallevanDatabase.PurchaseOrderLineItem>()), b = new PurchaseOrderLineItemGroup("B", "Quartz", new List<GarteLio.GallevanDatabase.PurchaseOrderLineItem>());
            model.POItems = new ObservableCollection<PurchaseOrderLineItemGroup> { a, b };
            model.RemoveRow();
            Assert.Equal(2, model.POItems.Count);
            model.SelectedPOGroup = b;
            model.RemoveRow();
            Assert.Equal(new[] { a }, model.POItems);
            Assert.Null(model.SelectedPOGroup);
        }

        [Fact]
        public void RolesListByTheirNamesInNameOrder()
        {
            var roles = new[] { "Sales", "admin", "Cutter" }.Select(name => new SSAdmin.DisplayedRole(new GetRolesResult { Name = name })).OrderBy(role => role);
            Assert.Equal(new[] { "admin", "Cutter", "Sales" }, roles.Select(role => role.ToString()));
        }
    }
}
