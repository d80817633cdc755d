/*
 * Turns a UserControl's visual-tree attach and detach events and its size changes into callbacks
 * that owners can set. The constructor subscribes to attach and detach. Attaching subscribes the
 * size handler and detaching removes it, so AfterSizeChanged fires only while the control is in
 * the visual tree.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using System;
using System.Runtime.CompilerServices;


namespace Is3
{
     public class BaseUserControl : UserControl
    {
        protected bool? wasCalculatedSingleColumnScreen = null;

        /// <summary>
        /// Each callback holds a single delegate, so assigning one replaces the previous one rather
        /// than adding to it.
        /// </summary>
        public Action AfterAttachedToVisualTree { get; set; }
        public Action AfterDetachedFromVisualTree { get; set; }
        public Action<SizeChangedEventArgs> AfterSizeChanged { get; set; }

        public BaseUserControl():base()
        {
            base.AttachedToVisualTree += BaseUserControl_AttachedToVisualTree;
            DetachedFromVisualTree += BaseUserControl_DetachedFromVisualTree;



        }

        private void BaseUserControl_AttachedToVisualTree(object? sender, Avalonia.VisualTreeAttachmentEventArgs e)
        {

            // Subscribed on attach instead of in the constructor so the matching unsubscribe on
            // detach keeps the size handler off a detached control.
            SizeChanged += BaseUserControl_SizeChanged;
            AfterAttachedToVisualTree?.Invoke();
        }
        private void BaseUserControl_DetachedFromVisualTree(object? sender, Avalonia.VisualTreeAttachmentEventArgs e)
        {
            SizeChanged -= BaseUserControl_SizeChanged;
            AfterDetachedFromVisualTree?.Invoke();
        }


        private void BaseUserControl_SizeChanged(object? sender, SizeChangedEventArgs e)
        {
            AfterSizeChanged?.Invoke(e);
        }






    }


}
