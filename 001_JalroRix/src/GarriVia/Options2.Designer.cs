using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GarriVia;

[Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
internal partial class Options2 : Form
{
	private System.ComponentModel.IContainer components;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox1")]
	private System.Windows.Forms.GroupBox _GroupBox1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
	private System.Windows.Forms.Label _Label1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("fontsize_ComboBox")]
	private System.Windows.Forms.ComboBox _fontsize_ComboBox;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
	private System.Windows.Forms.Label _Label2;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox2")]
	private System.Windows.Forms.GroupBox _GroupBox2;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox3")]
	private System.Windows.Forms.GroupBox _GroupBox3;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox4")]
	private System.Windows.Forms.GroupBox _GroupBox4;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox5")]
	private System.Windows.Forms.GroupBox _GroupBox5;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox6")]
	private System.Windows.Forms.GroupBox _GroupBox6;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox7")]
	private System.Windows.Forms.GroupBox _GroupBox7;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox8")]
	private System.Windows.Forms.GroupBox _GroupBox8;

	[System.Runtime.CompilerServices.AccessedThroughProperty("cellpadding_width")]
	private System.Windows.Forms.TextBox _cellpadding_width;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label5")]
	private System.Windows.Forms.Label _Label5;

	[System.Runtime.CompilerServices.AccessedThroughProperty("cellpadding_vertical")]
	private System.Windows.Forms.TextBox _cellpadding_vertical;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label4")]
	private System.Windows.Forms.Label _Label4;

	[System.Runtime.CompilerServices.AccessedThroughProperty("cellpadding_horizontal")]
	private System.Windows.Forms.TextBox _cellpadding_horizontal;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label3")]
	private System.Windows.Forms.Label _Label3;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label6")]
	private System.Windows.Forms.Label _Label6;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label7")]
	private System.Windows.Forms.Label _Label7;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label8")]
	private System.Windows.Forms.Label _Label8;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label9")]
	private System.Windows.Forms.Label _Label9;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display1_fore")]
	private System.Windows.Forms.Button _display1_fore;

	[System.Runtime.CompilerServices.AccessedThroughProperty("ColorDialog1")]
	private System.Windows.Forms.ColorDialog _ColorDialog1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label10")]
	private System.Windows.Forms.Label _Label10;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display1_back")]
	private System.Windows.Forms.Button _display1_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("fontnamecombo")]
	private System.Windows.Forms.ComboBox _fontnamecombo;

	[System.Runtime.CompilerServices.AccessedThroughProperty("screen_back")]
	private System.Windows.Forms.Button _screen_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label11")]
	private System.Windows.Forms.Label _Label11;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label16")]
	private System.Windows.Forms.Label _Label16;

	[System.Runtime.CompilerServices.AccessedThroughProperty("displayalt1_back")]
	private System.Windows.Forms.Button _displayalt1_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label17")]
	private System.Windows.Forms.Label _Label17;

	[System.Runtime.CompilerServices.AccessedThroughProperty("displayalt1_fore")]
	private System.Windows.Forms.Button _displayalt1_fore;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label18")]
	private System.Windows.Forms.Label _Label18;

	[System.Runtime.CompilerServices.AccessedThroughProperty("displayalt2_back")]
	private System.Windows.Forms.Button _displayalt2_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label19")]
	private System.Windows.Forms.Label _Label19;

	[System.Runtime.CompilerServices.AccessedThroughProperty("displayalt2_fore")]
	private System.Windows.Forms.Button _displayalt2_fore;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label12")]
	private System.Windows.Forms.Label _Label12;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display2_back")]
	private System.Windows.Forms.Button _display2_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label13")]
	private System.Windows.Forms.Label _Label13;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display2_fore")]
	private System.Windows.Forms.Button _display2_fore;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label14")]
	private System.Windows.Forms.Label _Label14;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display3_back")]
	private System.Windows.Forms.Button _display3_back;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label15")]
	private System.Windows.Forms.Label _Label15;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display3_fore")]
	private System.Windows.Forms.Button _display3_fore;

	[System.Runtime.CompilerServices.AccessedThroughProperty("preview_panel")]
	private System.Windows.Forms.Panel _preview_panel;

	[System.Runtime.CompilerServices.AccessedThroughProperty("delete_results")]
	private System.Windows.Forms.Button _delete_results;

	[System.Runtime.CompilerServices.AccessedThroughProperty("delete_rounds")]
	private System.Windows.Forms.Button _delete_rounds;

	[System.Runtime.CompilerServices.AccessedThroughProperty("delete_teams")]
	private System.Windows.Forms.Button _delete_teams;

	[System.Runtime.CompilerServices.AccessedThroughProperty("delete_all")]
	private System.Windows.Forms.Button _delete_all;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox9")]
	private System.Windows.Forms.GroupBox _GroupBox9;

	[System.Runtime.CompilerServices.AccessedThroughProperty("title_color")]
	private System.Windows.Forms.Button _title_color;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label23")]
	private System.Windows.Forms.Label _Label23;

	[System.Runtime.CompilerServices.AccessedThroughProperty("title_text")]
	private System.Windows.Forms.TextBox _title_text;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label22")]
	private System.Windows.Forms.Label _Label22;

	[System.Runtime.CompilerServices.AccessedThroughProperty("fake_title")]
	private System.Windows.Forms.Label _fake_title;

	[System.Runtime.CompilerServices.AccessedThroughProperty("tlp")]
	private System.Windows.Forms.TableLayoutPanel _tlp;

	[System.Runtime.CompilerServices.AccessedThroughProperty("FlowLayoutPanel1")]
	private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display_arrows")]
	private System.Windows.Forms.CheckBox _display_arrows;

	[System.Runtime.CompilerServices.AccessedThroughProperty("ButtonReset")]
	private System.Windows.Forms.Button _ButtonReset;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox10")]
	private System.Windows.Forms.GroupBox _GroupBox10;

	[System.Runtime.CompilerServices.AccessedThroughProperty("display_position_suffix")]
	private System.Windows.Forms.CheckBox _display_position_suffix;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label20")]
	private System.Windows.Forms.Label _Label20;

	[System.Runtime.CompilerServices.AccessedThroughProperty("previewfull")]
	private System.Windows.Forms.Button _previewfull;

	[System.Runtime.CompilerServices.AccessedThroughProperty("CheckBox1")]
	private System.Windows.Forms.CheckBox _CheckBox1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("CheckBox4")]
	private System.Windows.Forms.CheckBox _CheckBox4;

	[System.Runtime.CompilerServices.AccessedThroughProperty("ToolTip1")]
	private System.Windows.Forms.ToolTip _ToolTip1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox11")]
	private System.Windows.Forms.GroupBox _GroupBox11;

	[System.Runtime.CompilerServices.AccessedThroughProperty("default_timertime_dalvebex")]
	private System.Windows.Forms.TextBox _default_timertime_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label76")]
	private System.Windows.Forms.Label _Label76;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label77")]
	private System.Windows.Forms.Label _Label77;

	[System.Runtime.CompilerServices.AccessedThroughProperty("positions_fore_color_dalvebex")]
	private System.Windows.Forms.Button _positions_fore_color_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label78")]
	private System.Windows.Forms.Label _Label78;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label83")]
	private System.Windows.Forms.Label _Label83;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label82")]
	private System.Windows.Forms.Label _Label82;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label79")]
	private System.Windows.Forms.Label _Label79;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label81")]
	private System.Windows.Forms.Label _Label81;

	[System.Runtime.CompilerServices.AccessedThroughProperty("positions_back_color_dalvebex")]
	private System.Windows.Forms.Button _positions_back_color_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("answers_back_color_dalvebex")]
	private System.Windows.Forms.Button _answers_back_color_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label21")]
	private System.Windows.Forms.Label _Label21;

	[System.Runtime.CompilerServices.AccessedThroughProperty("ComboBox2")]
	private System.Windows.Forms.ComboBox _ComboBox2;

	[System.Runtime.CompilerServices.AccessedThroughProperty("preview_questions")]
	private System.Windows.Forms.Button _preview_questions;

	[System.Runtime.CompilerServices.AccessedThroughProperty("screen_margin_left")]
	private System.Windows.Forms.HScrollBar _screen_margin_left;

	[System.Runtime.CompilerServices.AccessedThroughProperty("screen_margin_footer")]
	private System.Windows.Forms.HScrollBar _screen_margin_footer;

	[System.Runtime.CompilerServices.AccessedThroughProperty("screen_margin_top")]
	private System.Windows.Forms.HScrollBar _screen_margin_top;

	[System.Runtime.CompilerServices.AccessedThroughProperty("screen_margin_right")]
	private System.Windows.Forms.HScrollBar _screen_margin_right;

	[System.Runtime.CompilerServices.AccessedThroughProperty("authorization_code")]
	private System.Windows.Forms.TextBox _authorization_code;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label24")]
	private System.Windows.Forms.Label _Label24;

	[System.Runtime.CompilerServices.AccessedThroughProperty("play_timer_end_sound")]
	private System.Windows.Forms.CheckBox _play_timer_end_sound;

	[System.Runtime.CompilerServices.AccessedThroughProperty("create_mgt_options_file")]
	private System.Windows.Forms.Button _create_mgt_options_file;

	[System.Runtime.CompilerServices.AccessedThroughProperty("GroupBox12")]
	private System.Windows.Forms.GroupBox _GroupBox12;

	[System.Runtime.CompilerServices.AccessedThroughProperty("timer_col_dalvebex")]
	private System.Windows.Forms.Button _timer_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label33")]
	private System.Windows.Forms.Label _Label33;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Button2")]
	private System.Windows.Forms.Button _Button2;

	[System.Runtime.CompilerServices.AccessedThroughProperty("upload_results")]
	private System.Windows.Forms.Button _upload_results;

	[System.Runtime.CompilerServices.AccessedThroughProperty("daily_questions")]
	private System.Windows.Forms.Button _daily_questions;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label25")]
	private System.Windows.Forms.Label _Label25;

	[System.Runtime.CompilerServices.AccessedThroughProperty("ComboBox3")]
	private System.Windows.Forms.ComboBox _ComboBox3;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Button5")]
	private System.Windows.Forms.Button _Button5;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Button6")]
	private System.Windows.Forms.Button _Button6;

	[System.Runtime.CompilerServices.AccessedThroughProperty("TextBox1")]
	private System.Windows.Forms.TextBox _TextBox1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label26")]
	private System.Windows.Forms.Label _Label26;

	[System.Runtime.CompilerServices.AccessedThroughProperty("category_col_dalvebex")]
	private System.Windows.Forms.Button _category_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label27")]
	private System.Windows.Forms.Label _Label27;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Button8")]
	private System.Windows.Forms.Button _Button8;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label29")]
	private System.Windows.Forms.Label _Label29;

	[System.Runtime.CompilerServices.AccessedThroughProperty("surveycnt_col_dalvebex")]
	private System.Windows.Forms.Button _surveycnt_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label30")]
	private System.Windows.Forms.Label _Label30;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label31")]
	private System.Windows.Forms.Label _Label31;

	[System.Runtime.CompilerServices.AccessedThroughProperty("survey_col_dalvebex")]
	private System.Windows.Forms.Button _survey_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("answer_col_dalvebex")]
	private System.Windows.Forms.Button _answer_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("correct_answer_fore_color")]
	private System.Windows.Forms.Button _correct_answer_fore_color;

	[System.Runtime.CompilerServices.AccessedThroughProperty("position_col_dalvebex")]
	private System.Windows.Forms.Button _position_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label32")]
	private System.Windows.Forms.Label _Label32;

	[System.Runtime.CompilerServices.AccessedThroughProperty("position_backcol_dalvebex")]
	private System.Windows.Forms.Button _position_backcol_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("background_col_dalvebex")]
	private System.Windows.Forms.Button _background_col_dalvebex;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Label28")]
	private System.Windows.Forms.Label _Label28;

	[System.Runtime.CompilerServices.AccessedThroughProperty("Button1")]
	private System.Windows.Forms.Button _Button1;

	[System.Runtime.CompilerServices.AccessedThroughProperty("create_scoreboard_options_file")]
	private System.Windows.Forms.Button _create_scoreboard_options_file;

	private string string_0;
	public System.Collections.Generic.List<Options2.Struct4> list_1;
	public bool bool_0;
	internal bool bool_1;
	public System.Collections.Generic.List<string> list_2;
	public System.Collections.Generic.List<string> list_3;
	public System.Collections.Generic.List<string> list_4;

	internal virtual System.Windows.Forms.GroupBox GroupBox1
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox1 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label1
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label1 = value;
		}
	}

	internal virtual System.Windows.Forms.ComboBox fontsize_ComboBox
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _fontsize_ComboBox;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_fontsize_ComboBox != null)
			{
				_fontsize_ComboBox.SelectedIndexChanged -= fontsize_ComboBox_SelectedIndexChanged;
			}
			_fontsize_ComboBox = value;
			if (_fontsize_ComboBox != null)
			{
				_fontsize_ComboBox.SelectedIndexChanged += fontsize_ComboBox_SelectedIndexChanged;
			}
		}
	}

	internal virtual System.Windows.Forms.Label Label2
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label2 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox2
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox2;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox2 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox3
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox3 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox4
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox4 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox5
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox5 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox6
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox6 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox7
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox7;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox7 = value;
		}
	}

	internal virtual System.Windows.Forms.GroupBox GroupBox8
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _GroupBox8;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_GroupBox8 = value;
		}
	}

	internal virtual System.Windows.Forms.TextBox cellpadding_width
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _cellpadding_width;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_cellpadding_width != null)
			{
				_cellpadding_width.TextChanged -= method_10;
				_cellpadding_width.KeyPress -= method_9;
				_cellpadding_width.Leave -= method_3;
			}
			_cellpadding_width = value;
			if (_cellpadding_width != null)
			{
				_cellpadding_width.TextChanged += method_10;
				_cellpadding_width.KeyPress += method_9;
				_cellpadding_width.Leave += method_3;
			}
		}
	}

	internal virtual System.Windows.Forms.Label Label5
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label5;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label5 = value;
		}
	}

	internal virtual System.Windows.Forms.TextBox cellpadding_vertical
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _cellpadding_vertical;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_cellpadding_vertical != null)
			{
				_cellpadding_vertical.TextChanged -= method_8;
				_cellpadding_vertical.KeyPress -= method_7;
				_cellpadding_vertical.Leave -= method_2;
			}
			_cellpadding_vertical = value;
			if (_cellpadding_vertical != null)
			{
				_cellpadding_vertical.TextChanged += method_8;
				_cellpadding_vertical.KeyPress += method_7;
				_cellpadding_vertical.Leave += method_2;
			}
		}
	}

	internal virtual System.Windows.Forms.Label Label4
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label4;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label4 = value;
		}
	}

	internal virtual System.Windows.Forms.TextBox cellpadding_horizontal
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _cellpadding_horizontal;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_cellpadding_horizontal != null)
			{
				_cellpadding_horizontal.TextChanged -= method_6;
				_cellpadding_horizontal.KeyPress -= method_5;
				_cellpadding_horizontal.Leave -= method_1;
			}
			_cellpadding_horizontal = value;
			if (_cellpadding_horizontal != null)
			{
				_cellpadding_horizontal.TextChanged += method_6;
				_cellpadding_horizontal.KeyPress += method_5;
				_cellpadding_horizontal.Leave += method_1;
			}
		}
	}

	internal virtual System.Windows.Forms.Label Label3
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label3;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label3 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label6
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label6;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label6 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label7
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label7;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label7 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label8
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label8;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label8 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label9
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label9;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label9 = value;
		}
	}

	internal virtual System.Windows.Forms.Button display1_fore
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _display1_fore;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_display1_fore != null)
			{
				_display1_fore.Click -= display1_fore_Click;
			}
			_display1_fore = value;
			if (_display1_fore != null)
			{
				_display1_fore.Click += display1_fore_Click;
			}
		}
	}

	internal virtual System.Windows.Forms.ColorDialog ColorDialog1
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _ColorDialog1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_ColorDialog1 = value;
		}
	}

	internal virtual System.Windows.Forms.Label Label10
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _Label10;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			_Label10 = value;
		}
	}

	internal virtual System.Windows.Forms.Button display1_back
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _display1_back;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_display1_back != null)
			{
				_display1_back.Click -= display1_back_Click;
			}
			_display1_back = value;
			if (_display1_back != null)
			{
				_display1_back.Click += display1_back_Click;
			}
		}
	}

	internal virtual System.Windows.Forms.ComboBox fontnamecombo
	{
		[System.Diagnostics.DebuggerNonUserCode]
		get
		{
			return _fontnamecombo;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[System.Diagnostics.DebuggerNonUserCode]
		set
		{
			if (_fontnamecombo != null)
			{
				_fontnamecombo.SelectedIndexChanged -= method_4;
				_fontnamecombo.DrawItem -= method_0;
			}
			_fontnamecombo = value;
			if (_fontnamecombo != null)
			{
				_fontnamecombo.SelectedIndexChanged += method_4;
				_fontnamecombo.DrawItem += method_0;
			}
		}
	}
}
