/*
 * Shows a read-only, multiline text box in a large bold font. The box has no border and fills a
 * white window padded by 20 pixels, and it scrolls vertically when the text is long. Nothing in
 * this form sets the text. Each instance is tracked by a weak reference, and the form's designer
 * components are disposed with it.
 */
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GarriVia;

[DesignerGenerated]
internal class Form_bignotes : Form
{
	/// <summary>
	/// Weak references to each constructed instance of this form. An entry goes dead once its form
	/// is collected, and __ENCAddToList prunes such entries.
	/// </summary>
	private static List<WeakReference> __ENCList = new List<WeakReference>();

	[AccessedThroughProperty("TextBox1")]
	private TextBox _TextBox1;

	private IContainer components;

	internal virtual TextBox TextBox1
	{
		[DebuggerNonUserCode]
		get
		{
			return _TextBox1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_TextBox1 = value;
		}
	}

	[DebuggerNonUserCode]
	public Form_bignotes()
	{
		__ENCAddToList(this);
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	private static void __ENCAddToList(object value)
	{
		lock (__ENCList)
		{
			// Pruning runs only when the list is full, so the next Add would otherwise grow it.
			// For example, at capacity 4 holding live, dead, live, dead, the list compacts to 2
			// live entries with capacity 2 before the new one is added.
			if (__ENCList.Count == __ENCList.Capacity)
			{
				int writeIndex = 0;
				int lastIndex = __ENCList.Count - 1;
				int readIndex = 0;
				while (true)
				{
					if (readIndex > lastIndex)
					{
						break;
					}
					if (__ENCList[readIndex].IsAlive)
					{
						if (readIndex != writeIndex)
						{
							__ENCList[writeIndex] = __ENCList[readIndex];
						}
						writeIndex = checked(writeIndex + 1);
					}
					readIndex = checked(readIndex + 1);
				}
				__ENCList.RemoveRange(writeIndex, checked(__ENCList.Count - writeIndex));
				__ENCList.Capacity = __ENCList.Count;
			}
			__ENCList.Add(new WeakReference(RuntimeHelpers.GetObjectValue(value)));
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
		TextBox1 = new TextBox();
		SuspendLayout();
		TextBox1.BackColor = Color.White;
		TextBox1.BorderStyle = BorderStyle.None;
		TextBox1.Dock = DockStyle.Fill;
		TextBox1.Font = new Font("Microsoft Sans Serif", 36f, FontStyle.Bold, GraphicsUnit.Point, 0);
		TextBox1.ForeColor = Color.Black;
		TextBox1.Location = new Point(20, 20);
		TextBox1.Multiline = true;
		TextBox1.Name = "TextBox1";
		TextBox1.ReadOnly = true;
		TextBox1.ScrollBars = ScrollBars.Vertical;
		TextBox1.Size = new Size(769, 436);
		TextBox1.TabIndex = 0;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.White;
		base.ClientSize = new Size(809, 476);
		base.Controls.Add(TextBox1);
		ForeColor = Color.Black;
		base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
		base.Name = "Form_bignotes";
		base.Padding = new Padding(20);
		base.SizeGripStyle = SizeGripStyle.Hide;
		base.StartPosition = FormStartPosition.Manual;
		Text = "Question Notes...";
		ResumeLayout(false);
		PerformLayout();
	}
}
