using System;
using System.Windows.Input;
using Microsoft.Win32;
using GarteLio.Status.Observers;
using GarteLio.EngineModels;
using GarteLio.Status;
using GarteLio.State;
using GarteLio.Utility;
using GarteLio.Controllers.Devices;
using GarteLio.Calibration;
using GarteLio.Controllers.Devices.Verifiers;
using Imaging;
using GarteLio.Printing.PrintProcess;
using PririRen.BoundingAreas;
using SlimDX.Direct3D9;
using ClasslibCPP;
using GarviZo;
using System.Windows.Forms;
using GarteLio.UI.Modern.Controls;
using GarviZo.Unit;
using GarteLio.Printing;
using GarteLio.Controllers.Data.Devices.Verifiers;
using GarteLio.Controllers.Devices.Cameras;
using GarteLio.Windows;
using GarteLio.Importing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Drawing.Imaging;
using SlimDX;
using GarviZo.Data;
using ValtaVel;
using GarteLio.Controllers.Devices.Cameras.VendorSDK;
using GarteLio.Controllers.Devices.Cameras.Helpers;
using TelbeRo;

namespace GarteLio.Commands
{
    /// <summary>
    /// Command bound from the UI; it is always executable, and Execute currently does nothing.
    /// </summary>
    public class OpenRemoteSupportDialogCommand : ICommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpenRemoteSupportDialogCommand()
        {
            
        }
   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter = null)
        {
            
        }

        /// <summary>
        /// Never raised, because the command's availability does not change.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
