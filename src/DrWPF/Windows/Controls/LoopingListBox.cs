using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DrWPF.Windows.Controls
{
    /// <summary>
    /// A ListBox whose items run past in an endless loop. Offset counts in items: item i sits
    /// (i + Offset) item heights down, taken round the length of the whole list. The list does not
    /// scroll; its panel gets the list's own height and is clipped to it.
    /// </summary>
    public class LoopingListBox : ListBox
    {
        public static readonly DependencyProperty OffsetProperty =
            DependencyProperty.Register("Offset", typeof(double), typeof(LoopingListBox), new FrameworkPropertyMetadata(0d));

        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public LoopingListBox()
        {
            ScrollViewer.SetVerticalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
            ScrollViewer.SetHorizontalScrollBarVisibility(this, ScrollBarVisibility.Disabled);
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(LoopingPanel));
            panel.SetBinding(LoopingPanel.OffsetProperty, new Binding { Source = this, Path = new PropertyPath(OffsetProperty) });
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    /// <summary>
    /// The items panel of LoopingListBox: lays its children top to bottom in a loop at Offset.
    /// </summary>
    public class LoopingPanel : Panel
    {
        public static readonly DependencyProperty OffsetProperty =
            LoopingListBox.OffsetProperty.AddOwner(typeof(LoopingPanel), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        public double Offset
        {
            get { return (double)GetValue(OffsetProperty); }
            set { SetValue(OffsetProperty, value); }
        }

        public LoopingPanel()
        {
            ClipToBounds = true;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
            }
            return new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                            double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            int count = InternalChildren.Count;
            for (int i = 0; i < count; i++)
            {
                UIElement child = InternalChildren[i];
                double height = child.DesiredSize.Height;
                double length = count * height;
                double top = ((i + Offset) * height) % length;
                if (top < 0)
                {
                    top += length;
                }
                // An item running off the end comes back in at the top.
                if (top + height > length)
                {
                    top -= length;
                }
                child.Arrange(new Rect(0, top, finalSize.Width, height));
            }
            return finalSize;
        }
    }
}
