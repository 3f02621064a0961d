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
        public static global::System.Resources.ResourceManager ResourceManager => default;

        [global::System.ComponentModel.EditorBrowsableAttribute( global::System.ComponentModel.EditorBrowsableState.Advanced )]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return null;
            }
            set {
            }
        }

        public static string _1_Cancel_command_Esc_Zoom_Mou => null;

        public static string _2_Rotate_selection_R_mouse_or => null;

        public static string _3_Nudge_selection_Arrow_keys_ => null;

        public static string _4_Fit_Double_Left_click_On_th => null;

        public static string _5_Dynamic_collision_Scroll_lo => null;

        public static string _6_RIGHT_WINDOW_ONLY_3D_Rotati => null;

        public static string _Delete => null;

        public static string _Error => null;

        public static string _Job_0_Layout_1 => null;

        public static string _rtf1_ansi_ansicpg1252_deff0_d => null;

        public static string _rtf1_ansi_ansicpg1252_deff0_d0 => null;

        public static string _template => null;

        public static string A_length_and_width_must_be_ent => null;

        public static string Add_note => null;

        public static string Adding_slab => null;

        public static global::System.Drawing.Bitmap AddItem => null;

        public static global::System.Drawing.Bitmap AddLocationMarkAfter28 => null;

        public static global::System.Drawing.Bitmap AddLocationMarkBefore28 => null;

        public static string Align_colinear => null;

        public static string Applying_image_enhancement => null;

        public static string Assign_backsplash_to_counter => null;

        public static string Assign_buildup_to_counter => null;

        public static string Assign_cutting_geometry_to_cou => null;

        public static string Assign_waterfall_to_counter1 => null;

        public static string Brightness => null;

        public static global::System.Drawing.Bitmap BuildupAfter => null;

        public static global::System.Drawing.Bitmap BuildupBefore => null;

        public static global::System.Drawing.Bitmap Bump_Margin => null;

        public static string Bump_Margin_When_visible_allow => null;

        public static global::System.Drawing.Bitmap BumpMarginAfter => null;

        public static global::System.Drawing.Bitmap BumpMarginBefore => null;

        public static string Calibration_image_is_not_avail => null;

        public static string click_to_add_a_point => null;

        public static string click_to_add_rectangle => null;

        public static string Click_to_anchor_a_note => null;

        public static string Click_to_anchor_the_label => null;

        public static string Click_to_create_a_location_mar => null;

        public static string Click_to_drag_the_slab => null;

        public static string Click_to_modify_the_reserved_a => null;

        public static global::System.Drawing.Bitmap Close_properties => null;

        public static string Common_line => null;

        public static string Common_line0 => null;

        public static global::System.Drawing.Bitmap CounterZHeight => null;

        public static string Delete_current_selection => null;

        public static global::System.Drawing.Bitmap DeleteAfter => null;

        public static global::System.Drawing.Bitmap DeleteBefore => null;

        public static global::System.Drawing.Bitmap DeleteItem => null;

        public static string Drag_to_move_the_location_mark => null;

        public static global::System.Drawing.Bitmap DSeamAfter16 => null;

        public static global::System.Drawing.Bitmap DSeamBefore16 => null;

        public static string Dynamic_seam => null;

        public static global::System.Drawing.Bitmap DynamicSeamAfter36 => null;

        public static global::System.Drawing.Bitmap DynamicSeamBefore36 => null;

        public static global::System.Drawing.Bitmap DynamicSeamOff => null;

        public static global::System.Drawing.Bitmap DynamicSeamOn => null;

        public static string Enable_disable_polyline_delete => null;

        public static string ENTER_ID => null;

        public static string ENTER_JOB_DESCRIPTION => null;

        public static global::System.Drawing.Bitmap Exit => null;

        public static global::System.Drawing.Bitmap Exit_Mouse_Down => null;

        public static global::System.Drawing.Bitmap Exit_Mouse_Hover => null;

        public static string Failed_to_generate_the_layout_ => null;

        public static string Failed_to_save_the_DXF_file_s => null;

        public static string Failed_to_save_the_layout => null;

        public static global::System.Drawing.Bitmap gridLength => null;

        public static global::System.Drawing.Bitmap gridLineAngle => null;

        public static global::System.Drawing.Bitmap gridRadius => null;

        public static global::System.Drawing.Bitmap gridSelectedArea => null;

        public static global::System.Drawing.Bitmap gridTotalArea => null;

        public static global::System.Drawing.Bitmap gridUtilization => null;

        public static string hi_resolution => null;

        public static string High => null;

        public static global::System.Drawing.Bitmap HoleToPart => null;

        public static string Horizontal => null;

        public static string Image_enhancement_controls_Con => null;

        public static string Images_jpg_bmp_gif_png_jpg_bmp => null;

        public static string Imported => null;

        public static string Invalid_Selection => null;

        public static string Layout_0 => null;

        public static string Layout_1 => null;

        public static string LayoutTableCreation => null;

        public static string License_not_loaded_Exiting => null;

        public static global::System.Drawing.Bitmap lightingafter16 => null;

        public static global::System.Drawing.Bitmap Lightingbefore16 => null;

        public static string Loading_0_slab_image_s => null;

        public static string Loading_DXF_countertop_templat => null;

        public static string Loading_nest_components => null;

        public static string Loading_slab_markup => null;

        public static string Loading_slabs => null;

        public static string Low => null;

        public static string low_resolution => null;

        public static global::System.Drawing.Bitmap MakeEdgeHorizontalAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgeHorizontalBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgesColinearAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgesColinearBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgesCommonLineAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgesCommonLineBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgesCommonLinePlusAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgesCommonLinePlusBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgesParallelAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgesParallelBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgesPerpendicularAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgesPerpendicularBefore => null;

        public static global::System.Drawing.Bitmap MakeEdgeVerticalAfter => null;

        public static global::System.Drawing.Bitmap MakeEdgeVerticalBefore => null;

        public static string Mark_up_The_mark_up_layer_is_o => null;

        public static string Maximum => null;

        public static string Medium => null;

        public static string Move_the_seam => null;

        public static string New_Layout => null;

        public static string no_additional_information_avai => null;

        public static global::System.Drawing.Bitmap NormalMoveMode => null;

        public static string Notes_The_notes_layer_is_only_ => null;

        public static global::System.Drawing.Bitmap NotesEnd => null;

        public static global::System.Drawing.Bitmap NotesModeAfter28 => null;

        public static global::System.Drawing.Bitmap NotesModeBefore28 => null;

        public static global::System.Drawing.Bitmap NotesStart => null;

        public static global::System.Drawing.Bitmap Open_Properties => null;

        public static string Organizing_counters => null;

        public static string Organizing_slab => null;
        public static global::System.Drawing.Bitmap Orient => null;
        public static string Out_of_memory_Please_close_som => null;

        public static string Out_of_memory_Please_close_som0 => null;

        public static string Parallel => null;

        public static string TelneVex_nest_files_nest_ => null;

        public static string TelneVex_nest_files_nest_0 => null;

        public static string Perpendicular => null;

        public static global::System.Drawing.Bitmap Polisher => null;

        public static string Problem_taking_photo => null;

        public static global::System.Drawing.Bitmap ReservedAreaPolyAfter => null;

        public static global::System.Drawing.Bitmap ReservedAreaPolyBefore => null;

        public static global::System.Drawing.Bitmap ReservedAreaRectangleAfter => null;

        public static global::System.Drawing.Bitmap ReservedAreaRectangleBefore => null;

        public static global::System.Drawing.Bitmap Reset16 => null;

        public static string right_click_or_enter_to_accept => null;

        public static global::System.Drawing.Bitmap Rotate180After => null;

        public static global::System.Drawing.Bitmap Rotate180Before => null;

        public static global::System.Drawing.Bitmap Rotate90After => null;

        public static global::System.Drawing.Bitmap Rotate90Before => null;

        public static global::System.Drawing.Bitmap RotateCCWAfter => null;

        public static global::System.Drawing.Bitmap RotateCCWBefore => null;

        public static global::System.Drawing.Bitmap RotateCWAfter => null;

        public static global::System.Drawing.Bitmap RotateCWBefore => null;

        public static byte[] RotCenter => null;

        public static global::System.Drawing.Bitmap SampleTemplateSlabFiller => null;

        public static string Save_the_new_customer_with_thi => null;

        public static string Saving_the_job => null;

        public static string Saw_Check_Geometry_Shows_the_o => null;

        public static global::System.Drawing.Bitmap SawBoundaryOff => null;

        public static global::System.Drawing.Bitmap SawBoundaryOn => null;

        public static string Select_a_counter_surface_to_to => null;

        public static string Select_a_counter_to_delete => null;

        public static string Select_a_counter_to_reset_it_s => null;

        public static string Select_a_counter_to_rotate => null;

        public static string Select_a_point_on_the_edge_of_ => null;

        public static string Select_the_bottom_edge_of_the_ => null;

        public static string Select_the_counter_the_cutting => null;

        public static string Select_the_cutting_geometry => null;

        public static string Select_the_edge_of_the_counter => null;

        public static string Select_the_edge_to_move => null;

        public static string Select_the_line_to_make_horizo => null;

        public static string Select_the_line_to_make_vertic => null;

        public static string Select_the_outside_edge_of_the => null;

        public static string Select_the_stationary_edge => null;

        public static string Select_the_top_edge_waterfall => null;

        public static string Slab_utilization_across_all_sl => null;

        public static string Gallevan_mail => null;

        public static global::System.Drawing.Bitmap Smart_Snap => null;

        public static global::System.Drawing.Bitmap SplashAssignAfter => null;

        public static global::System.Drawing.Bitmap SplashAssignBefore => null;

        public static string Starting_the_Slab_Manager => null;

        public static global::System.Drawing.Bitmap Take_Photo_16new => null;

        public static string Take_picture_Take_a_picture_of => null;

        public static string Template => null;

        public static string The_angle_of_the_selected_line => null;

        public static string The_area_of_the_currently_sele => null;

        public static string The_boundary_area_of_the_selec => null;

        public static string The_boundary_area_of_the_selec0 => null;

        public static string The_DXF_file_s_was_saved_to_0 => null;

        public static string The_height_of_the_selected_cou => null;

        public static string The_job_is_loading => null;

        public static string The_layout_is_loading => null;

        public static string The_layout_must_be_saved_befor => null;

        public static string The_length_of_the_selected_lin => null;

        public static string The_radius_of_the_selected_arc => null;

        public static string The_total_area_of_all_counter_ => null;

        public static string The_total_bounding_area_of_all => null;

        public static string The_total_bounding_area_of_all0 => null;

        public static string There_was_a_problem_while_tryi => null;

        public static string This_file_has_changed_Do_you_w => null;

        public static string This_layout_description_is_alr => null;

        public static string This_layout_description_is_alr0 => null;

        public static string To_modify_dynamic_seam_propert => null;

        public static string Toggle_bump_margin_visibility => null;

        public static string Toggle_mark_up_layer_visibilit => null;

        public static string Toggle_note_visibility => null;

        public static string Toggle_saw_check_visibility => null;

        public static string Toggle_unusable_area_visibilit => null;

        public static string Type_your_note => null;

        public static string Unable_to_communicate_with_cam => null;

        public static string Unable_to_make_a_backsplash_on => null;

        public static string Unable_to_make_a_waterfall_on => null;

        public static string Unable_to_save_Try_again => null;

        public static global::System.Drawing.Bitmap Unfinished => null;

        public static string Unusable_area_The_unusable_are => null;

        public static string Warning => null;

        public static string Warning0 => null;

        public static string Warning1 => null;

        public static string Warning2 => null;

        public static global::System.Drawing.Bitmap Waterfall => null;

        public static byte[] XformRotate => null;

        public static string You_do_not_have_read_permissio => null;

        public static string You_do_not_have_write_permissi => null;

        public static string Your_preferences_are_set_to_us => null;

        public static global::System.Drawing.Bitmap Zoom => null;

        public static string Delete_counter => null;

        public static string DialogMovementColorSampleSize => null;

        public static string DialogMovementColorSampleSizeMax => null;

        public static string DialogMovementColorSampleSizeMin => null;

        public static string DialogMovementSaw => null;

        public static string DynamicSeamStep1 => null;

        public static string DynamicSeamStep2 => null;

        public static string Make_vertical => null;

        public static string Polish_face => null;

        public static string Reset_counter_position => null;

        public static string Rotate_15_ccw => null;

        public static string Rotate_15_cw => null;

        public static string TelneVex => null;
    }
}
