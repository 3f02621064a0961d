namespace SSAdmin.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SSAdmin.Properties.Resources", typeof(Resources).Assembly);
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
        
        public static string _already_contains_0 {
            get {
                    return ResourceManager.GetString("_already_contains_0", resourceCulture);
            }
        }
        
        public static string _Boolean {
            get {
                    return ResourceManager.GetString("_Boolean", resourceCulture);
            }
        }
        
        public static string _Connected_to_0 {
            get {
                    return ResourceManager.GetString("_Connected_to_0", resourceCulture);
            }
        }
        
        public static string _Custom {
            get {
                    return ResourceManager.GetString("_Custom", resourceCulture);
            }
        }
        
        public static string _Date {
            get {
                    return ResourceManager.GetString("_Date", resourceCulture);
            }
        }
        
        public static string _Default {
            get {
                    return ResourceManager.GetString("_Default", resourceCulture);
            }
        }
        
        public static string _Error {
            get {
                    return ResourceManager.GetString("_Error", resourceCulture);
            }
        }
        
        public static string _Next {
            get {
                    return ResourceManager.GetString("_Next", resourceCulture);
            }
        }
        
        public static string _NOTICE_The_selected_connectio {
            get {
                    return ResourceManager.GetString("_NOTICE_The_selected_connectio", resourceCulture);
            }
        }
        
        public static string _Remove {
            get {
                    return ResourceManager.GetString("_Remove", resourceCulture);
            }
        }
        
        public static string _Required_version_0_Found_vers {
            get {
                    return ResourceManager.GetString("_Required_version_0_Found_vers", resourceCulture);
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
        
        public static string _Select_a_Gallevan_database {
            get {
                    return ResourceManager.GetString("_Select_a_Gallevan_database", resourceCulture);
            }
        }
        
        public static string _system_role {
            get {
                    return ResourceManager.GetString("_system_role", resourceCulture);
            }
        }
        
        public static string _tasks_remaining {
            get {
                    return ResourceManager.GetString("_tasks_remaining", resourceCulture);
            }
        }
        
        public static string A_database_exists_but_is_older {
            get {
                    return ResourceManager.GetString("A_database_exists_but_is_older", resourceCulture);
            }
        }
        
        public static string A_property_with_this_name_alre {
            get {
                    return ResourceManager.GetString("A_property_with_this_name_alre", resourceCulture);
            }
        }
        
        public static string A_Gallevan_database_has_not_b {
            get {
                    return ResourceManager.GetString("A_Gallevan_database_has_not_b", resourceCulture);
            }
        }
        
        public static string A_valid_backup_file_location_m {
            get {
                    return ResourceManager.GetString("A_valid_backup_file_location_m", resourceCulture);
            }
        }
        
        public static string A_valid_license_wasn_t_detecte {
            get {
                    return ResourceManager.GetString("A_valid_license_wasn_t_detecte", resourceCulture);
            }
        }
        
        public static string A_valid_FENDETOLicensePack_must_be {
            get {
                    return ResourceManager.GetString("A_valid_FENDETOLicensePack_must_be", resourceCulture);
            }
        }
        
        public static string Another_user_has_opened_up_the {
            get {
                    return ResourceManager.GetString("Another_user_has_opened_up_the", resourceCulture);
            }
        }
        
        public static string Anyone_using_Gallevan_will_be {
            get {
                    return ResourceManager.GetString("Anyone_using_Gallevan_will_be", resourceCulture);
            }
        }
        
        public static string AnyValue {
            get {
                    return ResourceManager.GetString("AnyValue", resourceCulture);
            }
        }
        
        public static string Are_you_sure_you_want_to_delet {
            get {
                    return ResourceManager.GetString("Are_you_sure_you_want_to_delet", resourceCulture);
            }
        }
        
        public static string Are_you_sure_you_want_to_delet0 {
            get {
                    return ResourceManager.GetString("Are_you_sure_you_want_to_delet0", resourceCulture);
            }
        }
        
        public static string Are_you_sure_you_wish_to_delet {
            get {
                    return ResourceManager.GetString("Are_you_sure_you_wish_to_delet", resourceCulture);
            }
        }
        
        public static string Are_you_sure_you_wish_to_delet0 {
            get {
                    return ResourceManager.GetString("Are_you_sure_you_wish_to_delet0", resourceCulture);
            }
        }
        
        public static string Area {
            get {
                    return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        public static string Attempting_connection {
            get {
                    return ResourceManager.GetString("Attempting_connection", resourceCulture);
            }
        }
        
        public static string Attempting_to_create_DB {
            get {
                    return ResourceManager.GetString("Attempting_to_create_DB", resourceCulture);
            }
        }
        
        public static string Auto_backup_can_only_be_change {
            get {
                    return ResourceManager.GetString("Auto_backup_can_only_be_change", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap BackgroundV4x64 {
            get {
                    object obj = ResourceManager.GetObject("BackgroundV4x64", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap BackgroundV4x86 {
            get {
                    object obj = ResourceManager.GetObject("BackgroundV4x86", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Backup_of_0_to_1_successful {
            get {
                    return ResourceManager.GetString("Backup_of_0_to_1_successful", resourceCulture);
            }
        }
        
        public static string Bi_weekly {
            get {
                    return ResourceManager.GetString("Bi_weekly", resourceCulture);
            }
        }
        
        public static string Builtin_public_role {
            get {
                    return ResourceManager.GetString("Builtin_public_role", resourceCulture);
            }
        }
        
        public static string Can_add_delete_or_modify_data_ {
            get {
                    return ResourceManager.GetString("Can_add_delete_or_modify_data_", resourceCulture);
            }
        }
        
        public static string Can_back_up_the_database {
            get {
                    return ResourceManager.GetString("Can_back_up_the_database", resourceCulture);
            }
        }
        
        public static string Can_manage_Windows_groups_and_ {
            get {
                    return ResourceManager.GetString("Can_manage_Windows_groups_and_", resourceCulture);
            }
        }
        
        public static string Can_modify_role_membership_and {
            get {
                    return ResourceManager.GetString("Can_modify_role_membership_and", resourceCulture);
            }
        }
        
        public static string Can_NOT_change_or_delete_data_ {
            get {
                    return ResourceManager.GetString("Can_NOT_change_or_delete_data_", resourceCulture);
            }
        }
        
        public static string Can_NOT_view_data {
            get {
                    return ResourceManager.GetString("Can_NOT_view_data", resourceCulture);
            }
        }
        
        public static string Can_perform_any_activity_in_th {
            get {
                    return ResourceManager.GetString("Can_perform_any_activity_in_th", resourceCulture);
            }
        }
        
        public static string Can_read_all_data {
            get {
                    return ResourceManager.GetString("Can_read_all_data", resourceCulture);
            }
        }
        
        public static string Can_run_dynamic_link_library_D {
            get {
                    return ResourceManager.GetString("Can_run_dynamic_link_library_D", resourceCulture);
            }
        }
        
        public static string Cannot_add_the_duplicate_choic {
            get {
                    return ResourceManager.GetString("Cannot_add_the_duplicate_choic", resourceCulture);
            }
        }
        
        public static string Change {
            get {
                    return ResourceManager.GetString("Change", resourceCulture);
            }
        }
        
        public static string Change_password {
            get {
                    return ResourceManager.GetString("Change_password", resourceCulture);
            }
        }
        
        public static string Change_this_property_to_a_text {
            get {
                    return ResourceManager.GetString("Change_this_property_to_a_text", resourceCulture);
            }
        }
        
        public static string Change_user_password {
            get {
                    return ResourceManager.GetString("Change_user_password", resourceCulture);
            }
        }
        
        public static string Changes_have_been_made_Do_you_ {
            get {
                    return ResourceManager.GetString("Changes_have_been_made_Do_you_", resourceCulture);
            }
        }
        
        public static string Checking_the_database {
            get {
                    return ResourceManager.GetString("Checking_the_database", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap ChoiceUp16 {
            get {
                    object obj = ResourceManager.GetObject("ChoiceUp16", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Compressing_JobItemContours {
            get {
                    return ResourceManager.GetString("Compressing_JobItemContours", resourceCulture);
            }
        }
        
        public static string Connection_failed {
            get {
                    return ResourceManager.GetString("Connection_failed", resourceCulture);
            }
        }
        
        public static string Connection_info {
            get {
                    return ResourceManager.GetString("Connection_info", resourceCulture);
            }
        }
        
        public static string Connection_successful {
            get {
                    return ResourceManager.GetString("Connection_successful", resourceCulture);
            }
        }
        
        public static string Connections {
            get {
                    return ResourceManager.GetString("Connections", resourceCulture);
            }
        }
        
        public static string Converting_photostations {
            get {
                    return ResourceManager.GetString("Converting_photostations", resourceCulture);
            }
        }
        
        public static string Couldn_t_connect_to_the_databa {
            get {
                    return ResourceManager.GetString("Couldn_t_connect_to_the_databa", resourceCulture);
            }
        }
        
        public static string Creating_directory_0 {
            get {
                    return ResourceManager.GetString("Creating_directory_0", resourceCulture);
            }
        }
        
        public static string Creating_sample_template_slab {
            get {
                    return ResourceManager.GetString("Creating_sample_template_slab", resourceCulture);
            }
        }
        
        public static string CSV_csv_csv_Text_documents_txt {
            get {
                    return ResourceManager.GetString("CSV_csv_csv_Text_documents_txt", resourceCulture);
            }
        }
        
        public static string Csv_csv_csv_Text_documents_txt0 {
            get {
                    return ResourceManager.GetString("Csv_csv_csv_Text_documents_txt0", resourceCulture);
            }
        }
        
        public static string Daily {
            get {
                    return ResourceManager.GetString("Daily", resourceCulture);
            }
        }
        
        public static string Data_Directory {
            get {
                    return ResourceManager.GetString("Data_Directory", resourceCulture);
            }
        }
        
        public static string Database {
            get {
                    return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        public static string Database_is_from_a_newer_versi {
            get {
                    return ResourceManager.GetString("Database_is_from_a_newer_versi", resourceCulture);
            }
        }
        
        public static string Database_is_from_a_previous_ve {
            get {
                    return ResourceManager.GetString("Database_is_from_a_previous_ve", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap DeleteSimple {
            get {
                    object obj = ResourceManager.GetObject("DeleteSimple", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Deny {
            get {
                    return ResourceManager.GetString("Deny", resourceCulture);
            }
        }
        
        public static string Do_you_want_to_save_the_presen {
            get {
                    return ResourceManager.GetString("Do_you_want_to_save_the_presen", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                    return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string Edit_Computed_Property {
            get {
                    return ResourceManager.GetString("Edit_Computed_Property", resourceCulture);
            }
        }
        
        public static string Enter_a_formula_for_your_prope {
            get {
                    return ResourceManager.GetString("Enter_a_formula_for_your_prope", resourceCulture);
            }
        }
        
        public static string ENTER_RESELLER_ID {
            get {
                    return ResourceManager.GetString("ENTER_RESELLER_ID", resourceCulture);
            }
        }
        
        public static string ENTER_ROLE_DESCRIPTION {
            get {
                    return ResourceManager.GetString("ENTER_ROLE_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string ENTER_ROLE_NAME {
            get {
                    return ResourceManager.GetString("ENTER_ROLE_NAME", resourceCulture);
            }
        }
        
        public static string ENTER_TEMPLATE_NAME {
            get {
                    return ResourceManager.GetString("ENTER_TEMPLATE_NAME", resourceCulture);
            }
        }
        
        public static string Error_compressing_contours {
            get {
                    return ResourceManager.GetString("Error_compressing_contours", resourceCulture);
            }
        }
        
        public static string Error_Do_you_want_to_retry {
            get {
                    return ResourceManager.GetString("Error_Do_you_want_to_retry", resourceCulture);
            }
        }
        
        public static string Error_The_server_is_not_in_a_r {
            get {
                    return ResourceManager.GetString("Error_The_server_is_not_in_a_r", resourceCulture);
            }
        }
        
        public static string failed_to_rename_column {
            get {
                    return ResourceManager.GetString("failed_to_rename_column", resourceCulture);
            }
        }
        
        public static string Failed_to_update_Gallevan_dat {
            get {
                    return ResourceManager.GetString("Failed_to_update_Gallevan_dat", resourceCulture);
            }
        }
        
        public static string Failed_to_update_SSSlabCreator {
            get {
                    return ResourceManager.GetString("Failed_to_update_SSSlabCreator", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Bitmap FiterShowAll {
            get {
                    object obj = ResourceManager.GetObject("FiterShowAll", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static global::System.Drawing.Bitmap FiterShowAll13 {
            get {
                    object obj = ResourceManager.GetObject("FiterShowAll13", resourceCulture);
                    return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Friday {
            get {
                    return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        public static string Grant {
            get {
                    return ResourceManager.GetString("Grant", resourceCulture);
            }
        }
        
        public static string Height_and_width_must_be_at_le {
            get {
                    return ResourceManager.GetString("Height_and_width_must_be_at_le", resourceCulture);
            }
        }
        
        public static string Hierarchy {
            get {
                    return ResourceManager.GetString("Hierarchy", resourceCulture);
            }
        }
        
        public static string Hierarchy0 {
            get {
                    return ResourceManager.GetString("Hierarchy0", resourceCulture);
            }
        }
        
        public static string Incorrect_password {
            get {
                    return ResourceManager.GetString("Incorrect_password", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                    return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string Initializing_interface {
            get {
                    return ResourceManager.GetString("Initializing_interface", resourceCulture);
            }
        }
        
        public static string Invalid_license_pack_file {
            get {
                    return ResourceManager.GetString("Invalid_license_pack_file", resourceCulture);
            }
        }
        
        public static string INVALID_PATH {
            get {
                    return ResourceManager.GetString("INVALID_PATH", resourceCulture);
            }
        }
        
        public static string IsNull {
            get {
                    return ResourceManager.GetString("IsNull", resourceCulture);
            }
        }
        
        public static string Linear {
            get {
                    return ResourceManager.GetString("Linear", resourceCulture);
            }
        }
        
        public static string List {
            get {
                    return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        public static string Loading_properties {
            get {
                    return ResourceManager.GetString("Loading_properties", resourceCulture);
            }
        }
        
        public static string Loading_settings {
            get {
                    return ResourceManager.GetString("Loading_settings", resourceCulture);
            }
        }
        
        public static string Modifying_layouts_in_database {
            get {
                    return ResourceManager.GetString("Modifying_layouts_in_database", resourceCulture);
            }
        }
        
        public static string Monday {
            get {
                    return ResourceManager.GetString("Monday", resourceCulture);
            }
        }
        
        public static string Move_job_data_into_the_databas {
            get {
                    return ResourceManager.GetString("Move_job_data_into_the_databas", resourceCulture);
            }
        }
        
        public static string Moving_layouts_to_database {
            get {
                    return ResourceManager.GetString("Moving_layouts_to_database", resourceCulture);
            }
        }
        
        public static string Never {
            get {
                    return ResourceManager.GetString("Never", resourceCulture);
            }
        }
        
        public static string never0 {
            get {
                    return ResourceManager.GetString("never0", resourceCulture);
            }
        }
        
        public static string New_password {
            get {
                    return ResourceManager.GetString("New_password", resourceCulture);
            }
        }
        
        public static string No_database_was_created {
            get {
                    return ResourceManager.GetString("No_database_was_created", resourceCulture);
            }
        }
        
        public static string No_instance_of_a_Gallevan_Dat {
            get {
                    return ResourceManager.GetString("No_instance_of_a_Gallevan_Dat", resourceCulture);
            }
        }
        
        public static string No_SQL_servers_found {
            get {
                    return ResourceManager.GetString("No_SQL_servers_found", resourceCulture);
            }
        }
        
        public static string No_user_defined_views {
            get {
                    return ResourceManager.GetString("No_user_defined_views", resourceCulture);
            }
        }
        
        public static string none {
            get {
                    return ResourceManager.GetString("none", resourceCulture);
            }
        }
        
        public static string Not_Administrator {
            get {
                    return ResourceManager.GetString("Not_Administrator", resourceCulture);
            }
        }
        
        public static string Note_32 {
            get {
                    return ResourceManager.GetString("Note_32", resourceCulture);
            }
        }
        
        public static string Numeric {
            get {
                    return ResourceManager.GetString("Numeric", resourceCulture);
            }
        }
        
        public static string Opening_the_firewall_can_only_ {
            get {
                    return ResourceManager.GetString("Opening_the_firewall_can_only_", resourceCulture);
            }
        }
        
        public static string Please_select_a_database {
            get {
                    return ResourceManager.GetString("Please_select_a_database", resourceCulture);
            }
        }
        
        public static string Rescan {
            get {
                    return ResourceManager.GetString("Rescan", resourceCulture);
            }
        }
        
        public static string Saturday {
            get {
                    return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }
        
        public static string Save_Changes {
            get {
                    return ResourceManager.GetString("Save_Changes", resourceCulture);
            }
        }
        
        public static string Save_connection {
            get {
                    return ResourceManager.GetString("Save_connection", resourceCulture);
            }
        }
        
        public static string Scanning_network_for_SQL_serve {
            get {
                    return ResourceManager.GetString("Scanning_network_for_SQL_serve", resourceCulture);
            }
        }
        
        public static string Searching_for_databases {
            get {
                    return ResourceManager.GetString("Searching_for_databases", resourceCulture);
            }
        }
        
        public static string Slab_status_triggers_are_attac {
            get {
                    return ResourceManager.GetString("Slab_status_triggers_are_attac", resourceCulture);
            }
        }
        
        public static string Gallevan_database_backup_file {
            get {
                    return ResourceManager.GetString("Gallevan_database_backup_file", resourceCulture);
            }
        }
        
        public static string Gallevan_has_to_make_changes_ {
            get {
                    return ResourceManager.GetString("Gallevan_has_to_make_changes_", resourceCulture);
            }
        }
        
        public static string Starting_connection {
            get {
                    return ResourceManager.GetString("Starting_connection", resourceCulture);
            }
        }
        
        public static string StatusColumnSyntax {
            get {
                    return ResourceManager.GetString("StatusColumnSyntax", resourceCulture);
            }
        }
        
        public static string Step_1_Server_connection {
            get {
                    return ResourceManager.GetString("Step_1_Server_connection", resourceCulture);
            }
        }
        
        public static string Step_2_Create_select_the_Slabs {
            get {
                    return ResourceManager.GetString("Step_2_Create_select_the_Slabs", resourceCulture);
            }
        }
        
        public static string Step_3_Select_or_create_the_la {
            get {
                    return ResourceManager.GetString("Step_3_Select_or_create_the_la", resourceCulture);
            }
        }
        
        public static string Success {
            get {
                    return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        public static string Sunday {
            get {
                    return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }
        
        public static string Text_32 {
            get {
                    return ResourceManager.GetString("Text_32", resourceCulture);
            }
        }
        
        public static string The_backup_tab_is_only_availab {
            get {
                    return ResourceManager.GetString("The_backup_tab_is_only_availab", resourceCulture);
            }
        }
        
        public static string The_current_password_was_incor {
            get {
                    return ResourceManager.GetString("The_current_password_was_incor", resourceCulture);
            }
        }
        
        public static string The_DB_was_created {
            get {
                    return ResourceManager.GetString("The_DB_was_created", resourceCulture);
            }
        }
        
        public static string The_directory_doesn_t_exist_Pl {
            get {
                    return ResourceManager.GetString("The_directory_doesn_t_exist_Pl", resourceCulture);
            }
        }
        
        public static string The_directory_that_was_entered {
            get {
                    return ResourceManager.GetString("The_directory_that_was_entered", resourceCulture);
            }
        }
        
        public static string The_files_headers_don_t_match_ {
            get {
                    return ResourceManager.GetString("The_files_headers_don_t_match_", resourceCulture);
            }
        }
        
        public static string The_files_headers_don_t_match_0 {
            get {
                    return ResourceManager.GetString("The_files_headers_don_t_match_0", resourceCulture);
            }
        }
        
        public static string The_new_passwords_do_not_match {
            get {
                    return ResourceManager.GetString("The_new_passwords_do_not_match", resourceCulture);
            }
        }
        
        public static string The_passwords_do_not_match_ple {
            get {
                    return ResourceManager.GetString("The_passwords_do_not_match_ple", resourceCulture);
            }
        }
        
        public static string The_path_for_the_data_director {
            get {
                    return ResourceManager.GetString("The_path_for_the_data_director", resourceCulture);
            }
        }
        
        public static string The_presentation_tab_is_only_a {
            get {
                    return ResourceManager.GetString("The_presentation_tab_is_only_a", resourceCulture);
            }
        }
        
        public static string The_property_0_is_already_in_t {
            get {
                    return ResourceManager.GetString("The_property_0_is_already_in_t", resourceCulture);
            }
        }
        
        public static string The_specified_user_isn_t_a_dat {
            get {
                    return ResourceManager.GetString("The_specified_user_isn_t_a_dat", resourceCulture);
            }
        }
        
        public static string The_view_permissions_for_Slabs {
            get {
                    return ResourceManager.GetString("The_view_permissions_for_Slabs", resourceCulture);
            }
        }
        
        public static string There_is_already_a_choice_with {
            get {
                    return ResourceManager.GetString("There_is_already_a_choice_with", resourceCulture);
            }
        }
        
        public static string There_is_already_a_level_named {
            get {
                    return ResourceManager.GetString("There_is_already_a_level_named", resourceCulture);
            }
        }
        
        public static string There_is_already_a_property_wi {
            get {
                    return ResourceManager.GetString("There_is_already_a_property_wi", resourceCulture);
            }
        }
        
        public static string There_is_already_a_slab_proper {
            get {
                    return ResourceManager.GetString("There_is_already_a_slab_proper", resourceCulture);
            }
        }
        
        public static string There_is_already_a_view_with_t {
            get {
                    return ResourceManager.GetString("There_is_already_a_view_with_t", resourceCulture);
            }
        }
        
        public static string There_was_a_problem_saving_the {
            get {
                    return ResourceManager.GetString("There_was_a_problem_saving_the", resourceCulture);
            }
        }
        
        public static string There_was_a_problem_starting_P {
            get {
                    return ResourceManager.GetString("There_was_a_problem_starting_P", resourceCulture);
            }
        }
        
        public static string This_choice_already_exists {
            get {
                    return ResourceManager.GetString("This_choice_already_exists", resourceCulture);
            }
        }
        
        public static string This_default_property_cannot_b {
            get {
                    return ResourceManager.GetString("This_default_property_cannot_b", resourceCulture);
            }
        }
        
        public static string This_default_property_cannot_b0 {
            get {
                    return ResourceManager.GetString("This_default_property_cannot_b0", resourceCulture);
            }
        }
        
        public static string This_is_not_a_valid_Gallevan_ {
            get {
                    return ResourceManager.GetString("This_is_not_a_valid_Gallevan_", resourceCulture);
            }
        }
        
        public static string This_user_is_not_an_database_a {
            get {
                    return ResourceManager.GetString("This_user_is_not_an_database_a", resourceCulture);
            }
        }
        
        public static string This_will_delete_all_child_cho {
            get {
                    return ResourceManager.GetString("This_will_delete_all_child_cho", resourceCulture);
            }
        }
        
        public static string Thursday {
            get {
                    return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
        
        public static string Tuesday {
            get {
                    return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        public static string Unable_to_create_the_label_dir {
            get {
                    return ResourceManager.GetString("Unable_to_create_the_label_dir", resourceCulture);
            }
        }
        
        public static string Unable_to_create_the_LocationM {
            get {
                    return ResourceManager.GetString("Unable_to_create_the_LocationM", resourceCulture);
            }
        }
        
        public static string UpdateAssembly {
            get {
                    return ResourceManager.GetString("UpdateAssembly", resourceCulture);
            }
        }
        
        public static string UpdateStoredProcedures {
            get {
                    return ResourceManager.GetString("UpdateStoredProcedures", resourceCulture);
            }
        }
        
        public static string Upgrading {
            get {
                    return ResourceManager.GetString("Upgrading", resourceCulture);
            }
        }
        
        public static string Upgrading_photostations {
            get {
                    return ResourceManager.GetString("Upgrading_photostations", resourceCulture);
            }
        }
        
        public static string UseDifferentColumn {
            get {
                    return ResourceManager.GetString("UseDifferentColumn", resourceCulture);
            }
        }
        
        public static string Volume {
            get {
                    return ResourceManager.GetString("Volume", resourceCulture);
            }
        }
        
        public static string Warning {
            get {
                    return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        public static string Warning0 {
            get {
                    return ResourceManager.GetString("Warning0", resourceCulture);
            }
        }
        
        public static string Warning1 {
            get {
                    return ResourceManager.GetString("Warning1", resourceCulture);
            }
        }
        
        public static string Warning2 {
            get {
                    return ResourceManager.GetString("Warning2", resourceCulture);
            }
        }
        
        public static string Wednesday {
            get {
                    return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
        
        public static string Weekly {
            get {
                    return ResourceManager.GetString("Weekly", resourceCulture);
            }
        }
        
        public static string What_would_you_like_to_rename_ {
            get {
                    return ResourceManager.GetString("What_would_you_like_to_rename_", resourceCulture);
            }
        }
        
        public static string Windows_Authentication {
            get {
                    return ResourceManager.GetString("Windows_Authentication", resourceCulture);
            }
        }
        
        public static string Would_you_like_to_automaticall {
            get {
                    return ResourceManager.GetString("Would_you_like_to_automaticall", resourceCulture);
            }
        }
        
        public static string You_can_not_delete_the_default {
            get {
                    return ResourceManager.GetString("You_can_not_delete_the_default", resourceCulture);
            }
        }
        
        public static string You_can_not_delete_the_default0 {
            get {
                    return ResourceManager.GetString("You_can_not_delete_the_default0", resourceCulture);
            }
        }
        
        public static string You_cannot_add_duplicate_choic {
            get {
                    return ResourceManager.GetString("You_cannot_add_duplicate_choic", resourceCulture);
            }
        }
        
        public static string You_cannot_add_duplicate_choic0 {
            get {
                    return ResourceManager.GetString("You_cannot_add_duplicate_choic0", resourceCulture);
            }
        }
        
        public static string You_cannot_rename_default_prop {
            get {
                    return ResourceManager.GetString("You_cannot_rename_default_prop", resourceCulture);
            }
        }
        
        public static string You_must_add_a_hierarchy_level {
            get {
                    return ResourceManager.GetString("You_must_add_a_hierarchy_level", resourceCulture);
            }
        }
        
        public static string You_must_enter_only_numbers_ex {
            get {
                    return ResourceManager.GetString("You_must_enter_only_numbers_ex", resourceCulture);
            }
        }
        
        public static string You_must_have_administrative_r {
            get {
                    return ResourceManager.GetString("You_must_have_administrative_r", resourceCulture);
            }
        }
        
        public static string You_must_have_an_established_c {
            get {
                    return ResourceManager.GetString("You_must_have_an_established_c", resourceCulture);
            }
        }
        
        public static string You_must_select_a_level_to_ins {
            get {
                    return ResourceManager.GetString("You_must_select_a_level_to_ins", resourceCulture);
            }
        }
        
        public static string Your_last_database_backup_fail {
            get {
                    return ResourceManager.GetString("Your_last_database_backup_fail", resourceCulture);
            }
        }
        
        public static string Your_Gallevan_database_settin {
            get {
                    return ResourceManager.GetString("Your_Gallevan_database_settin", resourceCulture);
            }
        }
    }
}
