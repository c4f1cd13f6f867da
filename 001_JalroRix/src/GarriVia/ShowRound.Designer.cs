using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ns0;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GarriVia;

[DesignerGenerated]
internal class ShowRound : Form
{

    private IContainer components;

    [AccessedThroughProperty("fake_title")]
    private Label _fake_title;

    [AccessedThroughProperty("tlp")]
    private TableLayoutPanel _tlp;

    [AccessedThroughProperty("tlp2")]
    private TableLayoutPanel _tlp2;

    [AccessedThroughProperty("TheScreen")]
    private Panel _TheScreen;

    internal virtual Label fake_title
    {
        [DebuggerNonUserCode]
        get
        {
            return _fake_title;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _fake_title = value;
        }
    }

    internal virtual TableLayoutPanel tlp
    {
        [DebuggerNonUserCode]
        get
        {
            return _tlp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _tlp = value;
        }
    }

    internal virtual TableLayoutPanel tlp2
    {
        [DebuggerNonUserCode]
        get
        {
            return _tlp2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        [DebuggerNonUserCode]
        set
        {
            _tlp2 = value;
        }
    }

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

    [DebuggerNonUserCode]
    public ShowRound()
    {
        base.KeyDown += ShowRound_KeyDown;
        base.FormClosed += ShowRound_FormClosed;
        base.Load += ShowRound_Load;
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
        fake_title = new System.Windows.Forms.Label();
        tlp = new System.Windows.Forms.TableLayoutPanel();
        tlp2 = new System.Windows.Forms.TableLayoutPanel();
        TheScreen = new System.Windows.Forms.Panel();
        TheScreen.SuspendLayout();
        base.SuspendLayout();
        fake_title.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
        fake_title.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        fake_title.Location = new System.Drawing.Point(10, 7);
        fake_title.Name = "fake_title";
        fake_title.Size = new System.Drawing.Size(710, 25);
        fake_title.TabIndex = 0;
        fake_title.Text = "Results";
        fake_title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        tlp.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        tlp.AutoSize = true;
        tlp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        tlp.ColumnCount = 4;
        tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85f));
        tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp.Location = new System.Drawing.Point(7, 92);
        tlp.Name = "tlp";
        tlp.RowCount = 2;
        tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
        tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
        tlp.Size = new System.Drawing.Size(180, 0);
        tlp.TabIndex = 2;
        tlp2.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        tlp2.AutoSize = true;
        tlp2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        tlp2.ColumnCount = 4;
        tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85f));
        tlp2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5f));
        tlp2.Location = new System.Drawing.Point(446, 92);
        tlp2.Name = "tlp2";
        tlp2.RowCount = 2;
        tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
        tlp2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20f));
        tlp2.Size = new System.Drawing.Size(180, 0);
        tlp2.TabIndex = 3;
        TheScreen.BackColor = System.Drawing.Color.Transparent;
        TheScreen.Controls.Add(fake_title);
        TheScreen.Controls.Add(tlp);
        TheScreen.Controls.Add(tlp2);
        TheScreen.Location = new System.Drawing.Point(3, 1);
        TheScreen.Name = "TheScreen";
        TheScreen.Size = new System.Drawing.Size(731, 346);
        TheScreen.TabIndex = 4;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(735, 350);
        base.ControlBox = false;
        base.Controls.Add(TheScreen);
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        base.Name = "ShowRound";
        base.ShowIcon = false;
        base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = "Round";
        base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        TheScreen.ResumeLayout(false);
        TheScreen.PerformLayout();
        base.ResumeLayout(false);
    }

    private void ShowRound_FormClosed(object sender, FormClosedEventArgs e)
    {
        Class1.Forms.Main.Focus();
    }

    private void ShowRound_Load(object sender, EventArgs e)
    {
        base.KeyPreview = true;
        DoubleBuffered = true;
    }

    private void ShowRound_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            Class1.Forms.Main.Focus();
            Close();
        }
        if (e.KeyCode == Keys.D1)
        {
            IEnumerator enumerator = tlp.Controls.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Control control = (Control)enumerator.Current;
                    TableLayoutPanelCellPosition cellPosition = tlp.GetCellPosition(control);
                    if ((cellPosition.Column == 0 || cellPosition.Column == 1) && (Operators.CompareString(control.Text, "1st", TextCompare: false) == 0 || Operators.CompareString(control.Text, "1", TextCompare: false) == 0))
                    {
                        control.Visible = true;
                        Class11.smethod_0(tlp, 0, cellPosition.Row).Visible = true;
                        Class11.smethod_0(tlp, 1, cellPosition.Row).Visible = true;
                        Class11.smethod_0(tlp, 2, cellPosition.Row).Visible = true;
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
        }
        if (e.KeyCode == Keys.D2)
        {
            IEnumerator enumerator = tlp.Controls.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Control control = (Control)enumerator.Current;
                    TableLayoutPanelCellPosition cellPosition = tlp.GetCellPosition(control);
                    if ((cellPosition.Column == 0 || cellPosition.Column == 1) && (Operators.CompareString(control.Text, "2nd", TextCompare: false) == 0 || Operators.CompareString(control.Text, "2", TextCompare: false) == 0))
                    {
                        control.Visible = true;
                        Class11.smethod_0(tlp, 0, cellPosition.Row).Visible = true;
                        Class11.smethod_0(tlp, 1, cellPosition.Row).Visible = true;
                        Class11.smethod_0(tlp, 2, cellPosition.Row).Visible = true;
                    }
                }
            }
            finally
            {
                if (enumerator is IDisposable)
                {
                    (enumerator as IDisposable).Dispose();
                }
            }
        }
        if (e.KeyCode != Keys.D3)
        {
            return;
        }

        IEnumerator cells = tlp.Controls.GetEnumerator();
        try
        {
            while (cells.MoveNext())
            {
                Control cell = (Control)cells.Current;
                TableLayoutPanelCellPosition position = tlp.GetCellPosition(cell);
                if ((position.Column == 0 || position.Column == 1) && (Operators.CompareString(cell.Text, "3rd", TextCompare: false) == 0 || Operators.CompareString(cell.Text, "3", TextCompare: false) == 0))
                {
                    cell.Visible = true;
                    Class11.smethod_0(tlp, 0, position.Row).Visible = true;
                    Class11.smethod_0(tlp, 1, position.Row).Visible = true;
                    Class11.smethod_0(tlp, 2, position.Row).Visible = true;
                }
            }
        }
        finally
        {
            if (cells is IDisposable)
            {
                (cells as IDisposable).Dispose();
            }
        }
    }
}
