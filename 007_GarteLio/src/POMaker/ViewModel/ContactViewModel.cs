using Prism.Mvvm;

namespace POMaker.ViewModel
{
    /// <summary>
    /// A contact a purchase order is billed to, shipped to or bought from.
    /// </summary>
    public class ContactViewModel : BindableBase
    {
    }
}
