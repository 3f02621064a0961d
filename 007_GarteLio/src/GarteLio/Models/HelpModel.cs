/*
 * Holds bindable help text whose changes notify bound views.
 */
using Prism.Mvvm;

namespace GarteLio.Models
{
    public class HelpModel : BindableBase
    {
        private string _help;
        public string Help { get => _help; set => SetProperty(ref _help, value); }
    }
}
