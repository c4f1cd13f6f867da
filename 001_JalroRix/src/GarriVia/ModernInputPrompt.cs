using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarriVia;

internal static class ModernInputPrompt
{
    /// <summary>
    /// Adapts a Visual Basic style message box call to ShowMessage. The style flags pick both the
    /// buttons and the icon, and the WinForms result is mapped back to a MsgBoxResult. With the
    /// default ApplicationModal (0) style, the box gets an OK button and the Information icon.
    /// </summary>
    internal static Microsoft.VisualBasic.MsgBoxResult ShowMsgBox(Main main, object prompt, Microsoft.VisualBasic.MsgBoxStyle buttons = Microsoft.VisualBasic.MsgBoxStyle.ApplicationModal, object? title = null)
    {
        string message = Convert.ToString(prompt) ?? string.Empty;
        string captionText = Convert.ToString(title) ?? "GarriVia";
        return ToMsgBoxResult(ShowMessage(main, message, captionText, ToMessageBoxButtons(buttons), ToMessageBoxIcon(buttons)));
    }

    internal static DialogResult ShowMessageOwned(
        Form ownerForm,
        string message,
        string title,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxIcon icon = MessageBoxIcon.Information)
    {
        // A non-zero dashboard handle means a dashboard window is present, and it becomes the
        // owner instead of ownerForm. The zero check is repeated in the finally block to decide
        // which window regains focus.
        IntPtr dashboardHandle = ModernHostBridge.GetDashboardWindowHandle();
        IWin32Window owner = dashboardHandle == IntPtr.Zero
            ? ownerForm
            : new WindowHandleOwner(dashboardHandle);

        try
        {
            return MessageBox.Show(owner, message, title, buttons, icon);
        }
        finally
        {
            // After the box closes, focus returns to the same window that owned it. ownerForm is
            // reactivated only if it was not disposed while the box was open.
            if (dashboardHandle != IntPtr.Zero)
            {
                ModernHostBridge.ActivateDashboard();
            }
            else if (!ownerForm.IsDisposed)
            {
                ownerForm.Activate();
            }
        }
    }

    internal static DialogResult ShowMessage(
        Main main,
        string message,
        string title,
        MessageBoxButtons buttons = MessageBoxButtons.OK,
        MessageBoxIcon icon = MessageBoxIcon.Information)
    {
        // Unlike ShowMessageOwned, this falls back to main as owner but always calls
        // ActivateDashboard afterwards, whether or not a dashboard handle was found.
        IntPtr dashboardHandle = ModernHostBridge.GetDashboardWindowHandle();
        IWin32Window owner = dashboardHandle == IntPtr.Zero
            ? main
            : new WindowHandleOwner(dashboardHandle);

        try
        {
            return MessageBox.Show(owner, message, title, buttons, icon);
        }
        finally
        {
            ModernHostBridge.ActivateDashboard();
        }
    }

    private static MessageBoxButtons ToMessageBoxButtons(Microsoft.VisualBasic.MsgBoxStyle style)
    {
        // The button choice sits in the low three bits (mask 7). Values such as YesNoCancel (3)
        // and RetryCancel (5) are combinations of those bits, so the masked value is matched
        // whole. For example, YesNo|Critical (4|16) masks to 4 and gives YesNo. Any value outside
        // the listed cases falls back to OK.
        Microsoft.VisualBasic.MsgBoxStyle buttons = style & (Microsoft.VisualBasic.MsgBoxStyle.OkCancel | Microsoft.VisualBasic.MsgBoxStyle.AbortRetryIgnore | Microsoft.VisualBasic.MsgBoxStyle.YesNo);
        return buttons switch
        {
            Microsoft.VisualBasic.MsgBoxStyle.OkCancel => MessageBoxButtons.OKCancel,
            Microsoft.VisualBasic.MsgBoxStyle.AbortRetryIgnore => MessageBoxButtons.AbortRetryIgnore,
            Microsoft.VisualBasic.MsgBoxStyle.YesNoCancel => MessageBoxButtons.YesNoCancel,
            Microsoft.VisualBasic.MsgBoxStyle.YesNo => MessageBoxButtons.YesNo,
            Microsoft.VisualBasic.MsgBoxStyle.RetryCancel => MessageBoxButtons.RetryCancel,
            _ => MessageBoxButtons.OK
        };
    }

    /// <summary>
    /// Critical, Question, Exclamation and Information keep their meaning. Any other combination,
    /// including no icon bits at all, shows the Information icon.
    /// </summary>
    private static MessageBoxIcon ToMessageBoxIcon(Microsoft.VisualBasic.MsgBoxStyle style)
    {
        // The icon values share bits (Exclamation is Critical|Question), so the icon bits are
        // compared whole.
        Microsoft.VisualBasic.MsgBoxStyle icon = style & (Microsoft.VisualBasic.MsgBoxStyle.Critical | Microsoft.VisualBasic.MsgBoxStyle.Question | Microsoft.VisualBasic.MsgBoxStyle.Information);
        if (icon == Microsoft.VisualBasic.MsgBoxStyle.Critical)
        {
            return MessageBoxIcon.Error;
        }

        if (icon == Microsoft.VisualBasic.MsgBoxStyle.Question)
        {
            return MessageBoxIcon.Question;
        }

        if (icon == Microsoft.VisualBasic.MsgBoxStyle.Exclamation)
        {
            return MessageBoxIcon.Warning;
        }

        return MessageBoxIcon.Information;
    }

