using GarteLio.GallevanDatabase;

namespace GarteLio
{
    /// <summary>
    /// Lets a product module reach the host for the database connection, preferences and reloading.
    /// </summary>
    public interface IProductCreatorManager
    {
        string GetConnectionString();

        void CloseProduct();

        void ReloadProduct(string filename, bool isLimited);

        /// <summary>
        /// Opens General by default; parameter is optional and may be null.
        /// </summary>
        void OpenPreferences(SelectedTab tab = SelectedTab.General, string parameter = null);

        /// <summary>
        /// Trigger the product manager to update the window title (if applicable).
        /// </summary>
        void UpdateTitle();

        /// <summary>
        /// Get details about the active database connection.
        /// </summary>
        ConnectionParameters GetConnection();
    }
}
