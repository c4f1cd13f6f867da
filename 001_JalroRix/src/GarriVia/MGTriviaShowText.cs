/*
 * Shows a full-screen, borderless trivia screen: a question with an optional picture, four answer
 * lines, and a header with round, category and timer over a stretched background image. The
 * constructor attaches the form's event handlers, records a weak reference to the new instance,
 * sets `counter` to 0 and `q_delay` to 6, and then builds the control tree in
 * `InitializeComponent`. Other code fills the labels and images through the internal properties.
 * Pressing Escape moves focus to `Class1.Forms.Main` and closes this form, and the Load handler
 * turns on double buffering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ns0;
using ns2;

namespace GarriVia;

[DesignerGenerated]
internal class MGTriviaShowText : Form
{
	/// <summary>
	/// Holds a weak reference to every instance ever constructed, so the list never keeps a closed
	/// form alive; dead entries are removed only inside `AddToInstanceList`. The list is shared by
	/// all instances and locked on itself.
	/// </summary>
	private static List<WeakReference> instanceList = new List<WeakReference>();

	private IContainer components;

	/// <summary>
	/// Each control field below is reached only through the virtual property named in its
	/// attribute. Each of those properties has a plain getter and a setter marked `Synchronized`.
	/// </summary>
	[AccessedThroughProperty("DoubleBufferedPanel_bottom")]
	private Class7 _DoubleBufferedPanel_bottom;

	[AccessedThroughProperty("WMP_player")]
	private AxWMPLib.AxWindowsMediaPlayer _WMP_player;

	[AccessedThroughProperty("PictureBox1")]
	private PictureBox _PictureBox1;

	[AccessedThroughProperty("DoubleBufferedTableLayoutPanel3")]
	private Class8 _DoubleBufferedTableLayoutPanel3;

	[AccessedThroughProperty("DoubleBufferedTableLayoutAnswersPanel")]
	private Class8 _DoubleBufferedTableLayoutAnswersPanel;

	[AccessedThroughProperty("Answer3")]
	private Label _Answer3;

	[AccessedThroughProperty("Answer4")]
	private Label _Answer4;

	[AccessedThroughProperty("Answer1")]
	private Label _Answer1;

	[AccessedThroughProperty("Answer2")]
	private Label _Answer2;

	[AccessedThroughProperty("NewImage")]
	private PictureBox _NewImage;

	[AccessedThroughProperty("DoubleBufferedTableLayoutPanel5")]
	private Class8 _DoubleBufferedTableLayoutPanel5;

	[AccessedThroughProperty("label_question")]
	private Label _label_question;

	[AccessedThroughProperty("Label_timer")]
	private Label _Label_timer;

	[AccessedThroughProperty("DoubleBufferedTableLayoutPanel1")]
	private Class8 _DoubleBufferedTableLayoutPanel1;

	[AccessedThroughProperty("Label_round")]
	private Label _Label_round;

	[AccessedThroughProperty("Label_category")]
	private Label _Label_category;

	[AccessedThroughProperty("TableLayoutPanel_body")]
	private Class8 _TableLayoutPanel_body;

	[AccessedThroughProperty("DoubleBufferedPanel_top")]
	private Class7 _DoubleBufferedPanel_top;

	[AccessedThroughProperty("trivia_logo_picture_panel")]
	private Class7 _trivia_logo_picture_panel;

	[AccessedThroughProperty("PictureBox4")]
	private PictureBox _PictureBox4;

	[AccessedThroughProperty("DoubleBufferedTableLayoutPanel2")]
	private Class8 _DoubleBufferedTableLayoutPanel2;

	[AccessedThroughProperty("DoubleBufferedPanel1")]
	private Class7 _DoubleBufferedPanel1;

	private int counter;

	/// <summary>
	/// Public so other code can read or change it; the constructor starts it at 6.
	/// </summary>
	public int q_delay;

	/// <summary>
	/// Because the setter is `Synchronized`, assigning the property takes a lock on this form
	/// instance. The getter takes no lock, so a read can run while another thread is setting the
	/// field.
	/// </summary>
	internal virtual Class7 DoubleBufferedPanel_bottom
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedPanel_bottom;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedPanel_bottom = value;
		}
	}

	internal virtual AxWMPLib.AxWindowsMediaPlayer WMP_player
	{
		[DebuggerNonUserCode]
		get
		{
			return _WMP_player;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_WMP_player = value;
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

	internal virtual Class8 DoubleBufferedTableLayoutPanel3
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedTableLayoutPanel3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedTableLayoutPanel3 = value;
		}
	}

	internal virtual Class8 DoubleBufferedTableLayoutAnswersPanel
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedTableLayoutAnswersPanel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedTableLayoutAnswersPanel = value;
		}
	}

	internal virtual Label Answer3
	{
		[DebuggerNonUserCode]
		get
		{
			return _Answer3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Answer3 = value;
		}
	}

	internal virtual Label Answer4
	{
		[DebuggerNonUserCode]
		get
		{
			return _Answer4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Answer4 = value;
		}
	}

	internal virtual Label Answer1
	{
		[DebuggerNonUserCode]
		get
		{
			return _Answer1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Answer1 = value;
		}
	}

	internal virtual Label Answer2
	{
		[DebuggerNonUserCode]
		get
		{
			return _Answer2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Answer2 = value;
		}
	}

	internal virtual PictureBox NewImage
	{
		[DebuggerNonUserCode]
		get
		{
			return _NewImage;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_NewImage = value;
		}
	}

	internal virtual Class8 DoubleBufferedTableLayoutPanel5
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedTableLayoutPanel5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedTableLayoutPanel5 = value;
		}
	}

	internal virtual Label label_question
	{
		[DebuggerNonUserCode]
		get
		{
			return _label_question;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_label_question = value;
		}
	}

	internal virtual Label Label_timer
	{
		[DebuggerNonUserCode]
		get
		{
			return _Label_timer;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Label_timer = value;
		}
	}

	internal virtual Class8 DoubleBufferedTableLayoutPanel1
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedTableLayoutPanel1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedTableLayoutPanel1 = value;
		}
	}

	internal virtual Label Label_round
	{
		[DebuggerNonUserCode]
		get
		{
			return _Label_round;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Label_round = value;
		}
	}

	internal virtual Label Label_category
	{
		[DebuggerNonUserCode]
		get
		{
			return _Label_category;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_Label_category = value;
		}
	}

	internal virtual Class8 TableLayoutPanel_body
	{
		[DebuggerNonUserCode]
		get
		{
			return _TableLayoutPanel_body;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_TableLayoutPanel_body = value;
		}
	}

	internal virtual Class7 DoubleBufferedPanel_top
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedPanel_top;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedPanel_top = value;
		}
	}

	internal virtual Class7 trivia_logo_picture_panel
	{
		[DebuggerNonUserCode]
		get
		{
			return _trivia_logo_picture_panel;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_trivia_logo_picture_panel = value;
		}
	}

	internal virtual PictureBox PictureBox4
	{
		[DebuggerNonUserCode]
		get
		{
			return _PictureBox4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_PictureBox4 = value;
		}
	}

	internal virtual Class8 DoubleBufferedTableLayoutPanel2
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedTableLayoutPanel2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedTableLayoutPanel2 = value;
		}
	}

	internal virtual Class7 DoubleBufferedPanel1
	{
		[DebuggerNonUserCode]
		get
		{
			return _DoubleBufferedPanel1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_DoubleBufferedPanel1 = value;
		}
	}

	/// <summary>
	/// Handlers are attached before `InitializeComponent` runs, so they are already in place when
	/// the form first loads. The control tree must exist before anything uses the control
	/// properties, and `InitializeComponent` is the step that creates it.
	/// </summary>
	public MGTriviaShowText()
	{
		FormClosing += MGTriviaShowText_FormClosing;
		KeyDown += MGTriviaShowText_KeyDown;
		base.Load += MGTriviaShowText_Load;
		AddToInstanceList(this);
		counter = 0;
		q_delay = 6;
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	private static void AddToInstanceList(object instance)
	{
		lock (instanceList)
		{
			// Compaction runs only when the list is full, meaning the next `Add` would grow it.
			// For example, with Capacity 4 and 4 entries where indices 1 and 2 are dead: index 0
			// stays in place, index 3 moves to slot 1, and `alive` ends at 2. `RemoveRange(2, 2)`
			// then leaves 2 entries, and Capacity becomes 2. On the very first call the list is
			// empty with Capacity 0, so the loop does nothing and `Add` simply grows the list.
			if (instanceList.Count == instanceList.Capacity)
			{
				int alive = 0;
				for (int index = 0; index < instanceList.Count; index++)
				{
					if (instanceList[index].IsAlive)
					{
						if (index != alive)
						{
							instanceList[alive] = instanceList[index];
						}
						alive++;
					}
				}
				instanceList.RemoveRange(alive, instanceList.Count - alive);
				// Shrinking Capacity down to Count means the following `Add` grows the list again.
				// Compaction therefore happens next only after that new capacity has filled up.
				instanceList.Capacity = instanceList.Count;
			}
			instanceList.Add(new WeakReference(instance));
		}
	}

	/// <summary>
	/// `components` is disposed only when `disposing` is true. The `finally` block makes sure the
	/// base disposal still runs even if `components.Dispose` throws.
	/// </summary>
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

	/// <summary>
	/// Builds the control tree with layout suspended, then resumes layout on each container. A
	/// 1280x720 background panel holds a 6-column, 7-row table. Row 1 holds the round label at
	/// column 1, the category at column 2 and the timer at column 4. The body sits at column 1, row
	/// 3, spanning 4 columns and 3 rows. The body's top row splits 65/35 between the question label
	/// and `NewImage`. Its bottom row holds the hidden media player, `PictureBox1` and the answers
	/// table, where answers 1 to 4 sit in rows 0, 2, 4 and 6 with thin spacer rows between them.
	/// </summary>
	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MGTriviaShowText));
		DoubleBufferedPanel1 = new Class7();
		DoubleBufferedTableLayoutPanel1 = new Class8();
		TableLayoutPanel_body = new Class8();
		DoubleBufferedPanel_top = new Class7();
		trivia_logo_picture_panel = new Class7();
		PictureBox4 = new PictureBox();
		DoubleBufferedTableLayoutPanel2 = new Class8();
		DoubleBufferedTableLayoutPanel5 = new Class8();
		NewImage = new PictureBox();
		label_question = new Label();
		DoubleBufferedPanel_bottom = new Class7();
		WMP_player = new AxWMPLib.AxWindowsMediaPlayer();
		PictureBox1 = new PictureBox();
		DoubleBufferedTableLayoutPanel3 = new Class8();
		DoubleBufferedTableLayoutAnswersPanel = new Class8();
		Answer3 = new Label();
		Answer4 = new Label();
		Answer1 = new Label();
		Answer2 = new Label();
		Label_round = new Label();
		Label_category = new Label();
		Label_timer = new Label();
		DoubleBufferedPanel1.SuspendLayout();
		DoubleBufferedTableLayoutPanel1.SuspendLayout();
		TableLayoutPanel_body.SuspendLayout();
		DoubleBufferedPanel_top.SuspendLayout();
		trivia_logo_picture_panel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)PictureBox4).BeginInit();
		DoubleBufferedTableLayoutPanel2.SuspendLayout();
		DoubleBufferedTableLayoutPanel5.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)NewImage).BeginInit();
		DoubleBufferedPanel_bottom.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)WMP_player).BeginInit();
		((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
		DoubleBufferedTableLayoutPanel3.SuspendLayout();
		DoubleBufferedTableLayoutAnswersPanel.SuspendLayout();
		SuspendLayout();
		DoubleBufferedPanel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		DoubleBufferedPanel1.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedPanel1.BackgroundImage = Class25.new_mgt_background_mc;
		DoubleBufferedPanel1.BackgroundImageLayout = ImageLayout.Stretch;
		DoubleBufferedPanel1.Controls.Add(DoubleBufferedTableLayoutPanel1);
		DoubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedPanel1.Margin = new Padding(0);
		DoubleBufferedPanel1.Name = "DoubleBufferedPanel1";
		DoubleBufferedPanel1.Size = new System.Drawing.Size(1280, 720);
		DoubleBufferedPanel1.TabIndex = 48;
		DoubleBufferedTableLayoutPanel1.ColumnCount = 6;
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.809857f));
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40.26932f));
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 42.83484f));
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.875978f));
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 11.80303f));
		DoubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.406984f));
		DoubleBufferedTableLayoutPanel1.Controls.Add(Label_round, 1, 1);
		DoubleBufferedTableLayoutPanel1.Controls.Add(Label_category, 2, 1);
		DoubleBufferedTableLayoutPanel1.Controls.Add(Label_timer, 4, 1);
		DoubleBufferedTableLayoutPanel1.Controls.Add(TableLayoutPanel_body, 1, 3);
		DoubleBufferedTableLayoutPanel1.Dock = DockStyle.Fill;
		DoubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedTableLayoutPanel1.Margin = new Padding(0);
		DoubleBufferedTableLayoutPanel1.Name = "DoubleBufferedTableLayoutPanel1";
		DoubleBufferedTableLayoutPanel1.RowCount = 7;
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 1.176959f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 8.194445f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 1.805556f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 41.66667f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 2.777778f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 39.98165f));
		DoubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4.203859f));
		DoubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(1280, 720);
		DoubleBufferedTableLayoutPanel1.TabIndex = 0;
		TableLayoutPanel_body.BackColor = System.Drawing.Color.Transparent;
		TableLayoutPanel_body.ColumnCount = 1;
		DoubleBufferedTableLayoutPanel1.SetColumnSpan(TableLayoutPanel_body, 4);
		TableLayoutPanel_body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		TableLayoutPanel_body.Controls.Add(DoubleBufferedPanel_top, 0, 0);
		TableLayoutPanel_body.Controls.Add(DoubleBufferedPanel_bottom, 0, 2);
		TableLayoutPanel_body.Dock = DockStyle.Fill;
		TableLayoutPanel_body.Location = new System.Drawing.Point(23, 80);
		TableLayoutPanel_body.Margin = new Padding(0);
		TableLayoutPanel_body.Name = "TableLayoutPanel_body";
		TableLayoutPanel_body.RowCount = 3;
		DoubleBufferedTableLayoutPanel1.SetRowSpan(TableLayoutPanel_body, 3);
		TableLayoutPanel_body.RowStyles.Add(new RowStyle(SizeType.Percent, 49.50658f));
		TableLayoutPanel_body.RowStyles.Add(new RowStyle(SizeType.Percent, 3.125f));
		TableLayoutPanel_body.RowStyles.Add(new RowStyle(SizeType.Percent, 47.36842f));
		TableLayoutPanel_body.Size = new System.Drawing.Size(1238, 608);
		TableLayoutPanel_body.TabIndex = 48;
		DoubleBufferedPanel_top.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		DoubleBufferedPanel_top.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedPanel_top.Controls.Add(trivia_logo_picture_panel);
		DoubleBufferedPanel_top.Controls.Add(DoubleBufferedTableLayoutPanel2);
		DoubleBufferedPanel_top.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedPanel_top.Margin = new Padding(0);
		DoubleBufferedPanel_top.Name = "DoubleBufferedPanel_top";
		DoubleBufferedPanel_top.Size = new System.Drawing.Size(1238, 301);
		DoubleBufferedPanel_top.TabIndex = 0;
		trivia_logo_picture_panel.BackColor = System.Drawing.Color.Transparent;
		trivia_logo_picture_panel.Controls.Add(PictureBox4);
		trivia_logo_picture_panel.Location = new System.Drawing.Point(671, 20);
		trivia_logo_picture_panel.Name = "trivia_logo_picture_panel";
		trivia_logo_picture_panel.Padding = new Padding(30);
		trivia_logo_picture_panel.Size = new System.Drawing.Size(196, 163);
		trivia_logo_picture_panel.TabIndex = 1;
		PictureBox4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		PictureBox4.BackColor = System.Drawing.Color.Black;
		PictureBox4.BackgroundImage = Class25.mgt2;
		PictureBox4.BackgroundImageLayout = ImageLayout.Zoom;
		PictureBox4.Location = new System.Drawing.Point(62, 54);
		PictureBox4.Name = "PictureBox4";
		PictureBox4.Size = new System.Drawing.Size(72, 53);
		PictureBox4.TabIndex = 1;
		PictureBox4.TabStop = false;
		DoubleBufferedTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedTableLayoutPanel2.ColumnCount = 1;
		DoubleBufferedTableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		DoubleBufferedTableLayoutPanel2.Controls.Add(DoubleBufferedTableLayoutPanel5, 0, 0);
		DoubleBufferedTableLayoutPanel2.Dock = DockStyle.Fill;
		DoubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedTableLayoutPanel2.Margin = new Padding(0);
		DoubleBufferedTableLayoutPanel2.Name = "DoubleBufferedTableLayoutPanel2";
		DoubleBufferedTableLayoutPanel2.RowCount = 1;
		DoubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		DoubleBufferedTableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 300f));
		DoubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(1238, 301);
		DoubleBufferedTableLayoutPanel2.TabIndex = 0;
		DoubleBufferedTableLayoutPanel5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		DoubleBufferedTableLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedTableLayoutPanel5.ColumnCount = 2;
		DoubleBufferedTableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65f));
		DoubleBufferedTableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35f));
		DoubleBufferedTableLayoutPanel5.Controls.Add(NewImage, 1, 0);
		DoubleBufferedTableLayoutPanel5.Controls.Add(label_question, 0, 0);
		DoubleBufferedTableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedTableLayoutPanel5.Margin = new Padding(0);
		DoubleBufferedTableLayoutPanel5.Name = "DoubleBufferedTableLayoutPanel5";
		DoubleBufferedTableLayoutPanel5.RowCount = 1;
		DoubleBufferedTableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		DoubleBufferedTableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		DoubleBufferedTableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		DoubleBufferedTableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		DoubleBufferedTableLayoutPanel5.Size = new System.Drawing.Size(1238, 301);
		DoubleBufferedTableLayoutPanel5.TabIndex = 48;
		NewImage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		NewImage.BackgroundImageLayout = ImageLayout.Zoom;
		NewImage.Location = new System.Drawing.Point(804, 12);
		NewImage.Margin = new Padding(0, 12, 5, 10);
		NewImage.Name = "NewImage";
		NewImage.Size = new System.Drawing.Size(429, 279);
		NewImage.SizeMode = PictureBoxSizeMode.Zoom;
		NewImage.TabIndex = 48;
		NewImage.TabStop = false;
		label_question.BackColor = System.Drawing.Color.Transparent;
		label_question.Dock = DockStyle.Fill;
		label_question.Font = new System.Drawing.Font("Microsoft Sans Serif", 48f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		label_question.ForeColor = System.Drawing.Color.Transparent;
		label_question.Location = new System.Drawing.Point(0, 0);
		label_question.Margin = new Padding(0);
		label_question.Name = "label_question";
		label_question.Size = new System.Drawing.Size(804, 301);
		label_question.TabIndex = 45;
		label_question.Text = "Question";
		label_question.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		label_question.UseMnemonic = false;
		DoubleBufferedPanel_bottom.BackColor = System.Drawing.Color.Transparent;
		TableLayoutPanel_body.SetColumnSpan(DoubleBufferedPanel_bottom, 4);
		DoubleBufferedPanel_bottom.Controls.Add(WMP_player);
		DoubleBufferedPanel_bottom.Controls.Add(PictureBox1);
		DoubleBufferedPanel_bottom.Controls.Add(DoubleBufferedTableLayoutPanel3);
		DoubleBufferedPanel_bottom.Dock = DockStyle.Fill;
		DoubleBufferedPanel_bottom.Location = new System.Drawing.Point(0, 320);
		DoubleBufferedPanel_bottom.Margin = new Padding(0);
		DoubleBufferedPanel_bottom.Name = "DoubleBufferedPanel_bottom";
		DoubleBufferedPanel_bottom.Size = new System.Drawing.Size(1238, 288);
		DoubleBufferedPanel_bottom.TabIndex = 1;
		WMP_player.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		WMP_player.Enabled = true;
		WMP_player.Location = new System.Drawing.Point(878, 19);
		WMP_player.Margin = new Padding(0);
		WMP_player.Name = "WMP_player";
		WMP_player.OcxState = (System.Windows.Forms.AxHost.State)resources.GetObject("WMP_player.OcxState");
		WMP_player.Size = new System.Drawing.Size(193, 205);
		WMP_player.TabIndex = 71;
		WMP_player.Visible = false;
		PictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		PictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
		PictureBox1.Location = new System.Drawing.Point(689, 36);
		PictureBox1.Margin = new Padding(0);
		PictureBox1.Name = "PictureBox1";
		PictureBox1.Size = new System.Drawing.Size(207, 188);
		PictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
		PictureBox1.TabIndex = 47;
		PictureBox1.TabStop = false;
		DoubleBufferedTableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedTableLayoutPanel3.ColumnCount = 1;
		DoubleBufferedTableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
		DoubleBufferedTableLayoutPanel3.Controls.Add(DoubleBufferedTableLayoutAnswersPanel, 0, 0);
		DoubleBufferedTableLayoutPanel3.Dock = DockStyle.Fill;
		DoubleBufferedTableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedTableLayoutPanel3.Margin = new Padding(0);
		DoubleBufferedTableLayoutPanel3.Name = "DoubleBufferedTableLayoutPanel3";
		DoubleBufferedTableLayoutPanel3.RowCount = 1;
		DoubleBufferedTableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		DoubleBufferedTableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 288f));
		DoubleBufferedTableLayoutPanel3.Size = new System.Drawing.Size(1238, 288);
		DoubleBufferedTableLayoutPanel3.TabIndex = 1;
		DoubleBufferedTableLayoutAnswersPanel.BackColor = System.Drawing.Color.Transparent;
		DoubleBufferedTableLayoutAnswersPanel.ColumnCount = 2;
		DoubleBufferedTableLayoutAnswersPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 5.241606f));
		DoubleBufferedTableLayoutAnswersPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 94.75839f));
		DoubleBufferedTableLayoutAnswersPanel.Controls.Add(Answer3, 1, 4);
		DoubleBufferedTableLayoutAnswersPanel.Controls.Add(Answer4, 1, 6);
		DoubleBufferedTableLayoutAnswersPanel.Controls.Add(Answer1, 1, 0);
		DoubleBufferedTableLayoutAnswersPanel.Controls.Add(Answer2, 1, 2);
		DoubleBufferedTableLayoutAnswersPanel.Dock = DockStyle.Fill;
		DoubleBufferedTableLayoutAnswersPanel.Location = new System.Drawing.Point(0, 0);
		DoubleBufferedTableLayoutAnswersPanel.Margin = new Padding(0);
		DoubleBufferedTableLayoutAnswersPanel.Name = "DoubleBufferedTableLayoutAnswersPanel";
		DoubleBufferedTableLayoutAnswersPanel.RowCount = 7;
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 23.45361f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 2.061856f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 23.45361f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 2.061856f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 23.45361f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 2.061856f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 23.45361f));
		DoubleBufferedTableLayoutAnswersPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
		DoubleBufferedTableLayoutAnswersPanel.Size = new System.Drawing.Size(1238, 288);
		DoubleBufferedTableLayoutAnswersPanel.TabIndex = 72;
		Answer3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Answer3.BackColor = System.Drawing.Color.Transparent;
		Answer3.Font = new System.Drawing.Font("Microsoft Sans Serif", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Answer3.ForeColor = System.Drawing.Color.White;
		Answer3.Location = new System.Drawing.Point(65, 145);
		Answer3.Margin = new Padding(1);
		Answer3.Name = "Answer3";
		Answer3.Size = new System.Drawing.Size(1172, 65);
		Answer3.TabIndex = 2;
		Answer3.Text = "Answer 3";
		Answer3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Answer3.UseMnemonic = false;
		Answer4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Answer4.BackColor = System.Drawing.Color.Transparent;
		Answer4.Font = new System.Drawing.Font("Microsoft Sans Serif", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Answer4.ForeColor = System.Drawing.Color.White;
		Answer4.Location = new System.Drawing.Point(65, 217);
		Answer4.Margin = new Padding(1);
		Answer4.Name = "Answer4";
		Answer4.Size = new System.Drawing.Size(1172, 70);
		Answer4.TabIndex = 6;
		Answer4.Text = "Answer 4";
		Answer4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Answer4.UseMnemonic = false;
		Answer1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Answer1.BackColor = System.Drawing.Color.Transparent;
		Answer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Answer1.ForeColor = System.Drawing.Color.White;
		Answer1.Location = new System.Drawing.Point(65, 1);
		Answer1.Margin = new Padding(1);
		Answer1.Name = "Answer1";
		Answer1.Size = new System.Drawing.Size(1172, 65);
		Answer1.TabIndex = 0;
		Answer1.Text = "Answer 1";
		Answer1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Answer1.UseMnemonic = false;
		Answer2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Answer2.BackColor = System.Drawing.Color.Transparent;
		Answer2.Font = new System.Drawing.Font("Microsoft Sans Serif", 36f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Answer2.ForeColor = System.Drawing.Color.White;
		Answer2.Location = new System.Drawing.Point(65, 73);
		Answer2.Margin = new Padding(1);
		Answer2.Name = "Answer2";
		Answer2.Size = new System.Drawing.Size(1172, 65);
		Answer2.TabIndex = 1;
		Answer2.Text = "Answer 2";
		Answer2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Answer2.UseMnemonic = false;
		Label_round.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Label_round.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Label_round.ForeColor = System.Drawing.Color.DodgerBlue;
		Label_round.Location = new System.Drawing.Point(23, 8);
		Label_round.Margin = new Padding(0);
		Label_round.Name = "Label_round";
		Label_round.Size = new System.Drawing.Size(515, 59);
		Label_round.TabIndex = 46;
		Label_round.Text = "R1 Q2";
		Label_round.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		Label_category.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Label_category.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Label_category.ForeColor = System.Drawing.Color.Cyan;
		Label_category.Location = new System.Drawing.Point(538, 8);
		Label_category.Margin = new Padding(0);
		Label_category.Name = "Label_category";
		Label_category.Size = new System.Drawing.Size(548, 59);
		Label_category.TabIndex = 47;
		Label_category.Text = "Category";
		Label_category.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		Label_category.UseMnemonic = false;
		Label_timer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		Label_timer.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Label_timer.ForeColor = System.Drawing.Color.Lime;
		Label_timer.Location = new System.Drawing.Point(1110, 8);
		Label_timer.Margin = new Padding(0);
		Label_timer.Name = "Label_timer";
		Label_timer.Size = new System.Drawing.Size(151, 59);
		Label_timer.TabIndex = 45;
		Label_timer.Text = "00:00";
		Label_timer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		BackgroundImageLayout = ImageLayout.Stretch;
		base.ClientSize = new System.Drawing.Size(1280, 720);
		base.Controls.Add(DoubleBufferedPanel1);
		base.FormBorderStyle = FormBorderStyle.None;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "MGTriviaShowText";
		base.ShowIcon = false;
		base.SizeGripStyle = SizeGripStyle.Hide;
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "GarriVia";
		base.WindowState = FormWindowState.Maximized;
		DoubleBufferedPanel1.ResumeLayout(false);
		DoubleBufferedTableLayoutPanel1.ResumeLayout(false);
		TableLayoutPanel_body.ResumeLayout(false);
		DoubleBufferedPanel_top.ResumeLayout(false);
		trivia_logo_picture_panel.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)PictureBox4).EndInit();
		DoubleBufferedTableLayoutPanel2.ResumeLayout(false);
		DoubleBufferedTableLayoutPanel5.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)NewImage).EndInit();
		DoubleBufferedPanel_bottom.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)WMP_player).EndInit();
		((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
		DoubleBufferedTableLayoutPanel3.ResumeLayout(false);
		DoubleBufferedTableLayoutAnswersPanel.ResumeLayout(false);
		ResumeLayout(false);
	}

	/// <summary>
	/// Attached in the constructor; the body takes no action, so closing goes ahead unchanged.
	/// </summary>
	private void MGTriviaShowText_FormClosing(object sender, FormClosingEventArgs e)
	{
	}

	private void MGTriviaShowText_KeyDown(object sender, KeyEventArgs e)
	{
		// Only Escape is handled; every other key is ignored here. Focus is given to
		// `Class1.Forms.Main` before `Close` runs, while this form still exists.
		if (e.KeyCode == Keys.Escape)
		{
			Class1.Forms.Main.Focus();
			Close();
		}
	}

	private void MGTriviaShowText_Load(object sender, EventArgs e)
	{
		// Set when the form loads rather than in the designer code. This turns on double buffering
		// for the form itself, which reduces flicker when it repaints over the stretched
		// background.
		DoubleBuffered = true;
	}
}
