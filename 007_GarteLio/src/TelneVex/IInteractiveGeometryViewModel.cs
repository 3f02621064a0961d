using System.Windows.Input;
using FenreLor;
using PririRen;

namespace TelneVex
{
    /// <summary>
    /// What a view binds on a view model of interactive geometry: the pick ray and flags of the
    /// interaction, and the commands that pick, clear the picks and take back the last one.
    /// </summary>
    public interface IInteractiveGeometryViewModel
    {
        BasicPickVector PickVector { get; set; }

        InteractionFlags CurrentInteractionFlags { get; set; }

        ICommand Pick { get; }

        ICommand ClearPicks { get; }

        ICommand Unpick { get; }
    }
}
