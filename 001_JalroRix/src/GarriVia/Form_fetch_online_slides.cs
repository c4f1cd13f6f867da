/*
 * Downloads every slide listed in the main form's list_3 from a fixed FTP folder into a
 * pre_game_slides subfolder of the current directory, updating a progress bar and label for each
 * file. The work runs from the Shown event on the UI thread, and Application.DoEvents lets the
 * window repaint between files. Failures are counted and their errors collected, and the form
 * closes once the results are handled.
 */
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;
using ns0;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GarriVia;

[DesignerGenerated]
internal class Form_fetch_online_slides : Form
{
	/// <summary>
	/// Same weak-reference instance list as the other forms. It is pruned of dead entries whenever
	/// it reaches capacity.
	/// </summary>
	private static List<WeakReference> __ENCList = new List<WeakReference>();

	[AccessedThroughProperty("ProgressBar1")]
	private ProgressBar _ProgressBar1;

	[AccessedThroughProperty("Label1")]
	private Label _Label1;

	private IContainer components;

	internal virtual ProgressBar ProgressBar1
	{
		[DebuggerNonUserCode]
		get
		{
			return _ProgressBar1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		[DebuggerNonUserCode]
		set
		{
			_ProgressBar1 = value;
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

	[DebuggerNonUserCode]
	public Form_fetch_online_slides()
	{
		// Load resets the progress display before the window appears. Shown then starts the
		// download, so the form is already visible while it runs.
		base.Load += this.Form_fetch_online_slides_Load;
		base.Shown += this.Form_fetch_online_slides_Shown;
		__ENCAddToList(this);
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	private static void __ENCAddToList(object value)
	{
		lock (__ENCList)
		{
			if (__ENCList.Count == __ENCList.Capacity)
			{
				int target = 0;
				int last = __ENCList.Count - 1;
				int index = 0;
				while (true)
				{
					if (index > last)
					{
						break;
					}
					if (__ENCList[index].IsAlive)
					{
						if (index != target)
						{
							__ENCList[target] = __ENCList[index];
						}
						target = checked(target + 1);
					}
					index = checked(index + 1);
				}
				__ENCList.RemoveRange(target, checked(__ENCList.Count - target));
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
		ProgressBar1 = new System.Windows.Forms.ProgressBar();
		Label1 = new System.Windows.Forms.Label();
		SuspendLayout();
		ProgressBar1.Location = new System.Drawing.Point(23, 27);
		ProgressBar1.Name = "ProgressBar1";
		ProgressBar1.Size = new System.Drawing.Size(461, 23);
		ProgressBar1.TabIndex = 0;
		Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
		Label1.Location = new System.Drawing.Point(23, 68);
		Label1.Name = "Label1";
		Label1.Size = new System.Drawing.Size(461, 23);
		Label1.TabIndex = 1;
		Label1.Text = "Downloading Slide 1 of 1";
		Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(512, 120);
		base.Controls.Add(Label1);
		base.Controls.Add(ProgressBar1);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		base.Name = "Form_fetch_online_slides";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "Pre-Game Slides";
		base.TopMost = true;
		ResumeLayout(false);
	}

	private void Form_fetch_online_slides_Load(object sender, EventArgs e)
	{
		Label1.Text = "";
		ProgressBar1.Value = 0;
		Cursor.Current = Cursors.WaitCursor;
	}

	private void Form_fetch_online_slides_Shown(object sender, EventArgs e)
	{
		fetch_slides();
	}

	private void fetch_slides()
	{
		// There is one progress step per listed slide. With an empty list the loop is skipped, and
		// no prompt appears because slideNumber stays 0, so the form simply closes.
		ProgressBar1.Maximum = Class1.Forms.Main.list_3.Count;
		Application.DoEvents();
		var failedCount = 0;
		var errors = "";
		var slideNumber = 0;
		using List<Main.Struct2>.Enumerator enumerator = Class1.Forms.Main.list_3.GetEnumerator();
		while (enumerator.MoveNext())
		{
			var slide = enumerator.Current;
			// string_0 is used as the file name both remotely and locally. string_1 is inserted
			// between the fixed remote folder and that name.
			var fileName = slide.string_0;
			slideNumber = checked(slideNumber + 1);
			Label1.Text = "Downloading Slide " + Conversions.ToString(slideNumber) + " of " + Conversions.ToString(Class1.Forms.Main.list_3.Count);
			ProgressBar1.Value = slideNumber;
			Application.DoEvents();
			try
			{
				// A new client is created for each slide and disposed after that file. An
				// exception skips only that slide.
				using var webClient = new WebClient();
				webClient.Credentials = new NetworkCredential("FTP_USER_PLACEHOLDER", "FTP_PASSWORD_PLACEHOLDER");
				webClient.DownloadFile("ftp://ftp.slides-host.example/Other Default Pre-Game Slides/pre-game slides/" + slide.string_1 + fileName, Environment.CurrentDirectory + "\\pre_game_slides\\" + fileName);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				failedCount = checked(failedCount + 1);
				errors = errors + "\r\nCould not fetch slide: " + fileName + "\r\n" + ex.ToString();
				ProjectData.ClearProjectError();
			}
		}
		// Reached when no download failed, which includes the case of no slides at all.
		if (failedCount <= 0)
		{
			Cursor = Cursors.Default;
			if (slideNumber > 0 && ModernInputPrompt.ShowMessageOwned(this, "Add the downloaded slides to the slide tab?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Class26.Settings.slideshow_folder = Environment.CurrentDirectory + "\\pre_game_slides\\";
				Class26.Settings.Save();
				// Collects files with the five image extensions from the new folder and sorts the
				// full paths. All of them share the folder, so the order follows the file names.
				var imageFiles = new string[] { "*.jpg", "*.jpeg", "*.bmp", "*.png", "*.gif" }.SelectMany((string searchPattern) => Directory.GetFiles(Class26.Settings.slideshow_folder, searchPattern)).ToArray();
				Array.Sort(imageFiles);
				Class1.Forms.Main.SlideShowFolderListBox.Items.Clear();
				foreach (var imageFile in imageFiles)
				{
					Class1.Forms.Main.SlideShowFolderListBox.Items.Add(Path.GetFileName(imageFile));
				}
				Class1.Forms.Main.SlideShowSelectedListBox.Items.Clear();
				// The selected list is rebuilt as a copy of the whole folder list, so every
				// downloaded image starts out selected.
				foreach (var item in Class1.Forms.Main.SlideShowFolderListBox.Items)
				{
					Class1.Forms.Main.SlideShowSelectedListBox.Items.Add(RuntimeHelpers.GetObjectValue(item).ToString());
				}
			}
			Close();
			return;
		}
		Cursor = Cursors.Default;
		// failedCount reaches list_3.Count only when every slide failed. For example, 3 failures
		// out of 3 gives the "none" message, while 1 out of 3 gives the "some" message.
		if (failedCount >= Class1.Forms.Main.list_3.Count)
		{
			ModernInputPrompt.ShowMessageOwned(this, "No pre-game slides could be downloaded:\r\n" + errors, "Slide download error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		else
		{
			ModernInputPrompt.ShowMessageOwned(this, "Some missing pre-game slides could not be downloaded:\r\n" + errors, "Slide download error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		Close();
	}
}
