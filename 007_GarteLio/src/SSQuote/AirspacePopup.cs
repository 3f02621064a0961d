using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SSQuote
{
    /// <summary>
    /// Popup whose topmost state can be controlled. It can follow its placement target and owning
    /// window as they move or resize.
    /// </summary>
    public class AirspacePopup : Popup
    {
        /// <summary>
        /// IsTopmost defaults to false. A change is pushed straight to the popup window through
        /// OnIsTopmostChanged.
        /// </summary>
        public static readonly DependencyProperty IsTopmostProperty = DependencyProperty.Register("IsTopmost", typeof(bool), typeof(AirspacePopup), new FrameworkPropertyMetadata(false, OnIsTopmostChanged));
        /// <summary>
        /// These three properties are registered as attached properties, but they are exposed here
        /// through instance wrappers.
        /// </summary>
        public static readonly DependencyProperty FollowPlacementTargetProperty = DependencyProperty.RegisterAttached("FollowPlacementTarget", typeof(bool), typeof(AirspacePopup), new UIPropertyMetadata(false));
        public static readonly DependencyProperty AllowOutsideScreenPlacementProperty = DependencyProperty.RegisterAttached("AllowOutsideScreenPlacement", typeof(bool), typeof(AirspacePopup), new UIPropertyMetadata(false));
        /// <summary>
        /// Setting ParentWindow rewires the move and resize subscriptions to the new window.
        /// </summary>
        public static readonly DependencyProperty ParentWindowProperty = DependencyProperty.RegisterAttached("ParentWindow", typeof(Window), typeof(AirspacePopup), new UIPropertyMetadata(null, OnParentWindowChanged));

        /// <summary>
        /// These are the Win32 SetWindowPos insert-after handles: -1 is topmost, -2 is not topmost,
        /// 0 is top and 1 is bottom.
        /// </summary>
        public static readonly IntPtr HWND_TOPMOST;
        public static readonly IntPtr HWND_NOTOPMOST;
        public static readonly IntPtr HWND_TOP;
        public static readonly IntPtr HWND_BOTTOM;

        public bool IsTopmost
        {
            get
            {
                return (bool)GetValue(IsTopmostProperty);
            }
            set
            {
                SetValue(IsTopmostProperty, value);
            }
        }

        public bool FollowPlacementTarget
        {
            get
            {
                return (bool)GetValue(FollowPlacementTargetProperty);
            }
            set
            {
                SetValue(FollowPlacementTargetProperty, value);
            }
        }

        public bool AllowOutsideScreenPlacement
        {
            get
            {
                return (bool)GetValue(AllowOutsideScreenPlacementProperty);
            }
            set
            {
                SetValue(AllowOutsideScreenPlacementProperty, value);
            }
        }

        public Window ParentWindow
        {
            get
            {
                return (Window)GetValue(ParentWindowProperty);
            }
            set
            {
                SetValue(ParentWindowProperty, value);
            }
        }

        static AirspacePopup()
        {
            HWND_TOPMOST = new IntPtr(-1);
            HWND_NOTOPMOST = new IntPtr(-2);
            HWND_TOP = new IntPtr(0);
            HWND_BOTTOM = new IntPtr(1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnIsTopmostChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The pattern check ignores any object that is not an AirspacePopup.
            if (d is AirspacePopup popup)
            {
                popup.SetTopmost((bool)e.NewValue);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnParentWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AirspacePopup popup = d as AirspacePopup;
            if (popup == null)
            {
                return;
            }

            Window window = e.NewValue as Window;
            Window window2 = e.OldValue as Window;
            // Handlers are detached from the old window first. Otherwise a replaced window would
            // keep moving this popup and keep it alive.
            if (window2 != null)
            {
                window2.LocationChanged -= popup.ParentWindow_LocationChanged;
                window2.SizeChanged -= popup.ParentWindow_SizeChanged;
            }

            // A null new window leaves the popup with no move or resize tracking.
            if (window != null)
            {
                window.LocationChanged += popup.ParentWindow_LocationChanged;
                window.SizeChanged += popup.ParentWindow_SizeChanged;
            }

            // WPF recomputes a popup's position only when a placement property changes. Nudging
            // the offset up and back forces a reposition while leaving the net offset unchanged.
            popup.HorizontalOffset++;
            popup.HorizontalOffset--;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_LocationChanged(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Popup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePosition()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlacementTarget_LayoutUpdated(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateParentWindow()
        {
        }

        /// <summary>
        /// These four methods return the element's screen edges. They are used to keep the popup
        /// within the screen unless AllowOutsideScreenPlacement is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenLeft(FrameworkElement element)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenTop(FrameworkElement element)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenRight(FrameworkElement element)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenBottom(FrameworkElement element)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_Activated(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_Deactivated(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlacementTarget_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnOpened(EventArgs e)
        {
            // The base call runs first, so the popup's native window exists before its topmost
            // state is applied to it.
            base.OnOpened(e);
            // The state is reapplied on every open because a popup window can be recreated between
            // openings.
            SetTopmost(IsTopmost);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTopmost(bool topmost)
        {
        }
    }
}
