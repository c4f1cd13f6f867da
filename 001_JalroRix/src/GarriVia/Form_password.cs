/*
 * Asks for a password in a small tool window with OK and Cancel buttons and a checkbox that
 * reveals the typed characters. The control properties rewire their event handlers whenever a
 * control is assigned, and that is how InitializeComponent connects the checkbox and both buttons.
 * Load clears the box and makes OK the accept button. Each button then writes
 * Globals.EnteredPassword and closes the form.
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

/// <summary>
/// Hands the typed password back through Globals.EnteredPassword. Cancel stores an empty string, so
/// callers cannot tell cancelling apart from an empty password.
/// </summary>
[DesignerGenerated]
internal class Form_password : Form
{
	/// <summary>
	/// Weak references to each constructed instance of this form. Dead entries are removed by
	/// __ENCAddToList.
	/// </summary>
	private static List<WeakReference> __ENCList = new List<WeakReference>();

	[AccessedThroughProperty("password_text")]
	private TextBox _password_text;

	[AccessedThroughProperty("Label1")]
	private Label _Label1;

	[AccessedThroughProperty("show_password")]
	private CheckBox _show_password;

	[AccessedThroughProperty("Button_ok")]
	private Button _Button_ok;

	[AccessedThroughProperty("Button_cancel")]
	private Button _Button_cancel;

	private IContainer components;

	internal virtual TextBox password_text
	{
		[DebuggerNonUserCode]
		get
		{
			return _password_text;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_password_text = value;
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

	internal virtual CheckBox show_password
	{
		[DebuggerNonUserCode]
		get
		{
			return _show_password;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			// Detaches the handler from the old checkbox before attaching it to the new one, so
			// replacing the control does not leave two subscriptions firing.
			EventHandler handler = show_password_CheckedChanged;
			if (_show_password != null)
			{
				_show_password.CheckedChanged -= handler;
			}
			_show_password = value;
			if (_show_password != null)
			{
				_show_password.CheckedChanged += handler;
			}
		}
	}

	internal virtual Button Button_ok
	{
		[DebuggerNonUserCode]
		get
		{
			return _Button_ok;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			EventHandler handler = Button_ok_Click;
			if (_Button_ok != null)
			{
				_Button_ok.Click -= handler;
			}
			_Button_ok = value;
			if (_Button_ok != null)
			{
				_Button_ok.Click += handler;
			}
		}
	}

	internal virtual Button Button_cancel
	{
		[DebuggerNonUserCode]
		get
		{
			return _Button_cancel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			EventHandler handler = Button_cancel_Click;
			if (_Button_cancel != null)
			{
				_Button_cancel.Click -= handler;
			}
			_Button_cancel = value;
			if (_Button_cancel != null)
			{
				_Button_cancel.Click += handler;
			}
		}
	}

	[DebuggerNonUserCode]
	public Form_password()
	{
		base.Load += this.Form_password_Load;
		__ENCAddToList(this);
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	private static void __ENCAddToList(object value)
	{
		lock (__ENCList)
		{
			// Compaction copies each live reference down to writeIndex, keeping their order. It
			// then cuts off the tail of dead entries and shrinks the capacity to the survivors, so
			// the Add below grows the list from that smaller size.
			if (__ENCList.Count == __ENCList.Capacity)
			{
				var writeIndex = 0;
				var lastIndex = __ENCList.Count - 1;
				var readIndex = 0;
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
		password_text = new TextBox();
		Label1 = new Label();
		show_password = new CheckBox();
		Button_ok = new Button();
		Button_cancel = new Button();
		SuspendLayout();
		password_text.Location = new Point(64, 11);
		password_text.Name = "password_text";
		password_text.PasswordChar = '*';
		password_text.Size = new Size(134, 20);
		password_text.TabIndex = 0;
		Label1.AutoSize = true;
		Label1.Location = new Point(5, 14);
		Label1.Name = "Label1";
		Label1.Size = new Size(53, 13);
		Label1.TabIndex = 1;
		Label1.Text = "Password";
		show_password.AutoSize = true;
		show_password.Location = new Point(207, 12);
		show_password.Name = "show_password";
		show_password.Size = new Size(101, 17);
		show_password.TabIndex = 2;
		show_password.Text = "Show password";
		show_password.UseVisualStyleBackColor = true;
		Button_ok.Location = new Point(152, 37);
		Button_ok.Name = "Button_ok";
		Button_ok.Size = new Size(75, 23);
		Button_ok.TabIndex = 3;
		Button_ok.Text = "OK";
		Button_ok.UseVisualStyleBackColor = true;
		Button_cancel.Location = new Point(233, 37);
		Button_cancel.Name = "Button_cancel";
		Button_cancel.Size = new Size(75, 23);
		Button_cancel.TabIndex = 4;
		Button_cancel.Text = "Cancel";
		Button_cancel.UseVisualStyleBackColor = true;
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new Size(315, 67);
		base.ControlBox = false;
		base.Controls.Add(Button_cancel);
		base.Controls.Add(Button_ok);
		base.Controls.Add(show_password);
		base.Controls.Add(Label1);
		base.Controls.Add(password_text);
		ForeColor = Color.Black;
		base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "Form_password";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.SizeGripStyle = SizeGripStyle.Hide;
		base.StartPosition = FormStartPosition.Manual;
		Text = "Administration";
		base.TopMost = true;
		ResumeLayout(false);
		PerformLayout();
	}

	private void show_password_CheckedChanged(object sender, EventArgs e)
	{
		if (show_password.Checked)
		{
			// Setting PasswordChar to '\0' turns masking off, so the text shows as typed.
			// Unchecking the box restores the asterisk mask.
			password_text.PasswordChar = '\0';
		}
		else
		{
			password_text.PasswordChar = '*';
		}
	}

	private void Button_cancel_Click(object sender, EventArgs e)
	{
		Globals.EnteredPassword = "";
		Close();
	}

	private void Button_ok_Click(object sender, EventArgs e)
	{
		// The text is stored exactly as entered, without trimming, so leading or trailing spaces
		// count as part of the password.
		Globals.EnteredPassword = password_text.Text;
		Close();
	}

	private void Form_password_Load(object sender, EventArgs e)
	{
		// The box starts empty, and setting AcceptButton lets the Enter key run Button_ok_Click
		// just like clicking OK.
		password_text.Text = "";
		base.AcceptButton = Button_ok;
	}
}
