namespace branenor.CityAdvisor.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("branenor.CityAdvisor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutGetMaps {
            get {
                return ResourceManager.GetString("AboutGetMaps", resourceCulture);
            }
        }
        
        internal static string AboutProgramInformation {
            get {
                return ResourceManager.GetString("AboutProgramInformation", resourceCulture);
            }
        }
        
        internal static string AboutProgramTitle {
            get {
                return ResourceManager.GetString("AboutProgramTitle", resourceCulture);
            }
        }
        
        internal static string AboutVersion {
            get {
                return ResourceManager.GetString("AboutVersion", resourceCulture);
            }
        }
        
        internal static string AdvSearch_Add {
            get {
                return ResourceManager.GetString("AdvSearch_Add", resourceCulture);
            }
        }
        
        internal static string AdvSearch_Avoid {
            get {
                return ResourceManager.GetString("AdvSearch_Avoid", resourceCulture);
            }
        }
        
        internal static string AdvSearch_AvoidFollowing {
            get {
                return ResourceManager.GetString("AdvSearch_AvoidFollowing", resourceCulture);
            }
        }
        
        internal static string AdvSearch_AvoidLine {
            get {
                return ResourceManager.GetString("AdvSearch_AvoidLine", resourceCulture);
            }
        }
        
        internal static string AdvSearch_AvoidStation {
            get {
                return ResourceManager.GetString("AdvSearch_AvoidStation", resourceCulture);
            }
        }
        
        internal static string AdvSearch_Cancel {
            get {
                return ResourceManager.GetString("AdvSearch_Cancel", resourceCulture);
            }
        }
        
        internal static string AdvSearch_Search {
            get {
                return ResourceManager.GetString("AdvSearch_Search", resourceCulture);
            }
        }
        
        internal static string AdvSearch_SetDepTime {
            get {
                return ResourceManager.GetString("AdvSearch_SetDepTime", resourceCulture);
            }
        }
        
        internal static string AdvSearch_Title {
            get {
                return ResourceManager.GetString("AdvSearch_Title", resourceCulture);
            }
        }
        
        internal static string AdvSearch_TypeToAdd {
            get {
                return ResourceManager.GetString("AdvSearch_TypeToAdd", resourceCulture);
            }
        }
        
        internal static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        internal static string Confirm_Clear_Favorites {
            get {
                return ResourceManager.GetString("Confirm_Clear_Favorites", resourceCulture);
            }
        }
        
        internal static string Favorites_Not_Defined {
            get {
                return ResourceManager.GetString("Favorites_Not_Defined", resourceCulture);
            }
        }
        
        internal static string Info_About {
            get {
                return ResourceManager.GetString("Info_About", resourceCulture);
            }
        }
        
        internal static string Info_CheckUpdate {
            get {
                return ResourceManager.GetString("Info_CheckUpdate", resourceCulture);
            }
        }
        
        internal static string Info_CheckUpdateNotAvailable {
            get {
                return ResourceManager.GetString("Info_CheckUpdateNotAvailable", resourceCulture);
            }
        }
        
        internal static string Info_Exit {
            get {
                return ResourceManager.GetString("Info_Exit", resourceCulture);
            }
        }
        
        internal static string Info_HoldShowInfo {
            get {
                return ResourceManager.GetString("Info_HoldShowInfo", resourceCulture);
            }
        }
        
        internal static string Info_MapInfo {
            get {
                return ResourceManager.GetString("Info_MapInfo", resourceCulture);
            }
        }
        
        internal static string Info_Minimize {
            get {
                return ResourceManager.GetString("Info_Minimize", resourceCulture);
            }
        }
        
        internal static string Info_ProgramInformation {
            get {
                return ResourceManager.GetString("Info_ProgramInformation", resourceCulture);
            }
        }
        
        internal static string Info_ViewLines {
            get {
                return ResourceManager.GetString("Info_ViewLines", resourceCulture);
            }
        }
        
        internal static string Info_ViewStations {
            get {
                return ResourceManager.GetString("Info_ViewStations", resourceCulture);
            }
        }
        
        internal static string LineList_Accessibility {
            get {
                return ResourceManager.GetString("LineList_Accessibility", resourceCulture);
            }
        }
        
        internal static string LineList_Close {
            get {
                return ResourceManager.GetString("LineList_Close", resourceCulture);
            }
        }
        
        internal static string LineList_No {
            get {
                return ResourceManager.GetString("LineList_No", resourceCulture);
            }
        }
        
        internal static string LineList_Patial {
            get {
                return ResourceManager.GetString("LineList_Patial", resourceCulture);
            }
        }
        
        internal static string LineList_ShowLine {
            get {
                return ResourceManager.GetString("LineList_ShowLine", resourceCulture);
            }
        }
        
        internal static string LineList_Station {
            get {
                return ResourceManager.GetString("LineList_Station", resourceCulture);
            }
        }
        
        internal static string LineList_Title {
            get {
                return ResourceManager.GetString("LineList_Title", resourceCulture);
            }
        }
        
        internal static string LineList_Yes {
            get {
                return ResourceManager.GetString("LineList_Yes", resourceCulture);
            }
        }
        
        internal static string LineList_Zone {
            get {
                return ResourceManager.GetString("LineList_Zone", resourceCulture);
            }
        }
        
        internal static string Main_Calculate_Reverse_Trip {
            get {
                return ResourceManager.GetString("Main_Calculate_Reverse_Trip", resourceCulture);
            }
        }
        
        internal static string Main_Default_City_Non_Valid {
            get {
                return ResourceManager.GetString("Main_Default_City_Non_Valid", resourceCulture);
            }
        }
        
        internal static string Main_Find_Path_AB {
            get {
                return ResourceManager.GetString("Main_Find_Path_AB", resourceCulture);
            }
        }
        
        internal static string Main_From_Home {
            get {
                return ResourceManager.GetString("Main_From_Home", resourceCulture);
            }
        }
        
        internal static string Main_Go_To_Favorite_Station {
            get {
                return ResourceManager.GetString("Main_Go_To_Favorite_Station", resourceCulture);
            }
        }
        
        internal static string Main_Go_To_Tourist_Site {
            get {
                return ResourceManager.GetString("Main_Go_To_Tourist_Site", resourceCulture);
            }
        }
        
        internal static string Main_Home_Not_Set {
            get {
                return ResourceManager.GetString("Main_Home_Not_Set", resourceCulture);
            }
        }
        
        internal static string Main_Loading {
            get {
                return ResourceManager.GetString("Main_Loading", resourceCulture);
            }
        }
        
        internal static string Main_My_Favorites {
            get {
                return ResourceManager.GetString("Main_My_Favorites", resourceCulture);
            }
        }
        
        internal static string Main_Path_Not_Found {
            get {
                return ResourceManager.GetString("Main_Path_Not_Found", resourceCulture);
            }
        }
        
        internal static string Main_Quick_Stations {
            get {
                return ResourceManager.GetString("Main_Quick_Stations", resourceCulture);
            }
        }
        
        internal static string Main_Return {
            get {
                return ResourceManager.GetString("Main_Return", resourceCulture);
            }
        }
        
        internal static string Main_Return_To_Mainform {
            get {
                return ResourceManager.GetString("Main_Return_To_Mainform", resourceCulture);
            }
        }
        
        internal static string Main_Reverse_Trip {
            get {
                return ResourceManager.GetString("Main_Reverse_Trip", resourceCulture);
            }
        }
        
        internal static string Main_Set_Home_As_Departure {
            get {
                return ResourceManager.GetString("Main_Set_Home_As_Departure", resourceCulture);
            }
        }
        
        internal static string Main_Set_Home_As_Destination {
            get {
                return ResourceManager.GetString("Main_Set_Home_As_Destination", resourceCulture);
            }
        }
        
        internal static string Main_SetDepartureHere {
            get {
                return ResourceManager.GetString("Main_SetDepartureHere", resourceCulture);
            }
        }
        
        internal static string Main_To_Home {
            get {
                return ResourceManager.GetString("Main_To_Home", resourceCulture);
            }
        }
        
        internal static string Main_Tourist_Sites {
            get {
                return ResourceManager.GetString("Main_Tourist_Sites", resourceCulture);
            }
        }
        
        internal static string MapInfo_Author {
            get {
                return ResourceManager.GetString("MapInfo_Author", resourceCulture);
            }
        }
        
        internal static string MapInfo_BuildDate {
            get {
                return ResourceManager.GetString("MapInfo_BuildDate", resourceCulture);
            }
        }
        
        internal static string MapInfo_Close {
            get {
                return ResourceManager.GetString("MapInfo_Close", resourceCulture);
            }
        }
        
        internal static string MapInfo_Title {
            get {
                return ResourceManager.GetString("MapInfo_Title", resourceCulture);
            }
        }
        
        internal static string MapInfo_Version {
            get {
                return ResourceManager.GetString("MapInfo_Version", resourceCulture);
            }
        }
        
        internal static string Result_EstimatedTime {
            get {
                return ResourceManager.GetString("Result_EstimatedTime", resourceCulture);
            }
        }
        
        internal static string Result_SmallFont {
            get {
                return ResourceManager.GetString("Result_SmallFont", resourceCulture);
            }
        }
        
        internal static string Result_To {
            get {
                return ResourceManager.GetString("Result_To", resourceCulture);
            }
        }
        
        internal static string Result_Walk_To_Station {
            get {
                return ResourceManager.GetString("Result_Walk_To_Station", resourceCulture);
            }
        }
        
        internal static string SearchOptionAvoid {
            get {
                return ResourceManager.GetString("SearchOptionAvoid", resourceCulture);
            }
        }
        
        internal static string SearchOptionDeparture {
            get {
                return ResourceManager.GetString("SearchOptionDeparture", resourceCulture);
            }
        }
        
        internal static string SearchOptionNormal {
            get {
                return ResourceManager.GetString("SearchOptionNormal", resourceCulture);
            }
        }
        
        internal static string SearchOptionNow {
            get {
                return ResourceManager.GetString("SearchOptionNow", resourceCulture);
            }
        }
        
        internal static string SelectMap_Cancel {
            get {
                return ResourceManager.GetString("SelectMap_Cancel", resourceCulture);
            }
        }
        
        internal static string SelectMap_Menu {
            get {
                return ResourceManager.GetString("SelectMap_Menu", resourceCulture);
            }
        }
        
        internal static string SelectMap_Refresh {
            get {
                return ResourceManager.GetString("SelectMap_Refresh", resourceCulture);
            }
        }
        
        internal static string SelectMap_Select {
            get {
                return ResourceManager.GetString("SelectMap_Select", resourceCulture);
            }
        }
        
        internal static string Settings_Cancel {
            get {
                return ResourceManager.GetString("Settings_Cancel", resourceCulture);
            }
        }
        
        internal static string Settings_ClickHereToView {
            get {
                return ResourceManager.GetString("Settings_ClickHereToView", resourceCulture);
            }
        }
        
        internal static string Settings_Customize_Quick_Stations {
            get {
                return ResourceManager.GetString("Settings_Customize_Quick_Stations", resourceCulture);
            }
        }
        
        internal static string Settings_Default_Map {
            get {
                return ResourceManager.GetString("Settings_Default_Map", resourceCulture);
            }
        }
        
        internal static string Settings_Home_Station {
            get {
                return ResourceManager.GetString("Settings_Home_Station", resourceCulture);
            }
        }
        
        internal static string Settings_My_Favorites {
            get {
                return ResourceManager.GetString("Settings_My_Favorites", resourceCulture);
            }
        }
        
        internal static string Settings_None {
            get {
                return ResourceManager.GetString("Settings_None", resourceCulture);
            }
        }
        
        internal static string Settings_Optimization1 {
            get {
                return ResourceManager.GetString("Settings_Optimization1", resourceCulture);
            }
        }
        
        internal static string Settings_Optimization2 {
            get {
                return ResourceManager.GetString("Settings_Optimization2", resourceCulture);
            }
        }
        
        internal static string Settings_Optimization3 {
            get {
                return ResourceManager.GetString("Settings_Optimization3", resourceCulture);
            }
        }
        
        internal static string Settings_Program_Setting {
            get {
                return ResourceManager.GetString("Settings_Program_Setting", resourceCulture);
            }
        }
        
        internal static string Settings_Quick_Station_Settings {
            get {
                return ResourceManager.GetString("Settings_Quick_Station_Settings", resourceCulture);
            }
        }
        
        internal static string Settings_ResultOptimization {
            get {
                return ResourceManager.GetString("Settings_ResultOptimization", resourceCulture);
            }
        }
        
        internal static string Settings_Save {
            get {
                return ResourceManager.GetString("Settings_Save", resourceCulture);
            }
        }
        
        internal static string Settings_Settings {
            get {
                return ResourceManager.GetString("Settings_Settings", resourceCulture);
            }
        }
        
        internal static string Settings_Title {
            get {
                return ResourceManager.GetString("Settings_Title", resourceCulture);
            }
        }
    }
}
