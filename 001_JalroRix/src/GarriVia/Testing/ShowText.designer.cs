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

namespace GarriVia.Testing;

[DesignerGenerated]
internal class ShowText : Form
{
	private static List<WeakReference> instances = new List<WeakReference>();

	private IContainer components;

	[AccessedThroughProperty("TheScreen")]
	private Panel _TheScreen;

	[AccessedThroughProperty("Label1")]
	private gLabel.gLabel _Label1;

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

	[DebuggerNonUserCode]
	public ShowText()
	{
		base.FormClosing += ShowText_FormClosing;
		base.KeyDown += ShowText_KeyDown;
		base.Load += ShowText_Load;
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
		Label1 = new gLabel.gLabel();
		TheScreen.SuspendLayout();
		SuspendLayout();
		TheScreen.BackColor = Color.Transparent;
		TheScreen.Controls.Add(Label1);
		TheScreen.Dock = DockStyle.Fill;
		TheScreen.Location = new Point(0, 0);
		TheScreen.Name = "TheScreen";
		TheScreen.Size = new Size(491, 285);
		TheScreen.TabIndex = 7;
		Label1.Dock = DockStyle.Fill;
		Label1.Location = new Point(0, 0);
		Label1.Name = "Label1";
		Label1.Size = new Size(491, 285);
		Label1.TabIndex = 0;
		Label1.Text = "Label1";
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(491, 285);
		Controls.Add(TheScreen);
		FormBorderStyle = FormBorderStyle.None;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "ShowText";
		ShowIcon = false;
		SizeGripStyle = SizeGripStyle.Hide;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Text";
		WindowState = FormWindowState.Maximized;
		TheScreen.ResumeLayout(false);
		ResumeLayout(false);
	}

	private void ShowText_FormClosing(object sender, FormClosingEventArgs e)
	{
	}

	private void ShowText_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Escape)
		{
			MyProject.Forms.Main.Focus();
			Close();
		}
	}

	private void ShowText_Load(object sender, EventArgs e)
	{
		KeyPreview = true;
		TopMost = true;
		TheScreen.Left = 0;
		TheScreen.Top = 0;
		TheScreen.Width = ClientSize.Width;
		TheScreen.Height = ClientSize.Height;
		Label1.Dock = DockStyle.Fill;
	}
}
