using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using gLabel;
using GarriVia.My;
using GarriVia.Properties;

namespace GarriVia.Testing;

[DesignerGenerated]
internal class TBShowText : Form
{
    private static List<WeakReference> instances = new List<WeakReference>();

    private IContainer components;

    [AccessedThroughProperty("TheScreen")]
    private Panel _TheScreen;

    [AccessedThroughProperty("Label1")]
    private gLabel.gLabel _Label1;

    [AccessedThroughProperty("PictureBox1")]
    private PictureBox _PictureBox1;

    internal virtual Panel TheScreen
    {
        [DebuggerNonUserCode]
        get
        {
            return _TheScreen;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _TheScreen = value;
        }
    }

    internal virtual gLabel.gLabel Label1
    {
        [DebuggerNonUserCode]
        get
        {
            return _Label1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _Label1 = value;
        }
    }

    internal virtual PictureBox PictureBox1
    {
        [DebuggerNonUserCode]
        get
        {
            return _PictureBox1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _PictureBox1 = value;
        }
    }

    [DebuggerNonUserCode]
    public TBShowText()
    {
        base.FormClosing += TBShowText_FormClosing;
        base.KeyDown += TBShowText_KeyDown;
        base.Load += TBShowText_Load;
        TrackInstance(this);
        InitializeComponent();
    }

    [DebuggerNonUserCode]
    private static void TrackInstance(object instance)
    {
        lock (instances)
        {
            if (instances.Count == instances.Capacity)
            {
                int target = 0;
                int last = checked(instances.Count - 1);
                int index = 0;
                while (true)
                {
                    if (index > last)
                    {
                        break;
                    }
                    if (instances[index].IsAlive)
                    {
                        if (index != target)
                        {
                            instances[target] = instances[index];
                        }
                        target = checked(target + 1);
                    }
                    index = checked(index + 1);
                }
                instances.RemoveRange(target, checked(instances.Count - target));
                instances.Capacity = instances.Count;
            }
            instances.Add(new WeakReference(RuntimeHelpers.GetObjectValue(instance)));
        }
    }

    [DebuggerNonUserCode]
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
            base.Dispose(disposing);
        }
    }

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
        TheScreen = new Panel();
        PictureBox1 = new PictureBox();
        Label1 = new gLabel.gLabel();
        TheScreen.SuspendLayout();
        ((ISupportInitialize)PictureBox1).BeginInit();
        SuspendLayout();
        TheScreen.BackColor = Color.White;
        TheScreen.BackgroundImageLayout = ImageLayout.Center;
        TheScreen.Controls.Add(PictureBox1);
        TheScreen.Controls.Add(Label1);
        TheScreen.Dock = DockStyle.Fill;
        TheScreen.Location = new Point(0, 0);
        TheScreen.Name = "TheScreen";
        TheScreen.Size = new Size(491, 285);
        TheScreen.TabIndex = 7;
        PictureBox1.BackgroundImage = Resources.tiebreaker;
        PictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
        PictureBox1.Location = new Point(369, 12);
        PictureBox1.Name = "PictureBox1";
        PictureBox1.Size = new Size(100, 50);
        PictureBox1.TabIndex = 1;
        PictureBox1.TabStop = false;
        Label1.Location = new Point(12, 115);
        Label1.Name = "Label1";
        Label1.Size = new Size(261, 161);
        Label1.TabIndex = 0;
        Label1.Text = "Label1";
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(491, 285);
        Controls.Add(TheScreen);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "TBShowText";
        ShowIcon = false;
        SizeGripStyle = SizeGripStyle.Hide;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Text";
        WindowState = FormWindowState.Maximized;
        TheScreen.ResumeLayout(false);
        ((ISupportInitialize)PictureBox1).EndInit();
        ResumeLayout(false);
    }

    private void TBShowText_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    private void TBShowText_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            MyProject.Forms.Main.Focus();
            Close();
        }
    }

    private void TBShowText_Load(object sender, EventArgs e)
    {
        KeyPreview = true;
        TheScreen.Width = checked(base.Width - Globals.Settings.screen_margin_right - Globals.Settings.screen_margin_left);
        TheScreen.Left = Globals.Settings.screen_margin_left;
        TheScreen.Top = Globals.Settings.screen_margin_top;
        TheScreen.Height = checked(base.Height - Globals.Settings.screen_margin_footer - Globals.Settings.screen_margin_top);
        Label1.Width = TheScreen.Width;
        Label1.Height = TheScreen.Height;
    }
}
