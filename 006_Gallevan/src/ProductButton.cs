namespace Gallevan
{
    using System.Windows.Forms;
    using RenveNex;
    using GarteLio;
    using PrideTra.Exceptions;

    /// <summary>
    ///     Button for .NET and System.Windows.Forms.MenuItems to display
    ///     dynamic types as buttons when Product is set by the given Product Constructor.
    /// </summary>
    public class ProductButton : Button
    {
        #region Private Fields

        private IProductCreator _pc = new MachineConfigFactory();

        #endregion Private Fields

        #region Public Properties

        /// <exception cref="SlabMachineException">Product property has not been set prior.</exception>
        public IProductCreator ProductCreator
        {
            set { this._pc = value; }

            // The field starts as a MachineConfigFactory, so this getter throws only after null
            // has been assigned.
            get => this._pc ?? throw new SlabMachineException("Product property has not been set prior.");
        }
        #endregion Public Properties
    }
}
