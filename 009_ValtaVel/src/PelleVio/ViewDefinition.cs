/*
 * Rebuilds a view's CREATE script from its stored definition, optionally under another schema, and
 * keeps the view's permission statements alongside it. The constructor saves the connection string
 * and reads the permissions at once through ViewPermissions, which also holds the name and schema.
 * BuildCreationScript later opens its own connection from the saved string to read
 * sys.sql_modules.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace PelleVio
{
    public class ViewDefinition
    {

        ViewPermissions permissions = null;

        string connectionString = "";

        /// <summary>
        /// Name and Schema are stored in the ViewPermissions object. Setting them changes which
        /// view BuildCreationScript looks up, but the permission lines already collected are not
        /// reread.
        /// </summary>
        public string Name { get { return permissions.Name; } set { permissions.Name = value; } }
        public string Schema { get { return permissions.Schema; } set { permissions.Schema = value; } }
        public ViewPermissions Permissions { get { return permissions; } }

        public ViewDefinition(SqlConnection source, string schema, string view)
        {
            this.connectionString = source.ConnectionString;
            this.permissions = new ViewPermissions(source, schema, view); 
        }    

        private static string TextAfterKeywords(string text, string pattern)
        {
            // Returns the text after the first case-insensitive match. For "create   view v as
            // select 1" with create\s+view, the match is 13 characters at index 0, leaving " v as
            // select 1". With no match, Index and Length are both 0 and the whole text is
            // returned.
            Match m = Regex.Match(text, pattern, RegexOptions.IgnoreCase);
            return text.Substring(m.Index + m.Length);
        }

        /// <summary>
        /// Get view creation script
        /// </summary>
        /// <returns></returns>
        public string BuildCreationScript(string alternateSchema = null)
        {
            // The schema and the name are each bracketed and joined with a dot, then passed as the
            // single argument to OBJECT_ID.
            string command = "Select [definition] from sys.sql_modules where OBJECT_ID = OBJECT_ID(" + MyDBUtils.MakeSafe(MyDBUtils.MakeSafeBrackets(Schema) + "." + MyDBUtils.MakeSafeBrackets(Name)) + ")";

            StringBuilder sb = new StringBuilder();            
            try
            {
                using (SqlConnection sqlCon = new SqlConnection(connectionString))
                {
                // The callback appends to sb. When no definition text comes back, it shows an
                // error and sb stays empty.
                MyDBUtils.ReadCommand(command, sqlCon, (SqlDataReader reader) => {
                    string create = Convert.ToString(reader["Definition"]);
                    if (string.IsNullOrEmpty(create))
                    {
                        new MessageForm(null, "Failed to get original script definition", "Error", MessageForm.mftMessageBoxType.OK);
                        return false;
                    }
                    // Without an alternate schema, the stored definition is copied unchanged.
                    if (string.IsNullOrEmpty(alternateSchema))
                    {
                        sb.AppendLine(create);
                        return false;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(create))
                            return false;
                        //Ugly, but search for "create view" after remobving spaces and carriage returns and line feeds
                        string terse1 = create.ToLower().Replace(" ", "").Replace("\r", "").Replace("\n", "");
                        string index1 = "createview";
                        string terse2 = create.ToLower().Replace(" ", "").Replace("\r", "").Replace("\n", "");
                        // "createoralterview" matches text that contains "create or alter
                        // view" with spaces removed.
                        string index2 = "createoralterview";
                        if (terse1.Contains(index1) == false)
                        {
                            if (terse2.Contains(index2) == false)
                            {
                                new MessageForm(null, "Error: ViewUtils.BuildCreationScript - failed to find source creation template: " + terse1, "Error!", MessageForm.mftMessageBoxType.OK);
                                return false;
                            }
                            // Cuts the original text just after the keywords, allowing any
                            // whitespace between them.
                            sb.AppendLine("CREATE VIEW " + alternateSchema + TextAfterKeywords(create, @"create\s+or\s+alter\s+view"));//This is sanitary as needed for alter schema commands            
                        }
                        else
                        {
                            sb.AppendLine("CREATE VIEW " + alternateSchema + TextAfterKeywords(create, @"create\s+view"));//This is sanitary as needed for alter schema commands
                        }
                        return true;
                    }
                    
                });                            
                }
            }
            catch (Exception ex)
            {
                // On failure no exception escapes; the script gathered so far, possibly empty, is
                // returned.
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: ViewUtils.BuildCreationScript - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return sb.ToString();
        }        
    }
}
