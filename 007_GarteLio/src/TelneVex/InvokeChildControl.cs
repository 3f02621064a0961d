using System;

namespace TelneVex
{
    /// <summary>
    /// The child controls the editor form's draw root can start.
    /// </summary>
    public enum InvokeChildControl
    {
        ImageEnhancementControl,
    }

    /// <summary>
    /// The editor form's draw root: starts a child control over the 3D view. Which control shows is
    /// the host's (the view's) part: it listens to ChildStarted.
    /// </summary>
    public class DrawRoot
    {
        public event EventHandler<InvokeChildControl> ChildStarted;

        public InvokeChildControl? Current { get; private set; }

        public void Start(InvokeChildControl child)
        {
            Current = child;
            ChildStarted?.Invoke(this, child);
        }
    }
}
