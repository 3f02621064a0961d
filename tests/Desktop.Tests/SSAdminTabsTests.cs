using System;
using System.Reflection;
using System.Windows.Forms;
using GarteLio;
using GarteLio.GallevanDatabase;
using SSAdmin;
using SSAdmin.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's screens on made data: the view filter type dialog and the company addresses.
    /// </summary>
    public class SSAdminTabsTests
    {
        [Fact]
        public void TheViewTypeDialogGivesTheCheckedTypeAndClosesOnOk()
        {
            using (var form = new ViewTypeForm())
            {
                Assert.Equal(SlabFilterView.FilterType.SlabManagement, form.FilterType);
                ((RadioButton)typeof(ViewTypeForm).GetField("publicRadioButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                Assert.Equal(SlabFilterView.FilterType.Inventory, form.FilterType);
                ((RadioButton)typeof(ViewTypeForm).GetField("systemRadioButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                Assert.Equal(SlabFilterView.FilterType.Internal, form.FilterType);
                typeof(ViewTypeForm).GetMethod("OKButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void AnAddressEditedInItsPanelReachesTheSelectedCompany()
        {
            var model = new CompanyAddressViewModel();
            var company = new CompanyAddress { ContactInfo = new ContactInfo { BillToCity = "Leeds", ShipToCity = "York" } };
            model.SelectedCompany = company;
            Assert.Equal("Leeds", model.BillTo.City);
            model.BillTo.City = "Hull";
            model.ShipTo.Plant = "North";
            Assert.Equal("Hull", company.ContactInfo.BillToCity);
            Assert.Equal("York", company.ContactInfo.ShipToCity);
            Assert.Equal("North", company.ShipToPlant);
        }

        [Fact]
        public void ContactDetailsCopyTheChosenSideAndCompareFieldByField()
        {
            var info = new ContactInfo { BillToFirst = "Ann", BillToLast = "Smith", ShipToFirst = "Bob", ShipToCity = "York" };
            var billing = new ContactDetails(info, true);
            Assert.Equal("Ann Smith", billing.FullName);
            Assert.Equal("York", new ContactDetails(info, false).City);
            Assert.True(billing.IsEqual(new ContactDetails(info, true)));
            Assert.False(billing.IsEqual(new ContactDetails(info, false)));
        }
    }
}