    /// <summary>
    /// Results with no VB counterpart, such as None, are reported as Ok.
    /// </summary>
    private static Microsoft.VisualBasic.MsgBoxResult ToMsgBoxResult(DialogResult result)
    {
        return result switch
        {
            DialogResult.OK => Microsoft.VisualBasic.MsgBoxResult.Ok,
            DialogResult.Cancel => Microsoft.VisualBasic.MsgBoxResult.Cancel,
            DialogResult.Abort => Microsoft.VisualBasic.MsgBoxResult.Abort,
            DialogResult.Retry => Microsoft.VisualBasic.MsgBoxResult.Retry,
            DialogResult.Ignore => Microsoft.VisualBasic.MsgBoxResult.Ignore,
            DialogResult.Yes => Microsoft.VisualBasic.MsgBoxResult.Yes,
            DialogResult.No => Microsoft.VisualBasic.MsgBoxResult.No,
            _ => Microsoft.VisualBasic.MsgBoxResult.Ok
        };
    }

    /// <summary>
    /// Prompts for a line of text and returns what was typed. Cancel or closing the dialog returns
    /// an empty string, so a cancel cannot be told apart from an empty entry. With a dashboard
    /// present, the dialog is placed on the dashboard's screen. Otherwise it goes on the primary
    /// screen, or on main's screen if there is no primary screen.
    /// </summary>
    internal static string Show(Main main, string prompt, string title, string defaultValue = "")
    {
        IntPtr dashboardHandle = ModernHostBridge.GetDashboardWindowHandle();
        IWin32Window owner = dashboardHandle == IntPtr.Zero
            ? main
            : new WindowHandleOwner(dashboardHandle);
        Screen screen = dashboardHandle == IntPtr.Zero
            ? Screen.PrimaryScreen ?? Screen.FromControl(main)
            : Screen.FromHandle(dashboardHandle);

        try
        {
            return ShowCore(owner, screen, null, prompt, title, defaultValue);
        }
        finally
        {
            ModernHostBridge.ActivateDashboard();
        }
    }

    internal static string ShowOwned(Form owner, string prompt, string title, string defaultValue = "")
    {
        IntPtr dashboardHandle = ModernHostBridge.GetDashboardWindowHandle();
        IWin32Window dialogOwner = dashboardHandle == IntPtr.Zero
            ? owner
            : new WindowHandleOwner(dashboardHandle);
        // Owner.Handle is read only if the handle already exists, because reading it would create
        // the window. FromControl is used otherwise.
        Screen screen = dashboardHandle != IntPtr.Zero
            ? Screen.FromHandle(dashboardHandle)
            : owner.IsHandleCreated
                ? Screen.FromHandle(owner.Handle)
                : Screen.FromControl(owner);
        // Only in the no-dashboard case is the dialog centred over the owner form. With a
        // dashboard, a null value makes ShowCore centre it on the screen's working area instead.
        Rectangle? ownerBounds = dashboardHandle == IntPtr.Zero
            ? owner.Bounds
            : default(Rectangle?);

        try
        {
            // The future owner is activated before the modal dialog opens, so the dialog comes up
            // in front of it.
            if (dashboardHandle != IntPtr.Zero)
            {
                ModernHostBridge.ActivateDashboard();
            }
            else
            {
                owner.Activate();
            }

            return ShowCore(dialogOwner, screen, ownerBounds, prompt, title, defaultValue);
        }
        finally
        {
            if (dashboardHandle != IntPtr.Zero)
            {
                ModernHostBridge.ActivateDashboard();
            }
            else if (!owner.IsDisposed)
            {
                owner.Activate();
            }
        }
    }

    /// <summary>
    /// Shows an existing form centred on the chosen screen, either modally or modelessly. The
    /// result is DialogResult.None unless the form is shown modally.
    /// </summary>
    internal static DialogResult ShowOwnedForm(
        Main main,
        Form form,
        bool modal)
    {
        IntPtr dashboardHandle = ModernHostBridge.GetDashboardWindowHandle();
        IWin32Window owner = dashboardHandle == IntPtr.Zero
            ? main
            : new WindowHandleOwner(dashboardHandle);
        Screen screen = dashboardHandle == IntPtr.Zero
            ? Screen.PrimaryScreen ?? Screen.FromControl(main)
            : Screen.FromHandle(dashboardHandle);

        // A form that is already visible is only brought forward. It is not moved or shown a
        // second time.
        if (form.Visible)
        {
            form.Activate();
            form.BringToFront();
            return DialogResult.None;
        }

        Rectangle area = screen.WorkingArea;
        form.StartPosition = FormStartPosition.Manual;
        // Centres the form in the working area. Math.Max keeps an oversized form's top-left corner
        // inside the area. For a 1920-wide area and a 600-wide form, Left is area.Left + 660.
        form.Location = new Point(
            area.Left + Math.Max(0, (area.Width - form.Width) / 2),
            area.Top + Math.Max(0, (area.Height - form.Height) / 2));

        // A modeless form returns at once, and the dashboard is not reactivated because the form
        // is still open.
        if (!modal)
        {
            form.Show(owner);
            form.Activate();
            form.BringToFront();
            return DialogResult.None;
        }

        try
        {
            return form.ShowDialog(owner);
        }
        finally
        {
            ModernHostBridge.ActivateDashboard();
        }
    }

