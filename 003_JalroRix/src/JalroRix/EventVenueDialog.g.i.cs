#pragma warning disable 1591

using WinRT;

namespace JalroRix
{
    /// <summary>
    /// EventVenueDialog.
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IUIElementOverrides")]
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.JalroRixVtableClasses.JalroRix_ScoresDialogWinRTTypeDetails))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
    internal sealed partial class EventVenueDialog : global::Microsoft.UI.Xaml.Controls.UserControl, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private global::Microsoft.UI.Xaml.Controls.InfoBar StatusBar;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private global::Microsoft.UI.Xaml.Controls.ComboBox RegionBox;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private global::Microsoft.UI.Xaml.Controls.ComboBox VenueBox;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private global::Microsoft.UI.Xaml.Controls.ComboBox EventBox;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private global::Microsoft.UI.Xaml.Controls.ComboBox HostBox;

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        public void Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 2:
                    this.StatusBar = target.As<global::Microsoft.UI.Xaml.Controls.InfoBar>();
                    break;

                case 3:
                    this.RegionBox = target.As<global::Microsoft.UI.Xaml.Controls.ComboBox>();
                    break;

                case 4:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.RegionAdd_Click;
                    break;

                case 5:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.RegionRemove_Click;
                    break;

                case 6:
                    this.VenueBox = target.As<global::Microsoft.UI.Xaml.Controls.ComboBox>();
                    break;

                case 7:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.VenueAdd_Click;
                    break;

                case 8:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.VenueRemove_Click;
                    break;

                case 9:
                    this.EventBox = target.As<global::Microsoft.UI.Xaml.Controls.ComboBox>();
                    break;

                case 10:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.EventAdd_Click;
                    break;

                case 11:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.EventRemove_Click;
                    break;

                case 12:
                    this.HostBox = target.As<global::Microsoft.UI.Xaml.Controls.ComboBox>();
                    break;

                case 13:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.HostAdd_Click;
                    break;

                case 14:
                    ((global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)target.As<global::Microsoft.UI.Xaml.Controls.Button>()).Click += this.HostRemove_Click;
                    break;

                default:
                    break;
            }
            this._contentLoaded = true;
        }

        /// <summary>
        /// GetBindingConnector(int connectionId, object target)
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
        {
            return null;
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::System.Uri resourceLocator = new global::System.Uri("ms-appx:///EventVenueDialog.xaml");
            global::Microsoft.UI.Xaml.Application.LoadComponent(this, resourceLocator, global::Microsoft.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2605")]
        private bool _contentLoaded;
    }
}

#pragma warning restore 1591
