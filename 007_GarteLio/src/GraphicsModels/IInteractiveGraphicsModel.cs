/*
 * An interactive graphics model that raises change notices and can be tested. It holds an
 * observable geometry list, the current interaction flags, a pick command, the geometry under the
 * hover, and the in-process geometry.
 */
using System.ComponentModel;
using System.Numerics;
using System.Windows;
using System.Windows.Input;
using Imaging;
using PririRen;
using FenreLor;
using ValtaVel;
using MeldaRen;
using FENDETOSecurity;
using PelleVio;
using QuantumBitDesigns.Core;

namespace GraphicsModels
{
    internal interface IInteractiveGraphicsModel :
        INotifyPropertyChanged,
        ITestableModel
    {
        ObservableList<IInteractiveGeometry> Geometry { get; set; }

        InteractionFlags CurrentInteractionFlags { get; set; }
        ICommand Pick { get; set; }
        ObservableList<IInteractiveGeometry> CurrentHover { get; set; }
        RenderedGeometry InProcessGeometry { get; set; }
    }
}
