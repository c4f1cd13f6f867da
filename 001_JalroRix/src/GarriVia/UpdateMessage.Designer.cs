using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace GarriVia;

[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
internal class UpdateMessage : global::System.Windows.Forms.Form
{
	private global::System.ComponentModel.IContainer components;

	[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
	private global::System.Windows.Forms.Label _Label1;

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
			global::System.EventHandler handler = Label1_Click;
			if (_Label1 != null)
			{
				_Label1.Click -= handler;
			}
			_Label1 = value;
			if (_Label1 != null)
			{
				_Label1.Click += handler;
			}
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	public UpdateMessage()
	{
		TrackInstance(this);
		InitializeComponent();
	}

	[global::System.Diagnostics.DebuggerNonUserCode]
	private static void TrackInstance(object instance)
	{
		lock (instanceList)
		{
			if (instanceList.Count == instanceList.Capacity)
			{
				int target = 0;
				int last = checked(instanceList.Count - 1);
				int index = 0;
				while (index <= last)
				{
					if (instanceList[index].IsAlive)
					{
						if (index != target)
						{
							instanceList[target] = instanceList[index];
						}
						target = checked(target + 1);
					}
					index = checked(index + 1);
				}
				instanceList.RemoveRange(target, checked(instanceList.Count - target));
				instanceList.Capacity = instanceList.Count;
			}
			instanceList.Add(new global::System.WeakReference(RuntimeHelpers.GetObjectValue(instance)));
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
			base.Dispose(disposing);
		}
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	private void InitializeComponent()
	{
		Label1 = new global::System.Windows.Forms.Label();
		SuspendLayout();
		Label1.Dock = global::System.Windows.Forms.DockStyle.Fill;
		Label1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		Label1.ForeColor = global::System.Drawing.Color.Black;
		Label1.Location = new global::System.Drawing.Point(0, 0);
		Label1.Name = "Label1";
		Label1.Size = new global::System.Drawing.Size(192, 49);
		Label1.TabIndex = 0;
		Label1.Text = "Tag Updated";
		Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		BackColor = global::System.Drawing.Color.FromArgb(192, 192, 255);
		ClientSize = new global::System.Drawing.Size(192, 49);
		Controls.Add(Label1);
		FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "UpdateMessage";
		StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
		Text = "UpdateMessage";
		ResumeLayout(false);
	}

	private void Label1_Click(object sender, global::System.EventArgs e)
	{
	}

	private static List<global::System.WeakReference> instanceList = new List<global::System.WeakReference>();
}
