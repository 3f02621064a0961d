/*
 * Holds a product's name, description, cost unit and cost for editing, along with the lists of
 * cost units and templates offered to choose from.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Windows;
using ServiceContracts;
using GarteLio.GallevanDatabase;

namespace SSAdmin.ViewModel
{
    public class Product
    {
        string _name;
        string _description = null;
        string _costUnit = null;
        decimal _cost = 0m;

        /// <summary>
        /// Static, so one list is shared by every Product. AvailableTemplates returns this same
        /// list.
        /// </summary>
        public static List<Template> AvailableTemplates2 = new List<Template>();

        public Product(){ }

        /// <summary>
        /// A null vendor cost becomes 0. The unit always starts as "Square Inch", one of the
        /// CostUnitTypes.
        /// </summary>
        public Product(VendorProduct product)
        {
            this.Name = product.Name;
            this.CostUnit = "Square Inch";
            this.Cost = product.Cost.GetValueOrDefault();
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string CostUnit
        {
            get { return _costUnit; }
            set { _costUnit = value; }
        }



        public decimal Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }

        public List<string> CostUnitTypes
        {
            get
            {
                // A new list is built on each read, so changing the returned list affects nothing
                // else.
                return new List<string>()
                    { "Square Foot", "Per Inch", "Linear Foot" , "As Specified", "Square Inch"
                };
            }
        }

        public List<Template> AvailableTemplates { get { return AvailableTemplates2; } }
    }
}
