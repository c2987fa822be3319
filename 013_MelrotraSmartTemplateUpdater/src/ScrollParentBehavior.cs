/*
 * Attachable behavior that forwards mouse-wheel input from its element to that element's visual
 * parent. A nested control that would otherwise swallow the wheel lets the surrounding container
 * scroll instead.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;

namespace Melrotra.SmartTemplateUpdater
{
    public sealed class ScrollParentBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.PreviewMouseWheel += AssociatedObjectOnPreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            // Unsubscribing here stops the element from calling into a behavior that has been
            // removed.
            AssociatedObject.PreviewMouseWheel -= AssociatedObjectOnPreviewMouseWheel;
            base.OnDetaching();
        }

        private void AssociatedObjectOnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var parent = VisualTreeHelper.GetParent(AssociatedObject) as UIElement;
            // An element that is not yet in a visual tree has no parent, so it keeps the wheel
            // event and handles it normally.
            if (parent is null)
            {
                return;
            }
            // Marking the preview event handled keeps the element from acting on it. A copy with
            // the same device, timestamp and delta is then raised on the parent as a bubbling
            // MouseWheel event.
            e.Handled = true;
            var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
                           {
                RoutedEvent = UIElement.MouseWheelEvent
            };
            parent.RaiseEvent(eventArg);
        }
    }
}
