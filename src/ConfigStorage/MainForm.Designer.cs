namespace ConfigStorage
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetBandVisible(object target, bool value)
        {
            ((DataGridViewBand)target).Visible = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetColumnWidth(object target, int value)
        {
            ((DataGridViewColumn)target).Width = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetControlLightColor()
        {
            return SystemColors.ControlLight;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnchor(object target, AnchorStyles value)
        {
            ((Control)target).Anchor = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetPayPalImage()
        {
            return DreamboxPlayer.Properties.Resources.paypal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachTimerTick(object target, object value)
        {
            ((Timer)target).Tick += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultExt(object target, object value)
        {
            ((FileDialog)target).DefaultExt = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFilter(object target, object value)
        {
            ((FileDialog)target).Filter = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTitle(object target, object value)
        {
            ((FileDialog)target).Title = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object target, SizeF value)
        {
            ((ContainerControl)target).AutoScaleDimensions = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object target, AutoScaleMode value)
        {
            ((ContainerControl)target).AutoScaleMode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object target, Size value)
        {
            ((Form)target).ClientSize = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetControls(object target)
        {
            return ((Control)target).Controls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetIcon(object target, object value)
        {
            ((Form)target).Icon = (Icon)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object target, object value)
        {
            ((Control)target).Name = (string)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachFormClosing(object target, object value)
        {
            ((Form)target).FormClosing += (FormClosingEventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachLoad(object target, object value)
        {
            ((Form)target).Load += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AttachShown(object target, object value)
        {
            ((Form)target).Shown += (EventHandler)value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object target, bool value)
        {
            ((Control)target).ResumeLayout(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EndComponentInit(object target)
        {
            ((ISupportInitialize)target).EndInit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object target)
        {
            ((Control)target).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeLayoutOnControl(object target, bool value)
        {
            ((Control)target).ResumeLayout(value);
        }

        private delegate void VoidCallback();
    }
}
