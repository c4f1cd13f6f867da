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
			global::System.EventHandler handler = new global::System.EventHandler(Label1_Click);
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
		lock (list)
		{
			if (list.Count == list.Capacity)
			{
				int target = 0;
				int last = checked(list.Count - 1);
				int index = 0;
				while (index <= last)
				{
					if (list[index].IsAlive)
					{
						if (index != target)
						{
							list[target] = list[index];
						}
						target = checked(target + 1);
					}
					index = checked(index + 1);
				}
				list.RemoveRange(target, checked(list.Count - target));
				list.Capacity = list.Count;
			}
			list.Add(new global::System.WeakReference(RuntimeHelpers.GetObjectValue(instance)));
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
		((global::System.Windows.Forms.Control)this).SuspendLayout();
		((global::System.Windows.Forms.Control)Label1).Dock = global::System.Windows.Forms.DockStyle.Fill;
		((global::System.Windows.Forms.Control)Label1).Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
		((global::System.Windows.Forms.Control)Label1).ForeColor = global::System.Drawing.Color.Black;
		((global::System.Windows.Forms.Control)Label1).Location = new global::System.Drawing.Point(0, 0);
		((global::System.Windows.Forms.Control)Label1).Name = "Label1";
		((global::System.Windows.Forms.Control)Label1).Size = new global::System.Drawing.Size(192, 49);
		((global::System.Windows.Forms.Control)Label1).TabIndex = 0;
		((global::System.Windows.Forms.Control)Label1).Text = "Tag Updated";
		Label1.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
		global::System.Drawing.SizeF autoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		((global::System.Windows.Forms.ContainerControl)(object)this).AutoScaleDimensions = autoScaleDimensions;
		((global::System.Windows.Forms.ContainerControl)(object)this).AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		((global::System.Windows.Forms.Control)this).BackColor = global::System.Drawing.Color.FromArgb(192, 192, 255);
		((global::System.Windows.Forms.Form)this).ClientSize = new global::System.Drawing.Size(192, 49);
		((global::System.Windows.Forms.Control.ControlCollection)((global::System.Windows.Forms.Control)this).Controls).Add((global::System.Windows.Forms.Control)(object)Label1);
		((global::System.Windows.Forms.Form)this).FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.None;
		((global::System.Windows.Forms.Form)this).MaximizeBox = false;
		((global::System.Windows.Forms.Form)this).MinimizeBox = false;
		((global::System.Windows.Forms.Control)this).Name = "UpdateMessage";
		((global::System.Windows.Forms.Form)this).StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
		((global::System.Windows.Forms.Control)this).Text = "UpdateMessage";
		((global::System.Windows.Forms.Control)this).ResumeLayout(false);
	}

	private void Label1_Click(object sender, global::System.EventArgs e)
	{
	}

	private static List<global::System.WeakReference> list = new List<global::System.WeakReference>();
}
