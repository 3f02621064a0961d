/*
 * Collects the permission statements currently set on one object and keeps them as script lines
 * that can be replayed. The constructor runs a catalog query that formats each
 * sys.database_permissions row for the object as a ready statement. HandleReader then stores each
 * distinct non-empty statement, and Script and ScriptLines expose them in the order they were
 * read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace PelleVio
{
    /// <summary>
    /// Large block of permissions code that goes through and rebuilds all SQL permissions brutishly for view VIEW only
    /// * Including any cascaded permissions are reproduced here for simplicity...
    /// </summary>
    public class ViewPermissions
    {
        string schema = "";
        string name = "";

        public string Schema { get { return schema; } set { schema = value; } }
        public string Name { get { return name; } set { name = value; } }

        List<ScriptLine> items = new List<ScriptLine>();

        /// <summary>
        /// Script ends every line with a semicolon and CRLF, so two lines A and B give
        /// "A;\r\nB;\r\n". ScriptLines returns the bare statements.
        /// </summary>
        public string Script { get { StringBuilder sb = new StringBuilder(); foreach (ScriptLine sl in items) sb.Append(sl.Value + ";" + "\r\n"); return sb.ToString(); } }
        public List<string> ScriptLines { get { List<string> ret = new List<string>(); foreach (ScriptLine sl in items) ret.Add(sl.Value); return ret; } }

        public ViewPermissions(SqlConnection sqlCon, string schema, string view)
        {            
            try
            {
                this.schema = schema;
                this.name = view;
                // Each row becomes one statement. State 'W' is written as GRANT plus WITH GRANT
                // OPTION, underscores in the permission name become spaces, and column permissions
                // add the column in brackets. A plain SELECT grant on dbo.V to R yields "GRANT
                // SELECT ON OBJECT::[dbo].[V] TO [R]" followed by trailing spaces.
                string command =
                $@"Use {sqlCon.Database.MakeSqlBrackets()}; 
                    SELECT CASE WHEN perm.state = 'W' THEN 'GRANT' ELSE perm.state_desc END + ' ' 
                     + replace (perm.permission_name, '_',' ')  COLLATE SQL_Latin1_General_CP1_CI_AI  + ' ON OBJECT::[' + s.name + '].[' 
                     + o.name + '] TO [' + u.name COLLATE SQL_Latin1_General_CP1_CI_AI   + '] ' COLLATE SQL_Latin1_General_CP1_CI_AI
                     + CASE WHEN class_desc = 'COLUMN' THEN '([' + col.Name COLLATE SQL_Latin1_General_CP1_CI_AI   + ']) ' ELSE ' ' END 
                     + CASE WHEN perm.state = 'W' THEN 'WITH GRANT OPTION ' ELSE ' ' END 
                    as source
                    FROM
                     sys.database_permissions perm
                     join sys.database_principals pr
                     on perm.grantee_principal_id = pr.principal_id
                     INNER JOIN sys.objects o
                     on perm.major_id = o.object_id
                     INNER JOIN sys.schemas s
                     ON o.schema_id = s.schema_id
                     INNER JOIN sys.database_principals u
                     ON perm.grantee_principal_id = u.principal_id
                     LEFT join sys.columns col
                     on col.object_id = perm.major_id
                     AND col.column_id = perm.minor_id
                     WHERE o.name = " + MyDBUtils.MakeSafe(view) + @" AND s.name=N" + MyDBUtils.MakeSafe(schema) + @";";
                
                MyDBUtils.ReadCommand(command, sqlCon, 
                    (SqlDataReader reader) =>
                 {
                     if (HandleReader(reader) == false)
                         return false;
                     return true;
                 });        
            }
            catch (Exception ex)
            {
                // If the query fails, the object keeps whatever lines were read before the error.
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: ViewDefinition Constructor - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
        }

        private bool HandleReader(SqlDataReader reader)
        {
            // A NULL result arrives as DBNull, whose ToString is empty, so such rows are skipped
            // along with empty ones.
            string source = reader["source"].ToString();
            if (source.Length > 0)
            {
                ScriptLine sl = new ScriptLine();
                sl.Value = source;
                // Contains uses the struct's field-by-field equality, so a statement that appears
                // in more than one row is stored only once.
                if (items.Contains(sl) == false)
                {
                    items.Add(sl);
                }
            }
            return true;
        }

        struct ScriptLine
        {
            public string Value;
            public string Remainder;
        }
        
    }
}
