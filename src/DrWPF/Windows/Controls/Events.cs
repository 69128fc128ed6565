/*
 * Declares a handler delegate that takes a sender object and a BeginDragEventArgs and returns
 * nothing.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls.Primitives;

namespace DrWPF.Windows.Controls
{
    public delegate void BeginDragEventHandler(Object sender, BeginDragEventArgs e);
}
