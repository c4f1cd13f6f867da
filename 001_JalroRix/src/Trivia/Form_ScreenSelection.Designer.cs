using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Trivia;

[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
internal class Form_ScreenSelection : global::System.Windows.Forms.Form
{
    public Screen SelectedScreen
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.selectedScreen;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        set
        {
            this.selectedScreen = value;
        }
    }

    internal virtual global::System.Windows.Forms.ListBox lstScreens
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this._lstScreens;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            this._lstScreens = value;
        }
    }

    internal virtual global::System.Windows.Forms.Button btnOK
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this._btnOK;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (this._btnOK != null)
            {
                this._btnOK.Click -= btnOK_Click;
            }
            this._btnOK = value;
            if (this._btnOK != null)
            {
                this._btnOK.Click += btnOK_Click;
            }
        }
    }

    internal virtual global::System.Windows.Forms.Label Label1
    {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this._Label1;
        }
        [System.Diagnostics.DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            this._Label1 = value;
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    public Form_ScreenSelection()
    {
        base.Load += Form_ScreenSelection_Load;
        AddToInstanceList(this);
        this.InitializeComponent();
    }

    [System.Diagnostics.DebuggerNonUserCode]
    private static void AddToInstanceList(object instance)
    {
        lock (instanceList)
        {
            if (instanceList.Count == instanceList.Capacity)
            {
                int i = 0;
                int last = checked(instanceList.Count - 1);
                for (int j = 0; j <= last; j = checked(j + 1))
                {
                    if (instanceList[j].IsAlive)
                    {
                        if (j != i)
                        {
                            instanceList[i] = instanceList[j];
                        }
                        i = checked(i + 1);
                    }
                }
                instanceList.RemoveRange(i, checked(instanceList.Count - i));
                instanceList.Capacity = instanceList.Count;
            }
            instanceList.Add(new System.WeakReference(RuntimeHelpers.GetObjectValue(instance)));
        }
    }

    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
        try
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
        }
        finally
        {
            base.Dispose(disposing);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    private void InitializeComponent()
    {
        this.lstScreens = new System.Windows.Forms.ListBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.Label1 = new System.Windows.Forms.Label();
        base.SuspendLayout();
        this.lstScreens.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lstScreens.ForeColor = Color.Black;
        this.lstScreens.FormattingEnabled = true;
        this.lstScreens.ItemHeight = 16;
        this.lstScreens.Location = new Point(12, 56);
        this.lstScreens.Name = "lstScreens";
        this.lstScreens.Size = new Size(346, 212);
        this.lstScreens.TabIndex = 0;
        this.btnOK.ForeColor = Color.Black;
        this.btnOK.Location = new Point(283, 274);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new Size(75, 23);
        this.btnOK.TabIndex = 1;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.Label1.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.Label1.ForeColor = Color.Black;
        this.Label1.Location = new Point(12, 9);
        this.Label1.Name = "Label1";
        this.Label1.Size = new Size(347, 44);
        this.Label1.TabIndex = 3;
        this.Label1.Text = "More than two secondary monitors have been detected. \r\nPlease select the display to output the game content.";
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(370, 307);
        base.ControlBox = false;
        base.Controls.Add(this.Label1);
        base.Controls.Add(this.btnOK);
        base.Controls.Add(this.lstScreens);
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "Form_ScreenSelection";
        base.ShowIcon = false;
        this.Text = "Secondary Monitor Selection";
        base.ResumeLayout(false);
    }

    private void Form_ScreenSelection_Load(object sender, global::System.EventArgs e)
    {
        foreach (Screen screen in Screen.AllScreens)
        {
            if (!screen.Primary)
            {
                this.lstScreens.Items.Add(screen.DeviceName.Replace(".", "").Replace("\\", ""));
            }
        }
    }

    private void btnOK_Click(object sender, global::System.EventArgs e)
    {
        if (this.lstScreens.SelectedIndex == -1)
        {
            MessageBox.Show("Please select a monitor.", "Selection Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        foreach (Screen screen in Screen.AllScreens)
        {
            if (screen.DeviceName.Contains(this.lstScreens.Text))
            {
                My.MyProject.Forms.Main.SecondaryScreen = screen;
                break;
            }
        }
        base.DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    [AccessedThroughProperty("lstScreens")]
    private global::System.Windows.Forms.ListBox _lstScreens;

    [AccessedThroughProperty("btnOK")]
    private global::System.Windows.Forms.Button _btnOK;

    [AccessedThroughProperty("Label1")]
    private global::System.Windows.Forms.Label _Label1;

    private IContainer components;

    [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Screen selectedScreen = null;

    private static List<System.WeakReference> instanceList = new List<System.WeakReference>();
}
