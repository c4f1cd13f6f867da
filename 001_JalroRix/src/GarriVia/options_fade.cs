/*
 * A small top-most settings window for music fading. Two track bars (1 to 5) are bound to the
 * fade-in and fade-out duration settings, and three check boxes are bound to boolean fade
 * settings. Each binding uses OnPropertyChanged, so a setting changes as soon as its control does.
 * The Load handler and the two Scroll handlers rewrite the "N seconds" labels from the current
 * track bar values. A static list of weak references records every form that is constructed.
 */
namespace GarriVia
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal class options_fade : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by all instances and locked on itself. Weak references let closed forms be
        /// collected even while they are still listed.
        /// </summary>
        private static global::System.Collections.Generic.List<global::System.WeakReference> instanceList = new global::System.Collections.Generic.List<global::System.WeakReference>();

        private global::System.ComponentModel.IContainer components;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public options_fade()
            : base()
        {
            // The Load handler is attached before InitializeComponent. When the form is shown, its
            // labels are then refreshed from the values the track bars received from settings.
            this.Load += new global::System.EventHandler(this.options_fade_Load);

            global::GarriVia.options_fade.RegisterInstance(this);
            this.InitializeComponent();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        private static void RegisterInstance(global::System.Object instance)
        {
            lock (instanceList)
            {
                // Dead entries are compacted only when the list is full, meaning the next Add
                // would grow the array. On the first call Count and Capacity are both 0, so the
                // loop does nothing. For example, with capacity 4 and entries 1 and 3 dead, live
                // entries 0 and 2 move to slots 0 and 1. writeIndex then ends at 2, and slots 2 to
                // 3 are removed.
                if (instanceList.Count == instanceList.Capacity)
                {
                    int writeIndex = 0;
                    int lastIndex = checked(instanceList.Count - 1);
                    int readIndex = 0;
                    while (readIndex <= lastIndex)
                    {
                        if (instanceList[readIndex].IsAlive)
                        {
                            if (readIndex != writeIndex)
                            {
                                instanceList[writeIndex] = instanceList[readIndex];
                            }
                            writeIndex = checked(writeIndex + 1);
                        }
                        readIndex = checked(readIndex + 1);
                    }
                    instanceList.RemoveRange(writeIndex, checked(instanceList.Count - writeIndex));
                    // Capacity is trimmed to the live count. The Add below then grows the array,
                    // and the next compaction waits until that larger array fills.
                    instanceList.Capacity = instanceList.Count;
                }
                instanceList.Add(new global::System.WeakReference(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(instance)));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(global::System.Boolean disposing)
        {
            // The finally block makes sure the base form is disposed even if disposing the
            // components throws.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(options_fade));
            this.Label7 = new global::System.Windows.Forms.Label();
            this.Label8 = new global::System.Windows.Forms.Label();
            this.Label5 = new global::System.Windows.Forms.Label();
            this.Label6 = new global::System.Windows.Forms.Label();
            this.CheckBox_autofadeoutenabled = new global::System.Windows.Forms.CheckBox();
            this.TrackBar_fadeout = new global::System.Windows.Forms.TrackBar();
            this.CheckBox_autofadeinenabled = new global::System.Windows.Forms.CheckBox();
            this.TrackBar_fadein = new global::System.Windows.Forms.TrackBar();
            this.Label_fadeoutseconds = new global::System.Windows.Forms.Label();
            this.Label_fadeinseconds = new global::System.Windows.Forms.Label();
            this.CheckBox_nofadein_on_start = new global::System.Windows.Forms.CheckBox();
            this.Label1 = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)(this.TrackBar_fadeout)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.TrackBar_fadein)).BeginInit();
            this.SuspendLayout();
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label7.Location = new global::System.Drawing.Point(21, 196);
            this.Label7.Name = "Label7";
            this.Label7.Size = new global::System.Drawing.Size(231, 24);
            this.Label7.TabIndex = 49;
            this.Label7.Text = "Auto Fade-Out Enabled";
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label8.Location = new global::System.Drawing.Point(21, 169);
            this.Label8.Name = "Label8";
            this.Label8.Size = new global::System.Drawing.Size(245, 24);
            this.Label8.TabIndex = 48;
            this.Label8.Text = "Auto Fade Out (seconds)";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label5.Location = new global::System.Drawing.Point(21, 58);
            this.Label5.Name = "Label5";
            this.Label5.Size = new global::System.Drawing.Size(193, 24);
            this.Label5.TabIndex = 47;
            this.Label5.Text = "Fade-In from Pause";
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label6.Location = new global::System.Drawing.Point(21, 31);
            this.Label6.Name = "Label6";
            this.Label6.Size = new global::System.Drawing.Size(229, 24);
            this.Label6.TabIndex = 46;
            this.Label6.Text = "Auto Fade In (seconds)";
            // 
            // CheckBox_autofadeoutenabled
            // 
            this.CheckBox_autofadeoutenabled.AutoSize = true;
            this.CheckBox_autofadeoutenabled.Checked = global::GarriVia.My.MySettings.Default.music_fade_out_enabled;
            this.CheckBox_autofadeoutenabled.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.CheckBox_autofadeoutenabled.DataBindings.Add(new global::System.Windows.Forms.Binding("Checked", global::GarriVia.My.MySettings.Default, "music_fade_out_enabled", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CheckBox_autofadeoutenabled.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.CheckBox_autofadeoutenabled.Location = new global::System.Drawing.Point(279, 203);
            this.CheckBox_autofadeoutenabled.Name = "CheckBox_autofadeoutenabled";
            this.CheckBox_autofadeoutenabled.Size = new global::System.Drawing.Size(15, 14);
            this.CheckBox_autofadeoutenabled.TabIndex = 45;
            this.CheckBox_autofadeoutenabled.UseVisualStyleBackColor = true;
            // 
            // TrackBar_fadeout
            // 
            this.TrackBar_fadeout.DataBindings.Add(new global::System.Windows.Forms.Binding("Value", global::GarriVia.My.MySettings.Default, "music_fade_out_value", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TrackBar_fadeout.LargeChange = 1;
            this.TrackBar_fadeout.Location = new global::System.Drawing.Point(272, 169);
            this.TrackBar_fadeout.Maximum = 5;
            this.TrackBar_fadeout.Minimum = 1;
            this.TrackBar_fadeout.Name = "TrackBar_fadeout";
            this.TrackBar_fadeout.Size = new global::System.Drawing.Size(254, 45);
            this.TrackBar_fadeout.TabIndex = 44;
            this.TrackBar_fadeout.Value = global::GarriVia.My.MySettings.Default.music_fade_out_value;
            // 
            // CheckBox_autofadeinenabled
            // 
            this.CheckBox_autofadeinenabled.AutoSize = true;
            this.CheckBox_autofadeinenabled.Checked = global::GarriVia.My.MySettings.Default.music_fade_in_from_pause_enabled;
            this.CheckBox_autofadeinenabled.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.CheckBox_autofadeinenabled.DataBindings.Add(new global::System.Windows.Forms.Binding("Checked", global::GarriVia.My.MySettings.Default, "music_fade_in_from_pause_enabled", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CheckBox_autofadeinenabled.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.CheckBox_autofadeinenabled.Location = new global::System.Drawing.Point(279, 65);
            this.CheckBox_autofadeinenabled.Name = "CheckBox_autofadeinenabled";
            this.CheckBox_autofadeinenabled.Size = new global::System.Drawing.Size(15, 14);
            this.CheckBox_autofadeinenabled.TabIndex = 43;
            this.CheckBox_autofadeinenabled.UseVisualStyleBackColor = true;
            // 
            // TrackBar_fadein
            // 
            this.TrackBar_fadein.DataBindings.Add(new global::System.Windows.Forms.Binding("Value", global::GarriVia.My.MySettings.Default, "music_fade_in_value", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.TrackBar_fadein.LargeChange = 1;
            this.TrackBar_fadein.Location = new global::System.Drawing.Point(272, 31);
            this.TrackBar_fadein.Maximum = 5;
            this.TrackBar_fadein.Minimum = 1;
            this.TrackBar_fadein.Name = "TrackBar_fadein";
            this.TrackBar_fadein.Size = new global::System.Drawing.Size(254, 45);
            this.TrackBar_fadein.TabIndex = 42;
            this.TrackBar_fadein.Value = global::GarriVia.My.MySettings.Default.music_fade_in_value;
            // 
            // Label_fadeoutseconds
            // 
            this.Label_fadeoutseconds.AutoSize = true;
            this.Label_fadeoutseconds.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label_fadeoutseconds.Location = new global::System.Drawing.Point(355, 142);
            this.Label_fadeoutseconds.Name = "Label_fadeoutseconds";
            this.Label_fadeoutseconds.Size = new global::System.Drawing.Size(82, 20);
            this.Label_fadeoutseconds.TabIndex = 51;
            this.Label_fadeoutseconds.Text = "2 seconds";
            // 
            // Label_fadeinseconds
            // 
            this.Label_fadeinseconds.AutoSize = true;
            this.Label_fadeinseconds.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label_fadeinseconds.Location = new global::System.Drawing.Point(352, 11);
            this.Label_fadeinseconds.Name = "Label_fadeinseconds";
            this.Label_fadeinseconds.Size = new global::System.Drawing.Size(82, 20);
            this.Label_fadeinseconds.TabIndex = 50;
            this.Label_fadeinseconds.Text = "2 seconds";
            // 
            // CheckBox_nofadein_on_start
            // 
            this.CheckBox_nofadein_on_start.AutoSize = true;
            this.CheckBox_nofadein_on_start.Checked = global::GarriVia.My.MySettings.Default.music_fade_in_from_start_enabled;
            this.CheckBox_nofadein_on_start.DataBindings.Add(new global::System.Windows.Forms.Binding("Checked", global::GarriVia.My.MySettings.Default, "music_fade_in_from_start_enabled", true, global::System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.CheckBox_nofadein_on_start.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.CheckBox_nofadein_on_start.Location = new global::System.Drawing.Point(279, 98);
            this.CheckBox_nofadein_on_start.Name = "CheckBox_nofadein_on_start";
            this.CheckBox_nofadein_on_start.Size = new global::System.Drawing.Size(15, 14);
            this.CheckBox_nofadein_on_start.TabIndex = 54;
            this.CheckBox_nofadein_on_start.UseVisualStyleBackColor = true;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 14.25f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((global::System.Byte)(0)));
            this.Label1.Location = new global::System.Drawing.Point(21, 91);
            this.Label1.Name = "Label1";
            this.Label1.Size = new global::System.Drawing.Size(159, 24);
            this.Label1.TabIndex = 55;
            this.Label1.Text = "Fade-In on Start";
            // 
            // options_fade
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(547, 236);
            this.Controls.Add(this.CheckBox_nofadein_on_start);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label_fadeoutseconds);
            this.Controls.Add(this.Label_fadeinseconds);
            this.Controls.Add(this.CheckBox_autofadeoutenabled);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.TrackBar_fadeout);
            this.Controls.Add(this.CheckBox_autofadeinenabled);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.TrackBar_fadein);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "options_fade";
            this.SizeGripStyle = global::System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.Text = "Music Fade";
            this.TopMost = true;
            ((global::System.ComponentModel.ISupportInitialize)(this.TrackBar_fadeout)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.TrackBar_fadein)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual global::System.Windows.Forms.CheckBox CheckBox_autofadeoutenabled { get; set; }
        internal virtual global::System.Windows.Forms.Label Label7 { get; set; }
        internal virtual global::System.Windows.Forms.Label Label8 { get; set; }
        private global::System.Windows.Forms.TrackBar _TrackBar_fadeout;

        /// <summary>
        /// The setter moves the Scroll handler from the old bar to the new one. Because of this,
        /// the assignment in InitializeComponent is what wires TrackBar_fadeout_Scroll.
        /// </summary>
        internal virtual global::System.Windows.Forms.TrackBar TrackBar_fadeout
        {
            get
            {
                return this._TrackBar_fadeout;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate for the same method and target compares equal to the earlier one,
                // so -= removes the handler that was attached before.
                global::System.EventHandler eventHandler = new global::System.EventHandler(this.TrackBar_fadeout_Scroll);
                if (this._TrackBar_fadeout != null)
                {
                    this._TrackBar_fadeout.Scroll -= eventHandler;
                }
                this._TrackBar_fadeout = value;
                if (this._TrackBar_fadeout != null)
                {
                    this._TrackBar_fadeout.Scroll += eventHandler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.CheckBox CheckBox_autofadeinenabled { get; set; }
        internal virtual global::System.Windows.Forms.Label Label5 { get; set; }
        internal virtual global::System.Windows.Forms.Label Label6 { get; set; }
        private global::System.Windows.Forms.TrackBar _TrackBar_fadein;

        internal virtual global::System.Windows.Forms.TrackBar TrackBar_fadein
        {
            get
            {
                return this._TrackBar_fadein;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // Same rewiring as for the fade-out bar, here for TrackBar_fadein_Scroll.
                global::System.EventHandler eventHandler = new global::System.EventHandler(this.TrackBar_fadein_Scroll);
                if (this._TrackBar_fadein != null)
                {
                    this._TrackBar_fadein.Scroll -= eventHandler;
                }
                this._TrackBar_fadein = value;
                if (this._TrackBar_fadein != null)
                {
                    this._TrackBar_fadein.Scroll += eventHandler;
                }
            }
        }
        internal virtual global::System.Windows.Forms.Label Label_fadeoutseconds { get; set; }
        internal virtual global::System.Windows.Forms.Label Label_fadeinseconds { get; set; }
        internal virtual global::System.Windows.Forms.CheckBox CheckBox_nofadein_on_start { get; set; }
        internal virtual global::System.Windows.Forms.Label Label1 { get; set; }

        private void options_fade_Load(global::System.Object sender, global::System.EventArgs e)
        {
            // This replaces the "2 seconds" text set in InitializeComponent. With the bar range of
            // 1 to 5, a value of 3 reads "3 seconds" and 1 reads "1 seconds".
            this.Label_fadeinseconds.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.TrackBar_fadein.Value) + " seconds";
            this.Label_fadeoutseconds.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.TrackBar_fadeout.Value) + " seconds";
        }

        private void TrackBar_fadein_Scroll(global::System.Object sender, global::System.EventArgs e)
        {
            // Scroll fires as the user drags the bar, so the label follows the bound setting
            // without waiting for the form to reopen.
            this.Label_fadeinseconds.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.TrackBar_fadein.Value) + " seconds";
        }

        private void TrackBar_fadeout_Scroll(global::System.Object sender, global::System.EventArgs e)
        {
            // Mirrors the fade-in handler, reading the fade-out bar, which is also limited to 1 to
            // 5.
            this.Label_fadeoutseconds.Text = global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(this.TrackBar_fadeout.Value) + " seconds";
        }
    }
}
