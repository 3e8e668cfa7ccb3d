namespace FollowerSkin {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SkinSettings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SkinSettings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FollowerSkin.SkinSettings", typeof(SkinSettings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ColorButtonBackground {
            get {
                return ResourceManager.GetString("ColorButtonBackground", resourceCulture);
            }
        }
        
        internal static string ColorButtonBorder {
            get {
                return ResourceManager.GetString("ColorButtonBorder", resourceCulture);
            }
        }
        
        internal static string ColorMainBorder {
            get {
                return ResourceManager.GetString("ColorMainBorder", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantPlayer {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantPlayer", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantPlayerEnd {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantPlayerEnd", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantPlayerStart {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantPlayerStart", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantVoIP {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantVoIP", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantVoIPEnd {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantVoIPEnd", resourceCulture);
            }
        }
        
        internal static string ColorMainWinGradiantVoIPStart {
            get {
                return ResourceManager.GetString("ColorMainWinGradiantVoIPStart", resourceCulture);
            }
        }
        
        internal static string IntAppAnimationSpeedContract {
            get {
                return ResourceManager.GetString("IntAppAnimationSpeedContract", resourceCulture);
            }
        }
        
        internal static string IntAppAnimationSpeedExpand {
            get {
                return ResourceManager.GetString("IntAppAnimationSpeedExpand", resourceCulture);
            }
        }
        
        internal static string IntAppCornerRadiusMax {
            get {
                return ResourceManager.GetString("IntAppCornerRadiusMax", resourceCulture);
            }
        }
        
        internal static string IntAppCornerRadiusMin {
            get {
                return ResourceManager.GetString("IntAppCornerRadiusMin", resourceCulture);
            }
        }
        
        internal static string IntAppHeightExpand {
            get {
                return ResourceManager.GetString("IntAppHeightExpand", resourceCulture);
            }
        }
        
        internal static string IntAppHeightMax {
            get {
                return ResourceManager.GetString("IntAppHeightMax", resourceCulture);
            }
        }
        
        internal static string IntAppHeightMin {
            get {
                return ResourceManager.GetString("IntAppHeightMin", resourceCulture);
            }
        }
        
        internal static string IntAppWidthMax {
            get {
                return ResourceManager.GetString("IntAppWidthMax", resourceCulture);
            }
        }
        
        internal static string IntAppWidthMin {
            get {
                return ResourceManager.GetString("IntAppWidthMin", resourceCulture);
            }
        }
        
        internal static string IntButtonColumn1 {
            get {
                return ResourceManager.GetString("IntButtonColumn1", resourceCulture);
            }
        }
        
        internal static string IntButtonColumn2 {
            get {
                return ResourceManager.GetString("IntButtonColumn2", resourceCulture);
            }
        }
        
        internal static string IntButtonColumn3 {
            get {
                return ResourceManager.GetString("IntButtonColumn3", resourceCulture);
            }
        }
        
        internal static string IntButtonHeight {
            get {
                return ResourceManager.GetString("IntButtonHeight", resourceCulture);
            }
        }
        
        internal static string IntButtonWidth {
            get {
                return ResourceManager.GetString("IntButtonWidth", resourceCulture);
            }
        }
        
        internal static string IntExpandColumnLen {
            get {
                return ResourceManager.GetString("IntExpandColumnLen", resourceCulture);
            }
        }
        
        internal static string IntMainBorderThickness {
            get {
                return ResourceManager.GetString("IntMainBorderThickness", resourceCulture);
            }
        }
        
        internal static string IntMainColumn1 {
            get {
                return ResourceManager.GetString("IntMainColumn1", resourceCulture);
            }
        }
        
        internal static string IntMainColumn2 {
            get {
                return ResourceManager.GetString("IntMainColumn2", resourceCulture);
            }
        }
        
        internal static string IntMainColumn3 {
            get {
                return ResourceManager.GetString("IntMainColumn3", resourceCulture);
            }
        }
        
        internal static string IntMainColumn4 {
            get {
                return ResourceManager.GetString("IntMainColumn4", resourceCulture);
            }
        }
        
        internal static string IntMainColumn5 {
            get {
                return ResourceManager.GetString("IntMainColumn5", resourceCulture);
            }
        }
        
        internal static string IntMenuButtonHeight {
            get {
                return ResourceManager.GetString("IntMenuButtonHeight", resourceCulture);
            }
        }
        
        internal static string IntMenuButtonWidth {
            get {
                return ResourceManager.GetString("IntMenuButtonWidth", resourceCulture);
            }
        }
        
        internal static string IntOverlayTopContractMaximixed {
            get {
                return ResourceManager.GetString("IntOverlayTopContractMaximixed", resourceCulture);
            }
        }
        
        internal static string IntOverlayTopExpandMaximixed {
            get {
                return ResourceManager.GetString("IntOverlayTopExpandMaximixed", resourceCulture);
            }
        }
        
        internal static string MarginInitialButtonMargin {
            get {
                return ResourceManager.GetString("MarginInitialButtonMargin", resourceCulture);
            }
        }
        
        internal static string SettingCenterOverlay {
            get {
                return ResourceManager.GetString("SettingCenterOverlay", resourceCulture);
            }
        }
        
        internal static string SettingIbnrOneClick {
            get {
                return ResourceManager.GetString("SettingIbnrOneClick", resourceCulture);
            }
        }
        
        internal static string SettingIsCmit2016 {
            get {
                return ResourceManager.GetString("SettingIsCmit2016", resourceCulture);
            }
        }
        
        internal static string SettingIsCmit2017 {
            get {
                return ResourceManager.GetString("SettingIsCmit2017", resourceCulture);
            }
        }
        
        internal static string SettingIsCmit2018 {
            get {
                return ResourceManager.GetString("SettingIsCmit2018", resourceCulture);
            }
        }
        
        internal static string SettingIsCallario {
            get {
                return ResourceManager.GetString("SettingIsCallario", resourceCulture);
            }
        }
        
        internal static string SettingIsDell {
            get {
                return ResourceManager.GetString("SettingIsDell", resourceCulture);
            }
        }
        
        internal static string SettingIsEvritra {
            get {
                return ResourceManager.GetString("SettingIsEvritra", resourceCulture);
            }
        }
        
        internal static string SettingMenuStyle {
            get {
                return ResourceManager.GetString("SettingMenuStyle", resourceCulture);
            }
        }
        
        internal static string SettingShowExpandButton {
            get {
                return ResourceManager.GetString("SettingShowExpandButton", resourceCulture);
            }
        }
    }
}