    /// <summary>
    /// Builds and runs the text-entry dialog. Its size and controls are fixed, and its position
    /// comes from ownerBounds, or from the screen's working area if ownerBounds is null, clamped
    /// onto targetScreen.
    /// </summary>
    private static string ShowCore(
        IWin32Window owner,
        Screen targetScreen,
        Rectangle? ownerBounds,
        string prompt,
        string title,
        string defaultValue)
    {
        // The form does not dispose a font it is given, so the font is disposed here.
        using Font font = new("Segoe UI", 11F);
        using Form dialog = new()
        {
            Text = title,
            FormBorderStyle = FormBorderStyle.FixedDialog,
            StartPosition = FormStartPosition.CenterParent,
            MinimizeBox = false,
            MaximizeBox = false,
            ShowInTaskbar = false,
            TopMost = true,
            AutoScaleMode = AutoScaleMode.Dpi,
            ClientSize = new Size(440, 165),
            Font = font
        };
        Label label = new()
        {
            Text = prompt,
            Dock = DockStyle.Fill,
            AutoSize = false,
            TextAlign = ContentAlignment.MiddleLeft
        };
        TextBox input = new()
        {
            Text = defaultValue,
            Dock = DockStyle.Fill
        };
        Button ok = new()
        {
            Text = "OK",
            DialogResult = DialogResult.OK,
            AutoSize = true,
            MinimumSize = new Size(96, 36)
        };
        Button cancel = new()
        {
            Text = "Cancel",
            DialogResult = DialogResult.Cancel,
            AutoSize = true,
            MinimumSize = new Size(96, 36)
        };

        // RightToLeft flow puts the first-added control, Cancel, at the right edge and OK to its
        // left.
        FlowLayoutPanel buttons = new()
        {
            Dock = DockStyle.Fill,
            FlowDirection = FlowDirection.RightToLeft,
            WrapContents = false
        };
        buttons.Controls.Add(cancel);
        buttons.Controls.Add(ok);

        TableLayoutPanel panel = new()
        {
            Dock = DockStyle.Fill,
            Padding = new Padding(16),
            ColumnCount = 1,
            RowCount = 3
        };
        // The label takes whatever height is left after the fixed 36-pixel input row and the
        // 48-pixel button row.
        panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
        panel.RowStyles.Add(new RowStyle(SizeType.Absolute, 48F));
        panel.Controls.Add(label, 0, 0);
        panel.Controls.Add(input, 0, 1);
        panel.Controls.Add(buttons, 0, 2);

        dialog.Controls.Add(panel);
        // Enter triggers OK and Escape triggers Cancel. Their DialogResult values close the dialog
        // and become the ShowDialog result.
        dialog.AcceptButton = ok;
        dialog.CancelButton = cancel;
        // The handler runs once the dialog is visible. It selects the default text so that typing
        // replaces it.
        dialog.Shown += (_, _) =>
        {
            dialog.BringToFront();
            dialog.Activate();
            input.SelectAll();
            input.Focus();
        };

        Rectangle screenArea = targetScreen.WorkingArea;
        Rectangle parentArea = ownerBounds ?? screenArea;
        // Manual placement replaces the CenterParent setting above. The dialog is centred on
        // parentArea, then clamped into the working area. Example: owner at (-500, 100) sized
        // 800x600 and a dialog 456 wide gives x = -500 + 172 = -328, which is clamped to 0.
        // Math.Max keeps the clamp's upper bound from dropping below its lower bound when the
        // dialog is wider or taller than the screen, since Math.Clamp throws in that case.
        dialog.StartPosition = FormStartPosition.Manual;
        dialog.Location = new Point(
            Math.Clamp(parentArea.Left + (parentArea.Width - dialog.Width) / 2, screenArea.Left, Math.Max(screenArea.Left, screenArea.Right - dialog.Width)),
            Math.Clamp(parentArea.Top + (parentArea.Height - dialog.Height) / 2, screenArea.Top, Math.Max(screenArea.Top, screenArea.Bottom - dialog.Height)));

        return dialog.ShowDialog(owner) == DialogResult.OK ? input.Text : string.Empty;
    }

    /// <summary>
    /// Wraps a raw window handle so that WinForms APIs that take an IWin32Window owner can use the
    /// dashboard window.
    /// </summary>
    private sealed class WindowHandleOwner : IWin32Window
    {
        internal WindowHandleOwner(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }
}
