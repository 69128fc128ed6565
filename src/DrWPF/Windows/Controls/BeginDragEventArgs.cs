using System;

namespace DrWPF.Windows.Controls
{
    /// <summary>
    /// The arguments that BeginDragEventHandler names for a drag that is starting.
    /// </summary>
    public class BeginDragEventArgs : EventArgs
    {
    }
}
