/*
 * A WPF popup whose own window is kept in step with the window holding it, both on screen and in
 * the Windows z-order. Once loaded, it finds its parent window and hooks that window's move,
 * resize, activation and deactivation, the placement target's layout and the child's size and
 * clicks. It unhooks them on unload. Position work goes through UpdatePosition, which can pull the
 * popup back inside the virtual screen and then nudges HorizontalOffset so WPF places it again.
 * Z-order work goes through SetTopmost, which calls SetWindowPos on the popup's HWND, and
 * IsTopmost decides whether the popup stays on top while its window is inactive.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SSQuote
{
    public class AirspacePopup : Popup
    {
        /// <summary>
        /// A change to IsTopmost is applied straight away through OnIsTopmostChanged. It has no
        /// effect until the popup has a window.
        /// </summary>
        public static readonly DependencyProperty IsTopmostProperty = DependencyProperty.Register("IsTopmost", typeof(bool), typeof(AirspacePopup), new FrameworkPropertyMetadata(false, OnIsTopmostChanged));
        /// <summary>
        /// FollowPlacementTarget switches UpdatePosition on. AllowOutsideScreenPlacement turns off
        /// only its screen-edge correction.
        /// </summary>
        public static readonly DependencyProperty FollowPlacementTargetProperty = DependencyProperty.RegisterAttached("FollowPlacementTarget", typeof(bool), typeof(AirspacePopup), new UIPropertyMetadata(false));
        public static readonly DependencyProperty AllowOutsideScreenPlacementProperty = DependencyProperty.RegisterAttached("AllowOutsideScreenPlacement", typeof(bool), typeof(AirspacePopup), new UIPropertyMetadata(false));
        /// <summary>
        /// Setting ParentWindow moves the move and size handlers from the old window to the new
        /// one.
        /// </summary>
        public static readonly DependencyProperty ParentWindowProperty = DependencyProperty.RegisterAttached("ParentWindow", typeof(Window), typeof(AirspacePopup), new UIPropertyMetadata(null, OnParentWindowChanged));

        /// <summary>
        /// Special insert-after handles for SetWindowPos, set in the static constructor: -1
        /// topmost, -2 not topmost, 0 top, 1 bottom.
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

        const uint TopmostFlags = 0x0001 | 0x0002 | 0x0008 | 0x0010 | 0x0200 | 0x0400; // no size, move, redraw, activation, owner order or change notice

        /// <summary>
        /// It is only called with TopmostFlags, so the zero position and size arguments are ignored
        /// and only the z-order changes.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

        /// <summary>
        /// Keeps a repeated Loaded or Unloaded from hooking or unhooking the handlers a second
        /// time.
        /// </summary>
        bool alreadyLoaded;

        public AirspacePopup()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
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
            // Objects of other types are ignored.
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
            Window oldWindow = e.OldValue as Window;
            // The old window is unhooked first, so a replaced window's moves no longer drive the
            // popup.
            if (oldWindow != null)
            {
                oldWindow.LocationChanged -= popup.ParentWindow_LocationChanged;
                oldWindow.SizeChanged -= popup.ParentWindow_SizeChanged;
            }

            if (window != null)
            {
                window.LocationChanged += popup.ParentWindow_LocationChanged;
                window.SizeChanged += popup.ParentWindow_SizeChanged;
            }

            // Raising and then lowering the offset by one leaves it unchanged, but makes WPF
            // compute the popup's place again against the new window.
            popup.HorizontalOffset++;
            popup.HorizontalOffset--;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_LocationChanged(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Popup_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdatePosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePosition()
        {
            // Without FollowPlacementTarget, the popup neither follows its window nor is kept on
            // screen.
            if (!FollowPlacementTarget)
            {
                return;
            }

            // Inside the screen unless placing outside it is allowed: the offset moves the popup
            // back by what sticks out.
            if (!AllowOutsideScreenPlacement && IsOpen && Child is FrameworkElement child && PresentationSource.FromVisual(child) != null)
            {
                // The virtual screen spans all monitors. For example, with left 0 and width 3840
                // the right edge is 3840, so a child whose right edge is at 3900 is moved 60 to
                // the left.
                double screenRight = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth;
                double screenBottom = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;
                // One side per axis is corrected, right before left and bottom before top. A popup
                // wider or taller than the screen therefore ends with its right or bottom edge on
                // the screen edge.
                if (GetScreenRight(child) > screenRight)
                    HorizontalOffset -= GetScreenRight(child) - screenRight;
                else if (GetScreenLeft(child) < SystemParameters.VirtualScreenLeft)
                    HorizontalOffset += SystemParameters.VirtualScreenLeft - GetScreenLeft(child);
                if (GetScreenBottom(child) > screenBottom)
                    VerticalOffset -= GetScreenBottom(child) - screenBottom;
                else if (GetScreenTop(child) < SystemParameters.VirtualScreenTop)
                    VerticalOffset += SystemParameters.VirtualScreenTop - GetScreenTop(child);
            }

            // The same nudge as a new parent window: WPF places the popup again.
            HorizontalOffset++;
            HorizontalOffset--;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlacementTarget_LayoutUpdated(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateParentWindow()
        {
            if (ParentWindow == null)
            {
                // Without an explicit ParentWindow, the window holding the placement target is
                // taken, or the window holding the popup when there is no target. Setting it here
                // also runs OnParentWindowChanged.
                ParentWindow = Window.GetWindow(PlacementTarget ?? this);
            }
            if (ParentWindow != null)
            {
                // This is called only from OnLoaded, which runs once per load, so these handlers
                // are added once and removed in OnUnloaded.
                ParentWindow.Activated += ParentWindow_Activated;
                ParentWindow.Deactivated += ParentWindow_Deactivated;
            }
        }

        /// <summary>
        /// These four helpers give the child's edges in screen coordinates. PointToScreen needs the
        /// child to be in a presentation source, which UpdatePosition checks before calling them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenLeft(FrameworkElement element)
        {
            return element.PointToScreen(new Point(0, 0)).X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenTop(FrameworkElement element)
        {
            return element.PointToScreen(new Point(0, 0)).Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenRight(FrameworkElement element)
        {
            return element.PointToScreen(new Point(element.ActualWidth, 0)).X;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetScreenBottom(FrameworkElement element)
        {
            return element.PointToScreen(new Point(0, element.ActualHeight)).Y;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (alreadyLoaded)
            {
                return;
            }
            alreadyLoaded = true;

            UpdateParentWindow();
            if (PlacementTarget is FrameworkElement target)
            {
                target.LayoutUpdated += PlacementTarget_LayoutUpdated;
            }
            if (Child is FrameworkElement child)
            {
                child.SizeChanged += Popup_SizeChanged;
                // handledEventsToo is true, so clicks already handled inside the child still reach
                // PlacementTarget_MouseDown.
                child.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PlacementTarget_MouseDown), true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!alreadyLoaded)
            {
                return;
            }
            alreadyLoaded = false;

            if (ParentWindow != null)
            {
                ParentWindow.Activated -= ParentWindow_Activated;
                ParentWindow.Deactivated -= ParentWindow_Deactivated;
            }
            if (PlacementTarget is FrameworkElement target)
            {
                target.LayoutUpdated -= PlacementTarget_LayoutUpdated;
            }
            if (Child is FrameworkElement child)
            {
                child.SizeChanged -= Popup_SizeChanged;
                // A new delegate for the same method on the same instance compares equal, so this
                // removes the handler added in OnLoaded.
                child.RemoveHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(PlacementTarget_MouseDown));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_Activated(object sender, EventArgs e)
        {
            // Over the active window the popup stays on top.
            SetTopmost(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ParentWindow_Deactivated(object sender, EventArgs e)
        {
            // Another window came forward: the popup keeps the top only when asked to.
            SetTopmost(IsTopmost);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlacementTarget_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click in the popup brings it and its window forward.
            SetTopmost(true);
            // The window is activated only when it is inactive and the popup is not meant to stay
            // on top.
            if (ParentWindow != null && !ParentWindow.IsActive && !IsTopmost)
            {
                ParentWindow.Activate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);
            // The popup's HWND exists once it is open, so the IsTopmost setting is applied again
            // here.
            SetTopmost(IsTopmost);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTopmost(bool topmost)
        {
            // With no child or no HWND yet, nothing can be changed; OnOpened applies the setting
            // later.
            if (Child == null || !(PresentationSource.FromVisual(Child) is HwndSource source))
            {
                return;
            }

            IntPtr handle = source.Handle;
            if (topmost)
            {
                SetWindowPos(handle, HWND_TOPMOST, 0, 0, 0, 0, TopmostFlags);
            }
            else
            {
                // Leaving topmost: down and back up takes the popup out of the topmost band
                // without leaving it behind its window.
                SetWindowPos(handle, HWND_BOTTOM, 0, 0, 0, 0, TopmostFlags);
                SetWindowPos(handle, HWND_TOP, 0, 0, 0, 0, TopmostFlags);
                SetWindowPos(handle, HWND_NOTOPMOST, 0, 0, 0, 0, TopmostFlags);
            }
        }
    }
}
