namespace ObtaNor.SlabMaker.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObtaNor.SlabMaker.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string _rtf1_ansi_ansicpg1252_deff0_d {
            get {
                return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d", resourceCulture);
            }
        }
        
        public static string _rtf1_ansi_ansicpg1252_deff0_d0 {
            get {
                return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d0", resourceCulture);
            }
        }
        
        public static string _rtf1_ansi_ansicpg1252_deff0_d1 {
            get {
                return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d1", resourceCulture);
            }
        }
        
        public static string _rtf1_ansi_ansicpg1252_deff0_d2 {
            get {
                return ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d2", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap AddIcon {
            get {
                object obj = ResourceManager.GetObject("AddIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        
        public static string Applying_calibration_profile_0 {
            get {
                return ResourceManager.GetString("Applying_calibration_profile_0", resourceCulture);
            }
        }
        
        public static string Applying_gap_closing_at_0 {
            get {
                return ResourceManager.GetString("Applying_gap_closing_at_0", resourceCulture);
            }
        }
        
        public static string AutofocusFailure {
            get {
                return ResourceManager.GetString("AutofocusFailure", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap AutoOFF {
            get {
                object obj = ResourceManager.GetObject("AutoOFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap AutoON {
            get {
                object obj = ResourceManager.GetObject("AutoON", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Background_image_date {
            get {
                return ResourceManager.GetString("Background_image_date", resourceCulture);
            }
        }
        
        public static string Background_image_saved {
            get {
                return ResourceManager.GetString("Background_image_saved", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap BackgroundFillMode16 {
            get {
                object obj = ResourceManager.GetObject("BackgroundFillMode16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Blue_Toolbar_Slider_adjust_bac {
            get {
                return ResourceManager.GetString("Blue_Toolbar_Slider_adjust_bac", resourceCulture);
            }
        }
        
        public static string Brush_tool_Paint_out_areas_tha {
            get {
                return ResourceManager.GetString("Brush_tool_Paint_out_areas_tha", resourceCulture);
            }
        }
        
        public static string Brush_tool_Paint_out_areas_tha0 {
            get {
                return ResourceManager.GetString("Brush_tool_Paint_out_areas_tha0", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Brush16 {
            get {
                object obj = ResourceManager.GetObject("Brush16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Brush16b {
            get {
                object obj = ResourceManager.GetObject("Brush16b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Brush24 {
            get {
                object obj = ResourceManager.GetObject("Brush24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Brush24disabled {
            get {
                object obj = ResourceManager.GetObject("Brush24disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Building_a_mask_from_the_backg {
            get {
                return ResourceManager.GetString("Building_a_mask_from_the_backg", resourceCulture);
            }
        }

        public static string Calibrating_the_image {
            get {
                return ResourceManager.GetString("Calibrating_the_image", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Clear {
            get {
                object obj = ResourceManager.GetObject("Clear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Click_two_points_on_the_image_ {
            get {
                return ResourceManager.GetString("Click_two_points_on_the_image_", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CloseBottomPanel {
            get {
                object obj = ResourceManager.GetObject("CloseBottomPanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CloseBottomPanelSmall {
            get {
                object obj = ResourceManager.GetObject("CloseBottomPanelSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Continue_when_slab_is_in_place {
            get {
                return ResourceManager.GetString("Continue_when_slab_is_in_place", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CropBoundaryIcon {
            get {
                object obj = ResourceManager.GetObject("CropBoundaryIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static string Do_you_want_to_add_the_followi {
            get {
                return ResourceManager.GetString("Do_you_want_to_add_the_followi", resourceCulture);
            }
        }
        
        public static string Enter_the_length_and_width_of_ {
            get {
                return ResourceManager.GetString("Enter_the_length_and_width_of_", resourceCulture);
            }
        }
        
        public static string Enter_the_size_of_a_single_pix {
            get {
                return ResourceManager.GetString("Enter_the_size_of_a_single_pix", resourceCulture);
            }
        }
        
        public static string Erase_tool_Erase_areas_of_pain {
            get {
                return ResourceManager.GetString("Erase_tool_Erase_areas_of_pain", resourceCulture);
            }
        }
        
        public static string Erase_tool_Erase_painted_areas {
            get {
                return ResourceManager.GetString("Erase_tool_Erase_painted_areas", resourceCulture);
            }
        }

        public static System.Drawing.Bitmap Eraser16 {
            get {
                object obj = ResourceManager.GetObject("Eraser16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Eraser24 {
            get {
                object obj = ResourceManager.GetObject("Eraser24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Eraser24disabled {
            get {
                object obj = ResourceManager.GetObject("Eraser24disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Error_connecting_to_camera_ser {
            get {
                return ResourceManager.GetString("Error_connecting_to_camera_ser", resourceCulture);
            }
        }
        
        public static string Extracting_Mark_up_layer_0_0 {
            get {
                return ResourceManager.GetString("Extracting_Mark_up_layer_0_0", resourceCulture);
            }
        }
        
        public static string File_import_has_been_canceled {
            get {
                return ResourceManager.GetString("File_import_has_been_canceled", resourceCulture);
            }
        }

        public static string Fill_in_the_properties_of_the_ {
            get {
                return ResourceManager.GetString("Fill_in_the_properties_of_the_", resourceCulture);
            }
        }

        public static string Fill_tool_Fill_areas_of_the_ba {
            get {
                return ResourceManager.GetString("Fill_tool_Fill_areas_of_the_ba", resourceCulture);
            }
        }
        
        public static string Fill_tool_Fill_unusable_areas_ {
            get {
                return ResourceManager.GetString("Fill_tool_Fill_unusable_areas_", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Fill24 {
            get {
                object obj = ResourceManager.GetObject("Fill24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Fill24Disabled {
            get {
                object obj = ResourceManager.GetObject("Fill24Disabled", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Finding_largest_region_with_0_ {
            get {
                return ResourceManager.GetString("Finding_largest_region_with_0_", resourceCulture);
            }
        }

        public static string Importing_the_data_has_finishe {
            get {
                return ResourceManager.GetString("Importing_the_data_has_finishe", resourceCulture);
            }
        }
        
        public static string Loading_image_and_applying_cal {
            get {
                return ResourceManager.GetString("Loading_image_and_applying_cal", resourceCulture);
            }
        }
        
        public static string Loading_slab_properties_from_e {
            get {
                return ResourceManager.GetString("Loading_slab_properties_from_e", resourceCulture);
            }
        }
        
        public static string Markup_photo_saved_until_the_p {
            get {
                return ResourceManager.GetString("Markup_photo_saved_until_the_p", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap MaskIcon {
            get {
                object obj = ResourceManager.GetObject("MaskIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string no_additional_information_avai {
            get {
                return ResourceManager.GetString("no_additional_information_avai", resourceCulture);
            }
        }

        public static string Only_columns_with_headers_matc {
            get {
                return ResourceManager.GetString("Only_columns_with_headers_matc", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap OpenBottomPanel {
            get {
                object obj = ResourceManager.GetObject("OpenBottomPanel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap OpenBottomPanelSmall {
            get {
                object obj = ResourceManager.GetObject("OpenBottomPanelSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TelneVex_slab_files_0_0 {
            get {
                return ResourceManager.GetString("TelneVex_slab_files_0_0", resourceCulture);
            }
        }

        public static string Please_wait_while_the_csv_file {
            get {
                return ResourceManager.GetString("Please_wait_while_the_csv_file", resourceCulture);
            }
        }

        public static string Please_wait_while_The_image_is {
            get {
                return ResourceManager.GetString("Please_wait_while_The_image_is", resourceCulture);
            }
        }

        public static string Please_wait_while_the_xlsx_fil {
            get {
                return ResourceManager.GetString("Please_wait_while_the_xlsx_fil", resourceCulture);
            }
        }
        
        public static string Print_label_0_Right_click_to_c {
            get {
                return ResourceManager.GetString("Print_label_0_Right_click_to_c", resourceCulture);
            }
        }

        public static string Refining_mask {
            get {
                return ResourceManager.GetString("Refining_mask", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject("Save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Saving_digital_slab_0_of_1_2 {
            get {
                return ResourceManager.GetString("Saving_digital_slab_0_of_1_2", resourceCulture);
            }
        }
        
        public static string Saving_the_digital_slab {
            get {
                return ResourceManager.GetString("Saving_the_digital_slab", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap SMCam {
            get {
                object obj = ResourceManager.GetObject("SMCam", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Smoothing_edges {
            get {
                return ResourceManager.GetString("Smoothing_edges", resourceCulture);
            }
        }

        public static string Starting_a_quick_trace {
            get {
                return ResourceManager.GetString("Starting_a_quick_trace", resourceCulture);
            }
        }

        public static string Taking_slab_photo {
            get {
                return ResourceManager.GetString("Taking_slab_photo", resourceCulture);
            }
        }

        public static string The_following_IDs_are_currentl {
            get {
                return ResourceManager.GetString("The_following_IDs_are_currentl", resourceCulture);
            }
        }

        public static string The_Gallevan_database_has_inc {
            get {
                return ResourceManager.GetString("The_Gallevan_database_has_inc", resourceCulture);
            }
        }
        
        public static string There_cannot_be_duplicate_item {
            get {
                return ResourceManager.GetString("There_cannot_be_duplicate_item", resourceCulture);
            }
        }
        
        public static string This_slab_has_not_been_saved_D {
            get {
                return ResourceManager.GetString("This_slab_has_not_been_saved_D", resourceCulture);
            }
        }
        
        public static string To_create_a_digital_slab_Selec {
            get {
                return ResourceManager.GetString("To_create_a_digital_slab_Selec", resourceCulture);
            }
        }
        
        public static string Trace_complete {
            get {
                return ResourceManager.GetString("Trace_complete", resourceCulture);
            }
        }

        public static string Tracing_slab_boundary_0_0 {
            get {
                return ResourceManager.GetString("Tracing_slab_boundary_0_0", resourceCulture);
            }
        }

        public static string Tracing_unusable_areas {
            get {
                return ResourceManager.GetString("Tracing_unusable_areas", resourceCulture);
            }
        }
        
        public static string Unable_create_the_slab_directo {
            get {
                return ResourceManager.GetString("Unable_create_the_slab_directo", resourceCulture);
            }
        }

        public static string Unable_to_extract_slab_outline {
            get {
                return ResourceManager.GetString("Unable_to_extract_slab_outline", resourceCulture);
            }
        }

        public static string Unable_to_save_Try_again {
            get {
                return ResourceManager.GetString("Unable_to_save_Try_again", resourceCulture);
            }
        }
        
        public static string Use_the_paint_tools_to_add_to_ {
            get {
                return ResourceManager.GetString("Use_the_paint_tools_to_add_to_", resourceCulture);
            }
        }
        
        public static string Using_the_paint_tools_Add_to_o {
            get {
                return ResourceManager.GetString("Using_the_paint_tools_Add_to_o", resourceCulture);
            }
        }

        public static string Using_the_paint_tools_mark_the {
            get {
                return ResourceManager.GetString("Using_the_paint_tools_mark_the", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        public static string You_must_calibrate_before_usin {
            get {
                return ResourceManager.GetString("You_must_calibrate_before_usin", resourceCulture);
            }
        }
        
        public static string You_must_create_and_save_a_cal {
            get {
                return ResourceManager.GetString("You_must_create_and_save_a_cal", resourceCulture);
            }
        }
    }
}
