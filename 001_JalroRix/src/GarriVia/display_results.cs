using System.Linq;

namespace GarriVia;

[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
internal class display_results : global::System.Windows.Forms.Form
{
    private static global::System.Collections.Generic.List<global::System.WeakReference> instanceList = new global::System.Collections.Generic.List<global::System.WeakReference>();

    private global::System.ComponentModel.IContainer components;

    [global::System.Runtime.CompilerServices.AccessedThroughProperty("ListBox1")]
    private global::System.Windows.Forms.ListBox _ListBox1;

    [global::System.Runtime.CompilerServices.AccessedThroughProperty("copy_listbox_text")]
    private global::System.Windows.Forms.Button _copy_listbox_text;

    [global::System.Runtime.CompilerServices.AccessedThroughProperty("close_display_errors")]
    private global::System.Windows.Forms.Button _close_display_errors;

    [global::System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
    private global::System.Windows.Forms.Label _Label1;

    internal virtual global::System.Windows.Forms.ListBox ListBox1
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return _ListBox1;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            _ListBox1 = value;
        }
    }

    internal virtual global::System.Windows.Forms.Button copy_listbox_text
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return _copy_listbox_text;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            // The handler is detached from the old button before it is attached to the new one.
            // This keeps it wired exactly once, to the current button. Assigning null just unhooks
            // it.
            global::System.EventHandler handler = copy_listbox_text_Click;
            if (_copy_listbox_text != null)
            {
                _copy_listbox_text.Click -= handler;
            }
            _copy_listbox_text = value;
            if (_copy_listbox_text != null)
            {
                _copy_listbox_text.Click += handler;
            }
        }
    }

    internal virtual global::System.Windows.Forms.Button close_display_errors
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return _close_display_errors;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            global::System.EventHandler handler = close_display_errors_Click;
            if (_close_display_errors != null)
            {
                _close_display_errors.Click -= handler;
            }
            _close_display_errors = value;
            if (_close_display_errors != null)
            {
                _close_display_errors.Click += handler;
            }
        }
    }

    internal virtual global::System.Windows.Forms.Label Label1
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return _Label1;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        set
        {
            _Label1 = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public display_results()
    {
        checkctor(this);
        InitializeComponent();
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    private static void checkctor(object instance)
    {
        lock (instanceList)
        {
            // Dead entries are purged only when the list is full, so the sweep happens at growth
            // points rather than on every construction. An empty list also counts as full on the
            // first call, and the sweep then does nothing.
            if (instanceList.Count == instanceList.Capacity)
            {
                int writeIndex = 0;
                int lastIndex = checked(instanceList.Count - 1);
                int readIndex = 0;
                while (true)
                {
                    if (readIndex > lastIndex)
                    {
                        break;
                    }
                    // This compacts in place. Live references slide down to writeIndex, keeping
                    // their order. For example, with slots [dead, live, dead, live], the live ones
                    // end up at 0 and 1, and writeIndex is 2.
                    if (instanceList[readIndex].IsAlive)
                    {
                        if (readIndex != writeIndex)
                        {
                            instanceList[writeIndex] = instanceList[readIndex];
                        }
                        writeIndex = checked(writeIndex + 1);
                    }
                    readIndex = checked(readIndex + 1);
                }
                instanceList.RemoveRange(writeIndex, checked(instanceList.Count - writeIndex));
                // Shrinking the capacity to the survivor count means the Add below grows the list
                // again, and the next sweep waits for that new capacity to fill.
                instanceList.Capacity = instanceList.Count;
            }
            // A weak reference keeps this list from holding closed forms alive.
            instanceList.Add(new global::System.WeakReference(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(instance)));
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }
        finally
        {
            // This runs in finally, so base cleanup still happens if disposing the components
            // throws.
            base.Dispose(disposing);
        }
    }

    [global::System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        ListBox1 = new System.Windows.Forms.ListBox();
        copy_listbox_text = new System.Windows.Forms.Button();
        close_display_errors = new System.Windows.Forms.Button();
        Label1 = new System.Windows.Forms.Label();
        SuspendLayout();
        ListBox1.BackColor = System.Drawing.Color.White;
        ListBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        ListBox1.ForeColor = System.Drawing.Color.Black;
        ListBox1.FormattingEnabled = true;
        ListBox1.HorizontalScrollbar = true;
        ListBox1.ItemHeight = 15;
        ListBox1.Location = new System.Drawing.Point(13, 39);
        ListBox1.Name = "ListBox1";
        ListBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
        ListBox1.Size = new System.Drawing.Size(879, 424);
        ListBox1.TabIndex = 0;
        copy_listbox_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        copy_listbox_text.Location = new System.Drawing.Point(714, 469);
        copy_listbox_text.Name = "copy_listbox_text";
        copy_listbox_text.Size = new System.Drawing.Size(86, 30);
        copy_listbox_text.TabIndex = 1;
        copy_listbox_text.Text = "Copy";
        copy_listbox_text.UseVisualStyleBackColor = true;
        close_display_errors.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        close_display_errors.Location = new System.Drawing.Point(806, 469);
        close_display_errors.Name = "close_display_errors";
        close_display_errors.Size = new System.Drawing.Size(86, 30);
        close_display_errors.TabIndex = 2;
        close_display_errors.Text = "Close";
        close_display_errors.UseVisualStyleBackColor = true;
        Label1.AutoSize = true;
        Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        Label1.Location = new System.Drawing.Point(13, 12);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(314, 15);
        Label1.TabIndex = 3;
        Label1.Text = "The following database images are NOT on disk";
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
        base.ClientSize = new System.Drawing.Size(904, 506);
        ControlBox = false;
        base.Controls.Add(Label1);
        base.Controls.Add(close_display_errors);
        base.Controls.Add(copy_listbox_text);
        base.Controls.Add(ListBox1);
        ForeColor = System.Drawing.Color.Black;
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        base.Name = "display_results";
        ShowIcon = false;
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        ResumeLayout(false);
        PerformLayout();
    }

    private void copy_listbox_text_Click(object sender, global::System.EventArgs e)
    {
        // Every item is expected to be a string. Cast<string> throws on any other type.
        if (ListBox1.SelectedItems.Count >= 1)
        {
            global::System.Windows.Forms.Clipboard.SetText(string.Join(global::System.Environment.NewLine, ListBox1.SelectedItems.Cast<string>().ToArray()));
            return;
        }
        // With no items, the clipboard is left untouched.
        if (ListBox1.Items.Count == 0)
        {
            return;
        }
        int lastIndex = checked(ListBox1.Items.Count - 1);
        int index = 0;
        while (true)
        {
            if (index <= lastIndex)
            {
                // Selecting everything lets the same SelectedItems join build the text. This
                // relies on the MultiExtended mode; a single-select mode would keep only the last
                // item.
                ListBox1.SetSelected(index, value: true);
                index = checked(index + 1);
                continue;
            }
            break;
        }
        global::System.Windows.Forms.Clipboard.SetText(string.Join(global::System.Environment.NewLine, ListBox1.SelectedItems.Cast<string>().ToArray()));
        // Clearing afterwards means copying all items leaves no visible selection.
        ListBox1.SelectedItems.Clear();
    }

    private void close_display_errors_Click(object sender, global::System.EventArgs e)
    {
        Close();
    }
}
