using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ns0;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GarriVia;

[DesignerGenerated]
internal class ShowSlide : Form
{
    private IContainer components;

    private string slideText;

    private DataTable slideTable;

    [AccessedThroughProperty("TheScreen")]
    private Panel _TheScreen;

    [AccessedThroughProperty("slideshow_PictureBox")]
    private PictureBox _slideshow_PictureBox;

    [AccessedThroughProperty("Label1")]
    private Label _Label1;

    [AccessedThroughProperty("SlideTableLayoutPanel")]
    private Class8 _SlideTableLayoutPanel;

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

    internal virtual PictureBox slideshow_PictureBox
    {
        [DebuggerNonUserCode]
        get
        {
            return _slideshow_PictureBox;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _slideshow_PictureBox = value;
        }
    }

    internal virtual Label Label1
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

    internal virtual Class8 SlideTableLayoutPanel
    {
        [DebuggerNonUserCode]
        get
        {
            return _SlideTableLayoutPanel;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _SlideTableLayoutPanel = value;
        }
    }

    public ShowSlide()
    {
        base.KeyDown += ShowSlide_KeyDown;
        base.FormClosed += ShowSlide_FormClosed;
        base.Load += ShowSlide_Load;
        slideTable = new System.Data.DataTable();
        InitializeComponent();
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
        TheScreen = new System.Windows.Forms.Panel();
        SlideTableLayoutPanel = new GarriVia.Class8();
        Label1 = new System.Windows.Forms.Label();
        slideshow_PictureBox = new System.Windows.Forms.PictureBox();
        TheScreen.SuspendLayout();
        SlideTableLayoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)slideshow_PictureBox).BeginInit();
        base.SuspendLayout();
        TheScreen.BackColor = System.Drawing.Color.Transparent;
        TheScreen.Controls.Add(SlideTableLayoutPanel);
        TheScreen.Dock = System.Windows.Forms.DockStyle.Fill;
        TheScreen.Location = new System.Drawing.Point(0, 0);
        TheScreen.Margin = new System.Windows.Forms.Padding(0);
        TheScreen.Name = "TheScreen";
        TheScreen.Size = new System.Drawing.Size(909, 482);
        TheScreen.TabIndex = 5;
        SlideTableLayoutPanel.ColumnCount = 1;
        SlideTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
        SlideTableLayoutPanel.Controls.Add(Label1, 0, 1);
        SlideTableLayoutPanel.Controls.Add(slideshow_PictureBox, 0, 0);
        SlideTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        SlideTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
        SlideTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
        SlideTableLayoutPanel.Name = "SlideTableLayoutPanel";
        SlideTableLayoutPanel.RowCount = 2;
        SlideTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 88f));
        SlideTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12f));
        SlideTableLayoutPanel.Size = new System.Drawing.Size(909, 482);
        SlideTableLayoutPanel.TabIndex = 4;
        Label1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
        Label1.Dock = System.Windows.Forms.DockStyle.Fill;
        Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        Label1.ForeColor = System.Drawing.Color.Blue;
        Label1.Location = new System.Drawing.Point(0, 424);
        Label1.Margin = new System.Windows.Forms.Padding(0);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(909, 58);
        Label1.TabIndex = 3;
        Label1.Text = "Game starts in 10 minutes";
        Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        Label1.UseMnemonic = false;
        Label1.Visible = false;
        slideshow_PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        slideshow_PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
        slideshow_PictureBox.Location = new System.Drawing.Point(0, 0);
        slideshow_PictureBox.Margin = new System.Windows.Forms.Padding(0);
        slideshow_PictureBox.Name = "slideshow_PictureBox";
        slideshow_PictureBox.Size = new System.Drawing.Size(909, 424);
        slideshow_PictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        slideshow_PictureBox.TabIndex = 1;
        slideshow_PictureBox.TabStop = false;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(909, 482);
        base.ControlBox = false;
        base.Controls.Add(TheScreen);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        base.Name = "ShowSlide";
        base.ShowIcon = false;
        base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = "SlideShow";
        base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        TheScreen.ResumeLayout(false);
        SlideTableLayoutPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)slideshow_PictureBox).EndInit();
        base.ResumeLayout(false);
    }

    private void ShowSlide_FormClosed(object sender, FormClosedEventArgs e)
    {
        AudienceDisplayBridge.ResumeAfterSlideshow(Class1.Forms.Main);
        Class1.Forms.Main.Focus();
    }

    private void ShowSlide_Load(object sender, EventArgs e)
    {
        KeyPreview = true;
        TopMost = true;
        Class21.smethod_0(this);
    }

    private void ShowSlide_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            Class1.Forms.Main.slideshow_Timer.Stop();
            Class1.Forms.Main.slideshow_preview_image.Visible = false;
            Class1.Forms.Main.slideshow_pause.BackColor = System.Drawing.Color.Transparent;
            Class1.Forms.Main.Preview_label.Visible = true;
            Class1.Forms.Main.Focus();
            Close();
        }
    }
}
