namespace ObtaNor.GarteLio.Properties
{
    using System;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() { }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager => default;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture { get => default; set { } }

        public static string _Error => default;

        public static string _Internal => default;

        public static string _Inventory => default;

        public static string _Next => default;

        public static string _Select_a_Gallevan_database => default;

        public static string _Stock => default;

        public static string _This_is_OK_if_a_slab_is_cover => default;

        public static string Attempting_connection => default;

        public static string Background_target_errors_were_ => default;

        public static global::System.Drawing.Bitmap Calibration_Gray128px => default;

        public static global::System.Drawing.Bitmap Calibration_Green128px => default;

        public static global::System.Drawing.Bitmap Calibration_Orange128px => default;

        public static global::System.Drawing.Bitmap Calibration_Red128px => default;

        public static global::System.Drawing.Bitmap Calibration_Yellow128px => default;

        public static global::System.Drawing.Bitmap Cancel => default;

        public static global::System.Drawing.Bitmap Cancel16d => default;

        public static global::System.Drawing.Bitmap CloseBottomPanel => default;

        public static global::System.Drawing.Bitmap CloseBottomPanelSmall => default;

        public static string Connection_failed => default;

        public static string Connection_successful => default;

        public static global::System.Drawing.Bitmap Consumed128 => default;

        public static global::System.Drawing.Bitmap DeleteSimple => default;

        public static string Enabled => default;

        public static global::System.Drawing.Bitmap Enhanced128px => default;

        public static global::System.Drawing.Bitmap FiterShowAll => default;

        public static string INVALID_PATH => default;

        public static string Lighting_change => default;

        public static string Located_background_target => default;

        public static string Location => default;

        public static string Missing_background_target => default;

        public static string Missing_targets => default;

        public static global::System.Drawing.Bitmap MoveLocation => default;

        public static global::System.Drawing.Bitmap No_Permission => default;

        public static string No_SQL_servers_found => default;

        public static global::System.Drawing.Bitmap NoPhoto => default;

        public static string Not_Found => default;

        public static global::System.Drawing.Bitmap Notice => default;

        public static global::System.Drawing.Bitmap OK => default;

        public static global::System.Drawing.Bitmap OpenBottomPanel => default;

        public static global::System.Drawing.Bitmap OpenBottomPanelSmall => default;

        public static global::System.Drawing.Bitmap PlaceholderThumbnail => default;

        public static string Rescan => default;

        public static string Save_connection => default;

        public static global::System.Drawing.Bitmap ScannerSetup3678 => default;

        public static string Scanning_network_for_SQL_serve => default;

        public static string Searching_for_databases => default;

        public static string Shift => default;

        public static global::System.Drawing.Bitmap SlabOnHold_Green => default;

        public static global::System.Drawing.Bitmap SlabOnHold_OldRed => default;

        public static global::System.Drawing.Bitmap SlabOnHold_OldYellow => default;

        public static global::System.Drawing.Bitmap SlabOnHold_Red => default;

        public static global::System.Drawing.Bitmap SlabOnHold_Yellow => default;

        public static global::System.Drawing.Bitmap SMCam => default;

        public static string Step_1_Server_connection => default;

        public static string Step_2_Select_the_Gallevan_da => default;

        public static string Step_3_Select_or_create_the_la => default;

        public static byte[] Step1ConnectionWizardHelp => default;

        public static byte[] Step2ConnectionWizardHelp => default;

        public static byte[] Step3ConnectionWizardHelp => default;

        public static global::System.Drawing.Bitmap TargetProblem => default;

        public static string The_path_for_the_data_director => default;

        public static string This_is_not_a_valid_Gallevan_ => default;

        public static global::System.Drawing.Bitmap ThumbsLarger16 => default;

        public static global::System.Drawing.Bitmap ThumbsLargerDisabled16 => default;

        public static global::System.Drawing.Bitmap ThumbsSmaller16 => default;

        public static global::System.Drawing.Bitmap ThumbsSmallerDisabled16b => default;

        public static string Type => default;

        public static string View_used_to_define_which_prop => default;

        public static string View_used_to_define_which_prop0 => default;

        public static global::System.Drawing.Bitmap Warning => default;
    }
}
