using System;
using System.CodeDom.Compiler;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;

namespace GarriVia.My;


[EditorBrowsable(EditorBrowsableState.Advanced)]
[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
internal sealed class MySettings : ApplicationSettingsBase
{
    private static bool addedHandler;

    private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

    private static object addedHandlerLockObject = RuntimeHelpers.GetObjectValue(new object());

    public static MySettings Default
    {
        get
        {
            if (!addedHandler)
            {
                object obj = addedHandlerLockObject;
                ObjectFlowControl.CheckForSyncLockOnValueType(obj);
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(obj, ref lockTaken);
                    if (!addedHandler)
                    {
                        MyProject.Application.Shutdown += AutoSaveSettings;
                        addedHandler = true;
                    }
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(obj);
                    }
                }
            }
            return defaultInstance;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Configuration.UserScopedSettingAttribute]
    [global::System.Configuration.DefaultSettingValueAttribute("ScoreBoard Results")]
    public string displaytitle {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["displaytitle"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displaytitle"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color displaytitleforecolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["displaytitleforecolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displaytitleforecolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("16")]
    public int displayfontsizecomboindex {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["displayfontsizecomboindex"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayfontsizecomboindex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Arial")]
    public string displayfontcomboindex {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["displayfontcomboindex"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayfontcomboindex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color display1_fore {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display1_fore"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display1_fore"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color display1_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display1_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display1_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color display2_fore {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display2_fore"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display2_fore"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("224, 224, 224")]
    public global::System.Drawing.Color display2_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display2_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display2_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color display3_fore {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display3_fore"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display3_fore"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("SandyBrown")]
    public global::System.Drawing.Color display3_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["display3_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display3_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color displayalt1_fore {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["displayalt1_fore"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayalt1_fore"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("255, 255, 192")]
    public global::System.Drawing.Color displayalt1_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["displayalt1_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayalt1_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color displayalt2_fore {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["displayalt2_fore"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayalt2_fore"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("AliceBlue")]
    public global::System.Drawing.Color displayalt2_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["displayalt2_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["displayalt2_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color screen_back {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["screen_back"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_back"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool display_arrows {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["display_arrows"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display_arrows"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("4")]
    public string cellpadding_horizontal {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cellpadding_horizontal"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cellpadding_horizontal"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("4")]
    public string cellpadding_vertical {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cellpadding_vertical"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cellpadding_vertical"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("15")]
    public string cellpadding_width {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cellpadding_width"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cellpadding_width"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public int screen_margin_left {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["screen_margin_left"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_margin_left"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public int screen_margin_right {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["screen_margin_right"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_margin_right"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public int screen_margin_footer {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["screen_margin_footer"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_margin_footer"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool display_with_suffix {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["display_with_suffix"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["display_with_suffix"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool show_all_rankings {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["show_all_rankings"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["show_all_rankings"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public int screen_margin_top {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["screen_margin_top"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_margin_top"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string player_folder {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["player_folder"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["player_folder"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    public global::System.Collections.Specialized.StringCollection player_playlist {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["player_playlist"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["player_playlist"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("50")]
    public int player_volume {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["player_volume"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["player_volume"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("180")]
    public string answer_time {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string slideshow_folder {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slideshow_folder"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slideshow_folder"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    public string slideshow_time {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slideshow_time"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slideshow_time"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    public global::System.Collections.Specialized.StringCollection slideshow_selected {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["slideshow_selected"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slideshow_selected"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Happy Birthday Sam")]
    public string gww_text {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_text"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string gww_folder {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_folder"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_folder"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string gww_alignment {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_alignment"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_alignment"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color gww_text_forecolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["gww_text_forecolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_forecolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color gww_text_backcolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["gww_text_backcolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_backcolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("12")]
    public int gww_text_fontsize_index {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["gww_text_fontsize_index"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_fontsize_index"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Arial")]
    public string gww_text_fontstyle {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_text_fontstyle"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_fontstyle"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Middle Center")]
    public string gww_text_preview_align {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_text_preview_align"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_preview_align"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color gww_text_glowcolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["gww_text_glowcolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_glowcolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public string gww_text_glowradius {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["gww_text_glowradius"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_glowradius"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
    public global::System.Drawing.Color gww_text_shadowcolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["gww_text_shadowcolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_shadowcolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool gww_text_shadowstate {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["gww_text_shadowstate"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["gww_text_shadowstate"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    public global::System.DateTime last_auto_reset_date {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToDate(((global::System.Configuration.SettingsBase)(this))["last_auto_reset_date"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["last_auto_reset_date"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool animate_none {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_none"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_none"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool animate_zoom {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_zoom"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_zoom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool animate_slide {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_slide"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_slide"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string score_text {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["score_text"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["score_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Swoosh")]
    public string show_answer_sound_effect {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["show_answer_sound_effect"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["show_answer_sound_effect"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool use_game_title_for_score {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["use_game_title_for_score"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["use_game_title_for_score"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool replayfrompause {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["replayfrompause"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["replayfrompause"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color screen_text_forecolor {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["screen_text_forecolor"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_text_forecolor"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Artist & Title")]
    public string screen_text {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["screen_text"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("50")]
    public string pagerightmargin {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["pagerightmargin"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["pagerightmargin"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("20")]
    public string pagetopmargin {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["pagetopmargin"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["pagetopmargin"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public string cell_font_size {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cell_font_size"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cell_font_size"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color screen_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["screen_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool font_bold {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["font_bold"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["font_bold"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Background 3")]
    public string background {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["background"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color preview_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["preview_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["preview_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color clueletter_col {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["clueletter_col"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["clueletter_col"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string import_folder {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["import_folder"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["import_folder"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_bam {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_bam"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_bam"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool hide_text {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["hide_text"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["hide_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool autoshow {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["autoshow"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["autoshow"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("2 Spaces")]
    public string spaces {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["spaces"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["spaces"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("70")]
    public string maxfontsize {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["maxfontsize"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["maxfontsize"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col_greymatter {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_greymatter"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool animate_slide_trivia {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_slide_trivia"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_slide_trivia"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool animate_zoom_trivia {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_zoom_trivia"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_zoom_trivia"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool animate_none_trivia {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["animate_none_trivia"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["animate_none_trivia"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_greymatter {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_greymatter"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_greymatter"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool use_music_subfolders {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["use_music_subfolders"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["use_music_subfolders"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string music_search_panel {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["music_search_panel"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_search_panel"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color answer_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_backcol_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("DodgerBlue")]
    public global::System.Drawing.Color surveycnt_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_justsportz {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_justsportz"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_dalvebex {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_dalvebex"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_popquiz {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_popquiz"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col_justsportz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_justsportz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_justsportz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Cyan")]
    public global::System.Drawing.Color category_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col_popquiz {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_popquiz"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_popquiz"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool multiline_tabs {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["multiline_tabs"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["multiline_tabs"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
    public global::System.Collections.Specialized.StringCollection venue_name_text {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["venue_name_text"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["venue_name_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" />")]
    public global::System.Collections.Specialized.StringCollection team_name_text {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["team_name_text"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["team_name_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>GarriVia</string>
</ArrayOfString>")]
    public global::System.Collections.Specialized.StringCollection event_name_text {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["event_name_text"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["event_name_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool secondscreen_to_main {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["secondscreen_to_main"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["secondscreen_to_main"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>* Regular Scoring</string>
  <string>* Jeoparody</string>
  <string>* Jeoparody Pro</string>
</ArrayOfString>")]
    public global::System.Collections.Specialized.StringCollection round_names_prefix {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["round_names_prefix"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["round_names_prefix"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Bongo")]
    public string tb_loop_combo {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["tb_loop_combo"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_loop_combo"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("WupWup")]
    public string tb_slow_stop_combo {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["tb_slow_stop_combo"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_slow_stop_combo"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Ball Game")]
    public string tb_instant_stop_combo {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["tb_instant_stop_combo"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_instant_stop_combo"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool tb_letters {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["tb_letters"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_letters"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool tb_stop_slowly {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["tb_stop_slowly"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_stop_slowly"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool tb_light {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["tb_light"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_light"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
    public global::System.Drawing.Color tb_run_fore_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["tb_run_fore_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_run_fore_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color tb_end_fore_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["tb_end_fore_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_end_fore_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool tb_flash {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["tb_flash"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["tb_flash"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool music_fade_in_from_pause_enabled {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["music_fade_in_from_pause_enabled"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_fade_in_from_pause_enabled"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool music_fade_out_enabled {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["music_fade_out_enabled"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_fade_out_enabled"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("2")]
    public int music_fade_in_value {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["music_fade_in_value"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_fade_in_value"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("2")]
    public int music_fade_out_value {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["music_fade_out_value"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_fade_out_value"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool music_fade_in_from_start_enabled {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["music_fade_in_from_start_enabled"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["music_fade_in_from_start_enabled"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool upgrade_required {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["upgrade_required"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["upgrade_required"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("DalveBex")]
    public string slide_clock_game {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slide_clock_game"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_clock_game"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
    public global::System.Drawing.Color slide_clock_fore_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_clock_fore_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_clock_fore_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("255, 255, 192")]
    public global::System.Drawing.Color slide_clock_back_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_clock_back_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_clock_back_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Sign up now")]
    public string slide_clock_endtext {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slide_clock_endtext"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_clock_endtext"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color slide_background_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_background_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_background_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Your Message")]
    public string cg_message {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cg_message"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cg_message"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("44, 47")]
    public global::System.Drawing.Point cg_location {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["cg_location"];
            if (value == null)
            {
                return default(global::System.Drawing.Point);
            }
            else
            {
                return ((global::System.Drawing.Point)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cg_location"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("349, 146")]
    public global::System.Drawing.Size cg_message_size {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["cg_message_size"];
            if (value == null)
            {
                return default(global::System.Drawing.Size);
            }
            else
            {
                return ((global::System.Drawing.Size)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cg_message_size"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Slide Text")]
    public string cg_slide_text {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["cg_slide_text"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["cg_slide_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Uppercase first letter in sentance")]
    public string text_case {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["text_case"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["text_case"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Middle Center")]
    public string alignment {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["alignment"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["alignment"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string slide_background {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slide_background"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_background"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color message_text_fore_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["message_text_fore_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["message_text_fore_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
    public global::System.Drawing.Color message_back_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["message_back_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["message_back_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Blue")]
    public global::System.Drawing.Color slide_text_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_text_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_text_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color survey_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_rnr {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_rnr"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Swoosh")]
    public string ff_show_answer_sound_effect {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["ff_show_answer_sound_effect"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["ff_show_answer_sound_effect"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Swoosh")]
    public string rnr_show_answer_sound_effect {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["rnr_show_answer_sound_effect"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["rnr_show_answer_sound_effect"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("50")]
    public string jukebox_player_volume {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["jukebox_player_volume"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["jukebox_player_volume"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_rnr {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_rnr"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_rnr"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color answer_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color survey_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["survey_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["survey_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Gold")]
    public global::System.Drawing.Color answer_backcol_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["answer_backcol_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_backcol_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("White")]
    public global::System.Drawing.Color position_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color position_backcol_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["position_backcol_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["position_backcol_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
    public global::System.Drawing.Color timer_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color surveycnt_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["surveycnt_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["surveycnt_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Black")]
    public global::System.Drawing.Color background_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["background_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["background_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0, 192, 0")]
    public global::System.Drawing.Color category_col_custom {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["category_col_custom"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["category_col_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("240")]
    public string answer_time_custom {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["answer_time_custom"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["answer_time_custom"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Red")]
    public global::System.Drawing.Color slide_text_glow_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_text_glow_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_text_glow_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("255, 128, 0")]
    public global::System.Drawing.Color slide_text_shadow_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["slide_text_shadow_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_text_shadow_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool textslide_shadow {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["textslide_shadow"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["textslide_shadow"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool textslide_glow {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["textslide_glow"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["textslide_glow"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("208, 182")]
    public global::System.Drawing.Point message_location {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["message_location"];
            if (value == null)
            {
                return default(global::System.Drawing.Point);
            }
            else
            {
                return ((global::System.Drawing.Point)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["message_location"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("349, 146")]
    public global::System.Drawing.Point message_size {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["message_size"];
            if (value == null)
            {
                return default(global::System.Drawing.Point);
            }
            else
            {
                return ((global::System.Drawing.Point)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["message_size"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Message")]
    public string message_message {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["message_message"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["message_message"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>Grand Strand</string>
  <string>Triangle</string>
</ArrayOfString>")]
    public global::System.Collections.Specialized.StringCollection region_name_text {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["region_name_text"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["region_name_text"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool screen_defaults_reset {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["screen_defaults_reset"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["screen_defaults_reset"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string authorization_code {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["authorization_code"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["authorization_code"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool play_timer_end_sound {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["play_timer_end_sound"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["play_timer_end_sound"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string Setting {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["Setting"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["Setting"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
    public global::System.Drawing.Color timer_col_dalvebex {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["timer_col_dalvebex"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["timer_col_dalvebex"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("Lime")]
    public global::System.Drawing.Color correct_answer_fore_color {
        get {
            object value = ((global::System.Configuration.SettingsBase)this)["correct_answer_fore_color"];
            if (value == null)
            {
                return default(global::System.Drawing.Color);
            }
            else
            {
                return ((global::System.Drawing.Color)(value));
            }
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["correct_answer_fore_color"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("YOUR_DB_PASSWORD")]
    public string dbpw2 {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["dbpw2"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["dbpw2"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("No fade")]
    public string mgt_media_fade {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["mgt_media_fade"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["mgt_media_fade"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("50")]
    public int question_player_volume {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["question_player_volume"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["question_player_volume"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("5")]
    public string videoplayer_fade_delay_time {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["videoplayer_fade_delay_time"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["videoplayer_fade_delay_time"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string slide_venue_name {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToString(((global::System.Configuration.SettingsBase)(this))["slide_venue_name"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_venue_name"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>Default Slides</string>
  <string>Venue One</string>
  <string>Venue Two - North</string>
  <string>Venue Two - South</string>
  <string>Venue Three</string>
  <string>Venue Four</string>
  <string>Venue Five</string>
  <string>Venue Six</string>
  <string>Venue Seven</string>
  <string>Venue Eight</string>
  <string>Venue Nine</string>
  <string>Venue Ten - East</string>
  <string>Venue Eleven</string>
  <string>Venue Ten - West</string>
  <string>Venue Twelve</string>
  <string>Venue Ten - Central</string>
  <string>Venue Thirteen</string>
  <string>Venue Fourteen</string>
  <string>Venue Fifteen</string>
  <string>Venue Sixteen - Central</string>
  <string>Venue Ten - Uptown</string>
  <string>Venue Seventeen</string>
</ArrayOfString>")]
    public global::System.Collections.Specialized.StringCollection slide_venues {
        get {
            return ((global::System.Collections.Specialized.StringCollection)(((global::System.Configuration.SettingsBase)(this))["slide_venues"]));
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["slide_venues"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("10")]
    public int grid_adjust_font_size {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToInteger(((global::System.Configuration.SettingsBase)(this))["grid_adjust_font_size"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["grid_adjust_font_size"] = value;
        }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ColorResetPerformed2 {
        get {
            return global::Microsoft.VisualBasic.CompilerServices.Conversions.ToBoolean(((global::System.Configuration.SettingsBase)(this))["ColorResetPerformed2"]);
        }
        set {
            ((global::System.Configuration.SettingsBase)(this))["ColorResetPerformed2"] = value;
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode()]
    public MySettings()
    {
    }

    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    private static void AutoSaveSettings(object sender, global::System.EventArgs e) {
        if (MyProject.Application.SaveMySettingsOnExit)
        {
            ((SettingsBase)MySettingsProperty.Settings).Save();
        }
    }
}
