namespace ObtaNor.TelneVex.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute( "System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0" )]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute( "Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode" )]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ObtaNor.TelneVex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string _1_Cancel_command_Esc_Zoom_Mou => ResourceManager.GetString("_1_Cancel_command_Esc_Zoom_Mou", resourceCulture);

        public static string _2_Rotate_selection_R_mouse_or => ResourceManager.GetString("_2_Rotate_selection_R_mouse_or", resourceCulture);

        public static string _3_Nudge_selection_Arrow_keys_ => ResourceManager.GetString("_3_Nudge_selection_Arrow_keys_", resourceCulture);

        public static string _4_Fit_Double_Left_click_On_th => ResourceManager.GetString("_4_Fit_Double_Left_click_On_th", resourceCulture);

        public static string _5_Dynamic_collision_Scroll_lo => ResourceManager.GetString("_5_Dynamic_collision_Scroll_lo", resourceCulture);

        public static string _6_RIGHT_WINDOW_ONLY_3D_Rotati => ResourceManager.GetString("_6_RIGHT_WINDOW_ONLY_3D_Rotati", resourceCulture);

        public static string _Delete => ResourceManager.GetString("_Delete", resourceCulture);

        public static string _Error => ResourceManager.GetString("_Error", resourceCulture);

        public static string _Job_0_Layout_1 => ResourceManager.GetString("_Job_0_Layout_1", resourceCulture);

        public static string _rtf1_ansi_ansicpg1252_deff0_d => ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d", resourceCulture);

        public static string _rtf1_ansi_ansicpg1252_deff0_d0 => ResourceManager.GetString("_rtf1_ansi_ansicpg1252_deff0_d0", resourceCulture);

        public static string _template => ResourceManager.GetString("_template", resourceCulture);

        public static string A_length_and_width_must_be_ent => ResourceManager.GetString("A_length_and_width_must_be_ent", resourceCulture);

        public static string Add_note => ResourceManager.GetString("Add_note", resourceCulture);

        public static string Adding_slab => ResourceManager.GetString("Adding_slab", resourceCulture);

        public static global::System.Drawing.Bitmap AddItem => ToBitmap((byte[])ResourceManager.GetObject("AddItem", resourceCulture));

        public static global::System.Drawing.Bitmap AddLocationMarkAfter28 => ToBitmap((byte[])ResourceManager.GetObject("AddLocationMarkAfter28", resourceCulture));

        public static global::System.Drawing.Bitmap AddLocationMarkBefore28 => ToBitmap((byte[])ResourceManager.GetObject("AddLocationMarkBefore28", resourceCulture));

        public static string Align_colinear => ResourceManager.GetString("Align_colinear", resourceCulture);

        public static string Applying_image_enhancement => ResourceManager.GetString("Applying_image_enhancement", resourceCulture);

        public static string Assign_backsplash_to_counter => ResourceManager.GetString("Assign_backsplash_to_counter", resourceCulture);

        public static string Assign_buildup_to_counter => ResourceManager.GetString("Assign_buildup_to_counter", resourceCulture);

        public static string Assign_cutting_geometry_to_cou => ResourceManager.GetString("Assign_cutting_geometry_to_cou", resourceCulture);

        public static string Assign_waterfall_to_counter1 => ResourceManager.GetString("Assign_waterfall_to_counter1", resourceCulture);

        public static string Brightness => ResourceManager.GetString("Brightness", resourceCulture);

        public static global::System.Drawing.Bitmap BuildupAfter => ToBitmap((byte[])ResourceManager.GetObject("BuildupAfter", resourceCulture));

        public static global::System.Drawing.Bitmap BuildupBefore => ToBitmap((byte[])ResourceManager.GetObject("BuildupBefore", resourceCulture));

        public static global::System.Drawing.Bitmap Bump_Margin => ToBitmap((byte[])ResourceManager.GetObject("Bump_Margin", resourceCulture));

        public static string Bump_Margin_When_visible_allow => ResourceManager.GetString("Bump_Margin_When_visible_allow", resourceCulture);

        public static global::System.Drawing.Bitmap BumpMarginAfter => ToBitmap((byte[])ResourceManager.GetObject("BumpMarginAfter", resourceCulture));

        public static global::System.Drawing.Bitmap BumpMarginBefore => ToBitmap((byte[])ResourceManager.GetObject("BumpMarginBefore", resourceCulture));

        public static string Calibration_image_is_not_avail => ResourceManager.GetString("Calibration_image_is_not_avail", resourceCulture);

        public static string click_to_add_a_point => ResourceManager.GetString("click_to_add_a_point", resourceCulture);

        public static string click_to_add_rectangle => ResourceManager.GetString("click_to_add_rectangle", resourceCulture);

        public static string Click_to_anchor_a_note => ResourceManager.GetString("Click_to_anchor_a_note", resourceCulture);

        public static string Click_to_anchor_the_label => ResourceManager.GetString("Click_to_anchor_the_label", resourceCulture);

        public static string Click_to_create_a_location_mar => ResourceManager.GetString("Click_to_create_a_location_mar", resourceCulture);

        public static string Click_to_drag_the_slab => ResourceManager.GetString("Click_to_drag_the_slab", resourceCulture);

        public static string Click_to_modify_the_reserved_a => ResourceManager.GetString("Click_to_modify_the_reserved_a", resourceCulture);

        public static global::System.Drawing.Bitmap Close_properties => ToBitmap((byte[])ResourceManager.GetObject("Close_properties", resourceCulture));

        public static string Common_line => ResourceManager.GetString("Common_line", resourceCulture);

        public static string Common_line0 => ResourceManager.GetString("Common_line0", resourceCulture);

        public static global::System.Drawing.Bitmap CounterZHeight => ToBitmap((byte[])ResourceManager.GetObject("CounterZHeight", resourceCulture));

        public static string Delete_current_selection => ResourceManager.GetString("Delete_current_selection", resourceCulture);

        public static global::System.Drawing.Bitmap DeleteAfter => ToBitmap((byte[])ResourceManager.GetObject("DeleteAfter", resourceCulture));

        public static global::System.Drawing.Bitmap DeleteBefore => ToBitmap((byte[])ResourceManager.GetObject("DeleteBefore", resourceCulture));

        public static global::System.Drawing.Bitmap DeleteItem => ToBitmap((byte[])ResourceManager.GetObject("DeleteItem", resourceCulture));

        public static string Drag_to_move_the_location_mark => ResourceManager.GetString("Drag_to_move_the_location_mark", resourceCulture);

        public static global::System.Drawing.Bitmap DSeamAfter16 => ToBitmap((byte[])ResourceManager.GetObject("DSeamAfter16", resourceCulture));

        public static global::System.Drawing.Bitmap DSeamBefore16 => ToBitmap((byte[])ResourceManager.GetObject("DSeamBefore16", resourceCulture));

        public static string Dynamic_seam => ResourceManager.GetString("Dynamic_seam", resourceCulture);

        public static global::System.Drawing.Bitmap DynamicSeamAfter36 => ToBitmap((byte[])ResourceManager.GetObject("DynamicSeamAfter36", resourceCulture));

        public static global::System.Drawing.Bitmap DynamicSeamBefore36 => ToBitmap((byte[])ResourceManager.GetObject("DynamicSeamBefore36", resourceCulture));

        public static global::System.Drawing.Bitmap DynamicSeamOff => ToBitmap((byte[])ResourceManager.GetObject("DynamicSeamOff", resourceCulture));

        public static global::System.Drawing.Bitmap DynamicSeamOn => ToBitmap((byte[])ResourceManager.GetObject("DynamicSeamOn", resourceCulture));

        public static string Enable_disable_polyline_delete => ResourceManager.GetString("Enable_disable_polyline_delete", resourceCulture);

        public static string ENTER_ID => ResourceManager.GetString("ENTER_ID", resourceCulture);

        public static string ENTER_JOB_DESCRIPTION => ResourceManager.GetString("ENTER_JOB_DESCRIPTION", resourceCulture);

        public static global::System.Drawing.Bitmap Exit => ToBitmap((byte[])ResourceManager.GetObject("Exit", resourceCulture));

        public static global::System.Drawing.Bitmap Exit_Mouse_Down => ToBitmap((byte[])ResourceManager.GetObject("Exit_Mouse_Down", resourceCulture));

        public static global::System.Drawing.Bitmap Exit_Mouse_Hover => ToBitmap((byte[])ResourceManager.GetObject("Exit_Mouse_Hover", resourceCulture));

        public static string Failed_to_generate_the_layout_ => ResourceManager.GetString("Failed_to_generate_the_layout_", resourceCulture);

        public static string Failed_to_save_the_DXF_file_s => ResourceManager.GetString("Failed_to_save_the_DXF_file_s", resourceCulture);

        public static string Failed_to_save_the_layout => ResourceManager.GetString("Failed_to_save_the_layout", resourceCulture);

        public static global::System.Drawing.Bitmap gridLength => ToBitmap((byte[])ResourceManager.GetObject("gridLength", resourceCulture));

        public static global::System.Drawing.Bitmap gridLineAngle => ToBitmap((byte[])ResourceManager.GetObject("gridLineAngle", resourceCulture));

        public static global::System.Drawing.Bitmap gridRadius => ToBitmap((byte[])ResourceManager.GetObject("gridRadius", resourceCulture));

        public static global::System.Drawing.Bitmap gridSelectedArea => ToBitmap((byte[])ResourceManager.GetObject("gridSelectedArea", resourceCulture));

        public static global::System.Drawing.Bitmap gridTotalArea => ToBitmap((byte[])ResourceManager.GetObject("gridTotalArea", resourceCulture));

        public static global::System.Drawing.Bitmap gridUtilization => ToBitmap((byte[])ResourceManager.GetObject("gridUtilization", resourceCulture));

        public static string hi_resolution => ResourceManager.GetString("hi_resolution", resourceCulture);

        public static string High => ResourceManager.GetString("High", resourceCulture);

        public static global::System.Drawing.Bitmap HoleToPart => ToBitmap((byte[])ResourceManager.GetObject("HoleToPart", resourceCulture));

        public static string Horizontal => ResourceManager.GetString("Horizontal", resourceCulture);

        public static string Image_enhancement_controls_Con => ResourceManager.GetString("Image_enhancement_controls_Con", resourceCulture);

        public static string Images_jpg_bmp_gif_png_jpg_bmp => ResourceManager.GetString("Images_jpg_bmp_gif_png_jpg_bmp", resourceCulture);

        public static string Imported => ResourceManager.GetString("Imported", resourceCulture);

        public static string Invalid_Selection => ResourceManager.GetString("Invalid_Selection", resourceCulture);

        public static string Layout_0 => ResourceManager.GetString("Layout_0", resourceCulture);

        public static string Layout_1 => ResourceManager.GetString("Layout_1", resourceCulture);

        public static string LayoutTableCreation => ResourceManager.GetString("LayoutTableCreation", resourceCulture);

        public static string License_not_loaded_Exiting => ResourceManager.GetString("License_not_loaded_Exiting", resourceCulture);

        public static global::System.Drawing.Bitmap lightingafter16 => ToBitmap((byte[])ResourceManager.GetObject("lightingafter16", resourceCulture));

        public static global::System.Drawing.Bitmap Lightingbefore16 => ToBitmap((byte[])ResourceManager.GetObject("Lightingbefore16", resourceCulture));

        public static string Loading_0_slab_image_s => ResourceManager.GetString("Loading_0_slab_image_s", resourceCulture);

        public static string Loading_DXF_countertop_templat => ResourceManager.GetString("Loading_DXF_countertop_templat", resourceCulture);

        public static string Loading_nest_components => ResourceManager.GetString("Loading_nest_components", resourceCulture);

        public static string Loading_slab_markup => ResourceManager.GetString("Loading_slab_markup", resourceCulture);

        public static string Loading_slabs => ResourceManager.GetString("Loading_slabs", resourceCulture);

        public static string Low => ResourceManager.GetString("Low", resourceCulture);

        public static string low_resolution => ResourceManager.GetString("low_resolution", resourceCulture);

        public static global::System.Drawing.Bitmap MakeEdgeHorizontalAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgeHorizontalAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgeHorizontalBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgeHorizontalBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesColinearAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesColinearAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesColinearBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesColinearBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesCommonLineAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesCommonLineAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesCommonLineBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesCommonLineBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesCommonLinePlusAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesCommonLinePlusAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesCommonLinePlusBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesCommonLinePlusBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesParallelAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesParallelAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesParallelBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesParallelBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesPerpendicularAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesPerpendicularAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgesPerpendicularBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgesPerpendicularBefore", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgeVerticalAfter => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgeVerticalAfter", resourceCulture));

        public static global::System.Drawing.Bitmap MakeEdgeVerticalBefore => ToBitmap((byte[])ResourceManager.GetObject("MakeEdgeVerticalBefore", resourceCulture));

        public static string Mark_up_The_mark_up_layer_is_o => ResourceManager.GetString("Mark_up_The_mark_up_layer_is_o", resourceCulture);

        public static string Maximum => ResourceManager.GetString("Maximum", resourceCulture);

        public static string Medium => ResourceManager.GetString("Medium", resourceCulture);

        public static string Move_the_seam => ResourceManager.GetString("Move_the_seam", resourceCulture);

        public static string New_Layout => ResourceManager.GetString("New_Layout", resourceCulture);

        public static string no_additional_information_avai => ResourceManager.GetString("no_additional_information_avai", resourceCulture);

        public static global::System.Drawing.Bitmap NormalMoveMode => ToBitmap((byte[])ResourceManager.GetObject("NormalMoveMode", resourceCulture));

        public static string Notes_The_notes_layer_is_only_ => ResourceManager.GetString("Notes_The_notes_layer_is_only_", resourceCulture);

        public static global::System.Drawing.Bitmap NotesEnd => ToBitmap((byte[])ResourceManager.GetObject("NotesEnd", resourceCulture));

        public static global::System.Drawing.Bitmap NotesModeAfter28 => ToBitmap((byte[])ResourceManager.GetObject("NotesModeAfter28", resourceCulture));

        public static global::System.Drawing.Bitmap NotesModeBefore28 => ToBitmap((byte[])ResourceManager.GetObject("NotesModeBefore28", resourceCulture));

        public static global::System.Drawing.Bitmap NotesStart => ToBitmap((byte[])ResourceManager.GetObject("NotesStart", resourceCulture));

        public static global::System.Drawing.Bitmap Open_Properties => ToBitmap((byte[])ResourceManager.GetObject("Open_Properties", resourceCulture));

        public static string Organizing_counters => ResourceManager.GetString("Organizing_counters", resourceCulture);

        public static string Organizing_slab => ResourceManager.GetString("Organizing_slab", resourceCulture);
        public static global::System.Drawing.Bitmap Orient => ToBitmap((byte[])ResourceManager.GetObject("Orient", resourceCulture));
        public static string Out_of_memory_Please_close_som => ResourceManager.GetString("Out_of_memory_Please_close_som", resourceCulture);

        public static string Out_of_memory_Please_close_som0 => ResourceManager.GetString("Out_of_memory_Please_close_som0", resourceCulture);

        public static string Parallel => ResourceManager.GetString("Parallel", resourceCulture);

        public static string TelneVex_nest_files_nest_ => ResourceManager.GetString("TelneVex_nest_files_nest_", resourceCulture);

        public static string TelneVex_nest_files_nest_0 => ResourceManager.GetString("TelneVex_nest_files_nest_0", resourceCulture);

        public static string Perpendicular => ResourceManager.GetString("Perpendicular", resourceCulture);

        public static global::System.Drawing.Bitmap Polisher => ToBitmap((byte[])ResourceManager.GetObject("Polisher", resourceCulture));

        public static string Problem_taking_photo => ResourceManager.GetString("Problem_taking_photo", resourceCulture);

        public static global::System.Drawing.Bitmap ReservedAreaPolyAfter => ToBitmap((byte[])ResourceManager.GetObject("ReservedAreaPolyAfter", resourceCulture));

        public static global::System.Drawing.Bitmap ReservedAreaPolyBefore => ToBitmap((byte[])ResourceManager.GetObject("ReservedAreaPolyBefore", resourceCulture));

        public static global::System.Drawing.Bitmap ReservedAreaRectangleAfter => ToBitmap((byte[])ResourceManager.GetObject("ReservedAreaRectangleAfter", resourceCulture));

        public static global::System.Drawing.Bitmap ReservedAreaRectangleBefore => ToBitmap((byte[])ResourceManager.GetObject("ReservedAreaRectangleBefore", resourceCulture));

        public static global::System.Drawing.Bitmap Reset16 => ToBitmap((byte[])ResourceManager.GetObject("Reset16", resourceCulture));

        public static string right_click_or_enter_to_accept => ResourceManager.GetString("right_click_or_enter_to_accept", resourceCulture);

        public static global::System.Drawing.Bitmap Rotate180After => ToBitmap((byte[])ResourceManager.GetObject("Rotate180After", resourceCulture));

        public static global::System.Drawing.Bitmap Rotate180Before => ToBitmap((byte[])ResourceManager.GetObject("Rotate180Before", resourceCulture));

        public static global::System.Drawing.Bitmap Rotate90After => ToBitmap((byte[])ResourceManager.GetObject("Rotate90After", resourceCulture));

        public static global::System.Drawing.Bitmap Rotate90Before => ToBitmap((byte[])ResourceManager.GetObject("Rotate90Before", resourceCulture));

        public static global::System.Drawing.Bitmap RotateCCWAfter => ToBitmap((byte[])ResourceManager.GetObject("RotateCCWAfter", resourceCulture));

        public static global::System.Drawing.Bitmap RotateCCWBefore => ToBitmap((byte[])ResourceManager.GetObject("RotateCCWBefore", resourceCulture));

        public static global::System.Drawing.Bitmap RotateCWAfter => ToBitmap((byte[])ResourceManager.GetObject("RotateCWAfter", resourceCulture));

        public static global::System.Drawing.Bitmap RotateCWBefore => ToBitmap((byte[])ResourceManager.GetObject("RotateCWBefore", resourceCulture));

        public static byte[] RotCenter => (byte[])ResourceManager.GetObject("RotCenter", resourceCulture);

        public static global::System.Drawing.Bitmap SampleTemplateSlabFiller => ToBitmap((byte[])ResourceManager.GetObject("SampleTemplateSlabFiller", resourceCulture));

        public static string Save_the_new_customer_with_thi => ResourceManager.GetString("Save_the_new_customer_with_thi", resourceCulture);

        public static string Saving_the_job => ResourceManager.GetString("Saving_the_job", resourceCulture);

        public static string Saw_Check_Geometry_Shows_the_o => ResourceManager.GetString("Saw_Check_Geometry_Shows_the_o", resourceCulture);

        public static global::System.Drawing.Bitmap SawBoundaryOff => ToBitmap((byte[])ResourceManager.GetObject("SawBoundaryOff", resourceCulture));

        public static global::System.Drawing.Bitmap SawBoundaryOn => ToBitmap((byte[])ResourceManager.GetObject("SawBoundaryOn", resourceCulture));

        public static string SeamHorizPicToolTip => ResourceManager.GetString("SeamHorizPicToolTip", resourceCulture);

        public static string SeamVertPicToolTip => ResourceManager.GetString("SeamVertPicToolTip", resourceCulture);

        public static string Select_a_counter_surface_to_to => ResourceManager.GetString("Select_a_counter_surface_to_to", resourceCulture);

        public static string Select_a_counter_to_delete => ResourceManager.GetString("Select_a_counter_to_delete", resourceCulture);

        public static string Select_a_counter_to_reset_it_s => ResourceManager.GetString("Select_a_counter_to_reset_it_s", resourceCulture);

        public static string Select_a_counter_to_rotate => ResourceManager.GetString("Select_a_counter_to_rotate", resourceCulture);

        public static string Select_a_point_on_the_edge_of_ => ResourceManager.GetString("Select_a_point_on_the_edge_of_", resourceCulture);

        public static string Select_the_bottom_edge_of_the_ => ResourceManager.GetString("Select_the_bottom_edge_of_the_", resourceCulture);

        public static string Select_the_counter_the_cutting => ResourceManager.GetString("Select_the_counter_the_cutting", resourceCulture);

        public static string Select_the_cutting_geometry => ResourceManager.GetString("Select_the_cutting_geometry", resourceCulture);

        public static string Select_the_edge_of_the_counter => ResourceManager.GetString("Select_the_edge_of_the_counter", resourceCulture);

        public static string Select_the_edge_to_move => ResourceManager.GetString("Select_the_edge_to_move", resourceCulture);

        public static string Select_the_line_to_make_horizo => ResourceManager.GetString("Select_the_line_to_make_horizo", resourceCulture);

        public static string Select_the_line_to_make_vertic => ResourceManager.GetString("Select_the_line_to_make_vertic", resourceCulture);

        public static string Select_the_outside_edge_of_the => ResourceManager.GetString("Select_the_outside_edge_of_the", resourceCulture);

        public static string Select_the_stationary_edge => ResourceManager.GetString("Select_the_stationary_edge", resourceCulture);

        public static string Select_the_top_edge_waterfall => ResourceManager.GetString("Select_the_top_edge_waterfall", resourceCulture);

        public static string Slab_utilization_across_all_sl => ResourceManager.GetString("Slab_utilization_across_all_sl", resourceCulture);

        public static string Gallevan_mail => ResourceManager.GetString("Gallevan_mail", resourceCulture);

        public static global::System.Drawing.Bitmap Smart_Snap => ToBitmap((byte[])ResourceManager.GetObject("Smart_Snap", resourceCulture));

        public static global::System.Drawing.Bitmap SplashAssignAfter => ToBitmap((byte[])ResourceManager.GetObject("SplashAssignAfter", resourceCulture));

        public static global::System.Drawing.Bitmap SplashAssignBefore => ToBitmap((byte[])ResourceManager.GetObject("SplashAssignBefore", resourceCulture));

        public static string Starting_the_Slab_Manager => ResourceManager.GetString("Starting_the_Slab_Manager", resourceCulture);

        public static global::System.Drawing.Bitmap Take_Photo_16new => ToBitmap((byte[])ResourceManager.GetObject("Take_Photo_16new", resourceCulture));

        public static string Take_picture_Take_a_picture_of => ResourceManager.GetString("Take_picture_Take_a_picture_of", resourceCulture);

        public static string Template => ResourceManager.GetString("Template", resourceCulture);

        public static string The_angle_of_the_selected_line => ResourceManager.GetString("The_angle_of_the_selected_line", resourceCulture);

        public static string The_area_of_the_currently_sele => ResourceManager.GetString("The_area_of_the_currently_sele", resourceCulture);

        public static string The_boundary_area_of_the_selec => ResourceManager.GetString("The_boundary_area_of_the_selec", resourceCulture);

        public static string The_boundary_area_of_the_selec0 => ResourceManager.GetString("The_boundary_area_of_the_selec0", resourceCulture);

        public static string The_DXF_file_s_was_saved_to_0 => ResourceManager.GetString("The_DXF_file_s_was_saved_to_0", resourceCulture);

        public static string The_height_of_the_selected_cou => ResourceManager.GetString("The_height_of_the_selected_cou", resourceCulture);

        public static string The_job_is_loading => ResourceManager.GetString("The_job_is_loading", resourceCulture);

        public static string The_layout_is_loading => ResourceManager.GetString("The_layout_is_loading", resourceCulture);

        public static string The_layout_must_be_saved_befor => ResourceManager.GetString("The_layout_must_be_saved_befor", resourceCulture);

        public static string The_length_of_the_selected_lin => ResourceManager.GetString("The_length_of_the_selected_lin", resourceCulture);

        public static string The_radius_of_the_selected_arc => ResourceManager.GetString("The_radius_of_the_selected_arc", resourceCulture);

        public static string The_total_area_of_all_counter_ => ResourceManager.GetString("The_total_area_of_all_counter_", resourceCulture);

        public static string The_total_bounding_area_of_all => ResourceManager.GetString("The_total_bounding_area_of_all", resourceCulture);

        public static string The_total_bounding_area_of_all0 => ResourceManager.GetString("The_total_bounding_area_of_all0", resourceCulture);

        public static string There_was_a_problem_while_tryi => ResourceManager.GetString("There_was_a_problem_while_tryi", resourceCulture);

        public static string This_file_has_changed_Do_you_w => ResourceManager.GetString("This_file_has_changed_Do_you_w", resourceCulture);

        public static string This_layout_description_is_alr => ResourceManager.GetString("This_layout_description_is_alr", resourceCulture);

        public static string This_layout_description_is_alr0 => ResourceManager.GetString("This_layout_description_is_alr0", resourceCulture);

        public static string To_modify_dynamic_seam_propert => ResourceManager.GetString("To_modify_dynamic_seam_propert", resourceCulture);

        public static string Toggle_bump_margin_visibility => ResourceManager.GetString("Toggle_bump_margin_visibility", resourceCulture);

        public static string Toggle_mark_up_layer_visibilit => ResourceManager.GetString("Toggle_mark_up_layer_visibilit", resourceCulture);

        public static string Toggle_note_visibility => ResourceManager.GetString("Toggle_note_visibility", resourceCulture);

        public static string Toggle_saw_check_visibility => ResourceManager.GetString("Toggle_saw_check_visibility", resourceCulture);

        public static string Toggle_unusable_area_visibilit => ResourceManager.GetString("Toggle_unusable_area_visibilit", resourceCulture);

        public static string Type_your_note => ResourceManager.GetString("Type_your_note", resourceCulture);

        public static string Unable_to_communicate_with_cam => ResourceManager.GetString("Unable_to_communicate_with_cam", resourceCulture);

        public static string Unable_to_make_a_backsplash_on => ResourceManager.GetString("Unable_to_make_a_backsplash_on", resourceCulture);

        public static string Unable_to_make_a_waterfall_on => ResourceManager.GetString("Unable_to_make_a_waterfall_on", resourceCulture);

        public static string Unable_to_save_Try_again => ResourceManager.GetString("Unable_to_save_Try_again", resourceCulture);

        public static global::System.Drawing.Bitmap Unfinished => ToBitmap((byte[])ResourceManager.GetObject("Unfinished", resourceCulture));

        public static string Unusable_area_The_unusable_are => ResourceManager.GetString("Unusable_area_The_unusable_are", resourceCulture);

        public static string Warning => ResourceManager.GetString("Warning", resourceCulture);

        public static string Warning0 => ResourceManager.GetString("Warning0", resourceCulture);

        public static string Warning1 => ResourceManager.GetString("Warning1", resourceCulture);

        public static string Warning2 => ResourceManager.GetString("Warning2", resourceCulture);

        public static global::System.Drawing.Bitmap Waterfall => ToBitmap((byte[])ResourceManager.GetObject("Waterfall", resourceCulture));

        public static byte[] XformRotate => (byte[])ResourceManager.GetObject("XformRotate", resourceCulture);

        public static string You_do_not_have_read_permissio => ResourceManager.GetString("You_do_not_have_read_permissio", resourceCulture);

        public static string You_do_not_have_write_permissi => ResourceManager.GetString("You_do_not_have_write_permissi", resourceCulture);

        public static string Your_preferences_are_set_to_us => ResourceManager.GetString("Your_preferences_are_set_to_us", resourceCulture);

        public static global::System.Drawing.Bitmap Zoom => ToBitmap((byte[])ResourceManager.GetObject("Zoom", resourceCulture));

        public static string Delete_counter => ResourceManager.GetString("Delete_counter", resourceCulture);

        public static string DialogMovementColorSampleSize => ResourceManager.GetString("DialogMovementColorSampleSize", resourceCulture);

        public static string DialogMovementColorSampleSizeMax => ResourceManager.GetString("DialogMovementColorSampleSizeMax", resourceCulture);

        public static string DialogMovementColorSampleSizeMin => ResourceManager.GetString("DialogMovementColorSampleSizeMin", resourceCulture);

        public static string DialogMovementSaw => ResourceManager.GetString("DialogMovementSaw", resourceCulture);

        public static string DynamicSeamStep1 => ResourceManager.GetString("DynamicSeamStep1", resourceCulture);

        public static string DynamicSeamStep2 => ResourceManager.GetString("DynamicSeamStep2", resourceCulture);

        public static string Make_vertical => ResourceManager.GetString("Make_vertical", resourceCulture);

        public static string Polish_face => ResourceManager.GetString("Polish_face", resourceCulture);

        public static string Reset_counter_position => ResourceManager.GetString("Reset_counter_position", resourceCulture);

        public static string Rotate_15_ccw => ResourceManager.GetString("Rotate_15_ccw", resourceCulture);

        public static string Rotate_15_cw => ResourceManager.GetString("Rotate_15_cw", resourceCulture);

        public static string TelneVex => ResourceManager.GetString("TelneVex", resourceCulture);
    
        /// <summary>
        /// Images are stored as their file bytes (ResXFileRef as System.Byte[]) and turned into a Bitmap when read.
        /// </summary>
        static global::System.Drawing.Bitmap ToBitmap(byte[] bytes) => new global::System.Drawing.Bitmap(new global::System.IO.MemoryStream(bytes));
    }
}
