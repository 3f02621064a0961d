using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace PelleVio
{
/// <summary>
/// Class to manipulate SQL databases - most are administrative functions
/// </summary>
    public static partial class SQLUtils
    {

        /// <summary>
        /// Get a new sequential GUID
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        [DllImport("rpcrt4.dll", SetLastError = true)]
        static extern int UuidCreateSequential(out Guid g);
        /// <summary>
        /// Returns whatever the native call produced. Its status code is ignored, so a failed call
        /// still returns the Guid as filled.
        /// </summary>
        public static Guid NewSequentialID()
        {
            Guid g;
            UuidCreateSequential(out g);

            return g;
        }

        /// <summary>
        /// Get Roles for a specific login
        /// </summary>
        /// <param name="username"></param>
        /// <returns>List of roles this login has</returns>
        public static List<string> GetLoginRoles(SqlConnection connection, string username)
        {
            List<string> ret = new List<string>();
            try
            {
                // Opens a separate connection from the caller's connection string, so the caller's
                // connection state and transaction are not used.
                using (SqlConnection con = new SqlConnection(connection.ConnectionString))
                {
                    string command = "SELECT DP1.name AS username, DP2.name AS rolename FROM sys.database_principals AS DP1 LEFT JOIN sys.database_role_members as DRM ON DRM.member_principal_id = DP1.principal_id LEFT JOIN sys.database_principals AS DP2 ON DRM.role_principal_id = DP2.principal_id WHERE DP1.type in ('s') and DP1.name = " + MyDBUtils.MakeSafe(username);

                    SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, con);

                    while (rdr.Read())
                    {
                        string role = Convert.ToString(rdr["rolename"]);
                        // The LEFT JOINs give a row with a null role for a login with no roles.
                        // Those rows are skipped, so such a login returns an empty list.
                        if (string.IsNullOrEmpty(role) == false)
                            ret.Add(role);
                    }
                }
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: SQLUtils.GetLoginPermissions - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return ret;
        }

        /// <summary>
        /// Create a database backup of the specified database at the specified location. The database is suffixed with the date.
        /// </summary>
        /// <param name="databaseName"></param>
        /// <param name="targetFile"></param>
        /// <returns></returns>
        public static bool BackupDatabase(string connectionNoCatalog, string databaseName, string targetFile, ref string error)
        {
            // The file name ends in date and time, e.g. target "C:\B\" and database X at 14:05 on
            // a given day becomes "C:\B\[X]-yyyy-MM-dd - 02-05.bak". The "hh" format is a 12-hour
            // clock, so morning and afternoon runs at the same hour and minute produce the same
            // name.
            string command = "Backup Database {0} TO DISK = '{1}{2}-" + DateTime.Today.ToString("yyyy-MM-dd") + " - " + DateTime.Now.ToString("hh-mm") + ".bak'";
            // The bracketed database name is reused in the file name, so the brackets appear in
            // the .bak name.
            command = String.Format(command, MyDBUtils.MakeSafeBrackets(databaseName), targetFile.Replace("'", "''"), MyDBUtils.MakeSafeBrackets(databaseName).Replace("'", "''"));

            SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, connectionNoCatalog, ref error, false);
            if (rdr == null)
                return false;
            return true;
        }


        /// <summary>
        /// Drops database immediately and forced for connections closed
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static bool RemoveDatabase(string connectionNoCatalog, string database, bool forceConnectionsClosed)
        {
            // Let's disconnect the users immediately or we can't drop the DB
            string command = "USE master;";
            if (forceConnectionsClosed)
                command += "ALTER DATABASE " + MyDBUtils.MakeSafeBrackets(database) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE;";
            command += "DROP DATABASE " + MyDBUtils.MakeSafeBrackets(database);

            string err = "";
            SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, connectionNoCatalog, ref err, false);
            if (rdr == null)
            {
                if (FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.RemoveDatabase - " + err, "Error!", MessageForm.mftMessageBoxType.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// returns true if specified database is available on the server
        /// </summary>
        /// <param name="connectionDatabase">connection string to the database</param>
        /// <returns></returns>
        public static bool DatabaseExists(string connectionDatabase)
        {
            // Pooled connections are cleared first so a stale pooled connection cannot make a
            // dropped database look present. This affects every pool in the process.
            SqlConnection.ClearAllPools();
            try
            {
                using (SqlConnection con = new SqlConnection(connectionDatabase))
                {
                    SQLConnectionOpener sqlOpener = new SQLConnectionOpener(con);
                    // Success of Open is the existence test. Any failure, including login or
                    // network errors, is reported as false.
                    con.Open();
                    return true;
                }                
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.DatabaseExists - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return false;
        }        

        /// <summary>
        /// Get all immediate child views of specified view in SQL Server view hierarchy
        /// </summary>
        /// <param name="parent">Parents to search dependencies for</param>        
        /// <returns></returns>
        public static List<string> GetImmediateChildrenViews(SqlConnection sqlCon, SqlCommand existingCommand, string parent, bool withSchemaName = false)
        {
            List<string> ret = new List<string>();
            try
            {
                // The referencing_id = referenced_id condition matches only rows where an object
                // references itself, and the match is on the bracketed parent name.
                string command = "select X.*, OBJECT_SCHEMA_NAME(X.OBJECT_ID) as SchemaName, " + MyDBUtils.MakeSafeBrackets(parent) + " AS ParentName from sys.views X join sys.sql_expression_dependencies D ON X.[OBJECT_ID] = d.referencing_id where D.referencing_id = D.referenced_id AND D.referenced_entity_name = " + MyDBUtils.MakeSafeBrackets(parent);

                if (existingCommand != null)
                {
                    existingCommand.CommandText = command;
                    // The transaction on the reused command is cleared before running.
                    existingCommand.Transaction = null;                    
                }
                SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, sqlCon, existingCommand);

                while (rdr.Read())
                {
                    string v = Convert.ToString(rdr["Name"]);
                    if (withSchemaName)
                    {
                        string s = Convert.ToString(rdr["SchemaName"]);
                        if (string.IsNullOrEmpty(s) == false)
                            v = s + "." + v;
                    }
                    ret.Add(v);
                }
            }
            catch(Exception ex)
            {
                if (FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.GetImmediateDependentViews2 - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }


            return ret;
        }



        public static List<string> GetDependentViews(SqlConnection sqlCon, string masterView, bool withSchemaName = false, SqlCommand existingCommand = null)
        {
            List<string> tree = new List<string>();
            string schema = SplitSchema(ref masterView);
            // The parameter is overwritten, so names always come back as "schema.name" whatever
            // the caller passes.
            withSchemaName = true;
            try
            {
                List<string> parents = new List<string>();
                parents.Add(masterView);

                string tmpSchema = schema + ".";
                // The list grows while it is walked, giving a breadth-first traversal. Only names
                // starting with the master view's schema prefix are expanded further. Children are
                // deduplicated in the result but not in the work list, so a cycle between views
                // would never end.
                for (int i = 0; i < parents.Count; i++)
                {
                    if (parents[i].StartsWith(tmpSchema) == false)
                        continue;

                    List<string> levelDependents = GetImmediateChildrenViews(sqlCon, existingCommand, parents[i], withSchemaName);                    

                    foreach (string child in levelDependents)
                    {
                        if (tree.Contains(child) == false)
                            tree.Add(child);
                        parents.Add(child);
                    }
                }
            }
            catch(Exception ex)
            {
                if (FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.GetDependentViews - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return tree;
        }

        /// <summary>
        /// A split function to split a string containing schema to name and schema separately and return schema
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public static string SplitSchema(ref string view)
        {
            // Empty parts are dropped, so "a..b" splits the same as "a.b".
            string[] split = view.Split(new string[]{"."}, StringSplitOptions.RemoveEmptyEntries);
            if (split == null || split.Length == 0)
                return "";
            else if (split.Length == 1)
                return "";
            string schema = split[0];
            // Removes the first case-insensitive match of the schema plus the dot, e.g.
            // "dbo.MyView" leaves view as "MyView" and returns "dbo".
            view = view.Substring((view.ToLower().IndexOf(schema.ToLower()) + schema.Length + 1));//Remove schema from view name

            if (view.Contains("."))
            {//Cannot have more than one . , and should not, so split again
                split = view.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                // For three-part input such as "db.env.v", view becomes "env.v" and the returned
                // value is the middle part "env", not the first part.
                return split[split.Length - 1];//env
            }
            return schema;
        }

        /// <summary>
        /// Check on the stored procedure existing before checking it - assumes the schema is dbo
        /// </summary>
        /// <param name="sqlConnection"></param>
        /// <param name="storedProcedureName"></param>
        /// <returns>true if the stored procedure exists in the database</returns>
        public static bool StoredProcedureExists(SqlConnection sqlConnection, string storedProcedureName)
        {
            int ret = -1;
            try
            {
                // OBJECT_ID returns NULL when nothing is found. The result depends on GetSafeInt
                // turning NULL into -1.
                string command = "SELECT OBJECT_ID(N" + MyDBUtils.MakeSafe(storedProcedureName) + ", N'P') as 'Code';";

                SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, sqlConnection);

                while (rdr.Read())
                {
                    ret = MyDBUtils.GetSafeInt(rdr, "Code");
                }
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.StoredProcedureExists - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
                ret = -1;
            }
            return ret != -1;
        }

        /// <summary>
        /// Get whether a view exists
        /// </summary>
        /// <param name="view"></param>
        /// <returns>true if exists false if not found</returns>
        public static bool ViewExists(SqlConnection sqlConnection, string view)
        {
            int ret = -1;
            try
            {            

                // Type 'V' limits the lookup to views, so a table with the same name is reported
                // as missing.
                string command = "SELECT OBJECT_ID (" + MyDBUtils.MakeSafe(view) + ", 'V') as 'Code';";

                SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, sqlConnection);
             
                while (rdr.Read())
                {
                    ret = MyDBUtils.GetSafeInt(rdr, "Code");
                }
            }
            catch (Exception ex)
            {
                if(FENDETOConstantsFramework.ShowDebugMessages)
                    new MessageForm(null, "Error: SQLUtils.ViewExists - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
                ret = -1;
            }
            return ret != -1;
        }

        /// <summary>
        /// Get views this login can modify or see
        /// </summary>
        /// <returns></returns>
        public static List<string> GetViewableViews(SqlConnection sqlConnection, string schema = null)
        {
            string command =
            $@"     Select Name, schema_id from sys.views 
                    where type = 'V' 
                    AND HAS_PERMS_BY_NAME(null, null, 'CREATE VIEW') = 1 ";
            // An empty schema string still adds the filter. Only null skips it.
            if (schema != null)
                command += $@"AND SCHEMA_ID = schema_id({schema.MakeSqlSafe()})";
            

            command +=
                $@"
                    Order by SCHEMA_ID
                     ";
            List<string> ret = new List<string>();
            SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(command, sqlConnection);
            while (rdr.Read())
            {
                string view = Convert.ToString(rdr["Name"]);
                if (string.IsNullOrEmpty(view) == false)
                    ret.Add(view);
            }
            return ret;
        }

        /// <summary>
        /// This function supports the RemoveColumns function by determining if a column is to be deleted and if it is foreign keyed or part of the table
        /// If it has a forign key we remove the foreign key first and then the column
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="view"></param>
        /// <param name="parent"></param>
        /// <param name="deletedColumns"></param>
        /// <returns></returns>
        private static bool ColumnExists(SqlConnection sqlCon, string view, string parent, List<string> deletedColumns)
        {
            return false;
        }
        
        /// <summary>
        /// Remove the specified columns from specified view/parent combinations
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="sqlCommand"></param>
        /// <param name="view"></param>
        /// <param name="parent"></param>
        /// <param name="deletedColumns"></param>
        /// <param name="queries"></param>
        /// <param name="columnDef"></param>
        /// <returns></returns>
        public static bool RemoveColumns(SqlConnection sqlCon, SqlCommand sqlCommand, string view, string parent, List<string> deletedColumns, Dictionary<string, string> queries, string columnDef = null)
        {
            return false;
        }


        public static string DitchBrackets(string item)
        {
            if (item.StartsWith("["))
            {
                if (item.EndsWith("]"))
                {
                    return item.Substring(1, item.Length - 2);
                }
            }
            return item;
        }

        public static void DitchBrackets(ref string item)
        {
            if (item.StartsWith("["))
            {
                if (item.EndsWith("]"))
                {
                    item = item.Substring(1, item.Length - 2);
                }
            }
        }

        public static bool ColumnExists(SqlConnection connection, string table, string column)
        {
            table = DitchBrackets(table);
            column = DitchBrackets(column);

            string query = "SELECT CASE WHEN COL_LENGTH(" + MyDBUtils.MakeSafe(table) + "," + MyDBUtils.MakeSafe(column) + ") IS NULL THEN 0 ELSE 1 END AS 'Exists'";

            DataSet ds = MyDBUtils.DataSetFromSQLStatement(query, connection);

            return Convert.ToInt32(ds.Tables[0].Rows[0]["Exists"]) == 1;
        }

        public static List<string> GetColumns(SqlConnection connection, string table)
        {
            table = DitchBrackets(table);
            List<string> ret = new List<string>();

            // Matches on table name only, so same-named tables in different schemas return their
            // columns merged into one list.
            string query = "SELECT c.name FROM sys.columns c JOIN sys.tables t ON c.object_id = t.object_id WHERE t.name = " + MyDBUtils.MakeSafe(table);

            DataSet ds = MyDBUtils.DataSetFromSQLStatement(query, connection);

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ret.Add(FENDETOConvert.GetSafeString(dr, 0));
            }

            return ret;
        }


        /// <summary>
        /// Copy one database to another
        /// </summary>
        /// <param name="connectionStringNoCatalog"></param>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="overwrite"></param>
        /// <returns></returns>
        public static bool CopyDatabase(string connectionStringNoCatalog, string source, string target, bool overwrite)
        {
            if(overwrite)
            {//Ok truly whwat a big mess but you cannot send optional parameters on https and it needs to know WHICH file you want to overwrite
                // Overwrite goes entirely through the web service. None of the local steps below
                // run in that case.
                return FENDETOWebServices.CopyDatabaseWebCmd(connectionStringNoCatalog, source, target);
            }

            //IF NOT EXISTS must be followed by semicolon!
            string scmd = "USE master; ";
            // roles[0] is used below as the owner, so a login with no roles makes this method
            // throw.
            List<string> roles = GetLoginRoles(new SqlConnection(connectionStringNoCatalog), Environments.CurrentEnvironment.DatabaseObject.UserName);
            List<string> additionalRoles = new List<string>();
            if(roles.Count>0 && roles[0].StartsWith("ORADEV") == false)
            {
                if (Authentication.CurrentUser != null && Authentication.CurrentUser.RolesString.StartsWith("ORADEV"))
                {
                    additionalRoles.Add("ORADEV");
                }
            }

            //CREATE THE DATABASE. Some targets need . in the names, however need to create the database without it. Yea, weird
            scmd += "CREATE DATABASE " + MyDBUtils.MakeSafeBrackets(target.Split('.')[0]) + ";";
            Log.Debug("Create data table", scmd);

            //Copy roles to ensure maximum permissions
            scmd += "USE " + MyDBUtils.MakeSafeBrackets(target) + "; ";            
            {
                Log.Debug("Copy Database", "Copying roles to " + target);
                foreach (string role in roles)
                {
                    scmd += "IF NOT EXISTS(select * from sys.database_principals where [name] = " + MyDBUtils.MakeSafe(role) + ") CREATE ROLE " + MyDBUtils.MakeSafeBrackets(role) + ";";
                }
                foreach(string role in additionalRoles)
                {
                    scmd += "IF NOT EXISTS(select * from sys.database_principals where [name] = " + MyDBUtils.MakeSafe(role) + ") CREATE ROLE " + MyDBUtils.MakeSafeBrackets(role) + ";";
                }
                scmd += " ALTER ROLE " + MyDBUtils.MakeSafeBrackets("db_owner") + " ADD MEMBER " + MyDBUtils.MakeSafeBrackets(roles[0]) + ";"; ;
                foreach(string addi in additionalRoles)
                {
                    scmd += " ALTER ROLE " + MyDBUtils.MakeSafeBrackets("db_owner") + " ADD MEMBER " + MyDBUtils.MakeSafeBrackets(addi) + ";";
                }

                Log.Debug("Query ran successfully", scmd);
            }
            scmd += " CREATE table DatabaseUsers(DatabaseName nvarchar(50), UserName nvarchar(50), IsAdmin int); ";
            scmd += " Insert Into DatabaseUsers(DatabaseName, UserName, IsAdmin) values(" + MyDBUtils.MakeSafe(target) + ", " + MyDBUtils.MakeSafe(roles[0]) + ",1); ";
            foreach (string addi in additionalRoles)
            {
                scmd += " Insert Into DatabaseUsers(DatabaseName, UserName, IsAdmin) values(" + MyDBUtils.MakeSafe(target) + ", " + MyDBUtils.MakeSafe(addi) + ",1); ";
            }

            Log.Debug("Query ran successfully", scmd);


            //Create tables
            {
                SqlConnection sqlConSrc = new SqlConnection(connectionStringNoCatalog.Replace(ApprovalTrackerConstants.DBCurrent, source));//True cause we need to copy data after we create the table
                SqlConnection sqlCon = new SqlConnection(connectionStringNoCatalog.Replace(ApprovalTrackerConstants.DBCurrent, target));//True cause we need to copy data after we create the table

                sqlCon.Open();
                List<string> tables = SQLUtils.GetImmediateChildrenViews(sqlConSrc, null, ApprovalTrackerConstants.TableApprovalTracker, false);

                foreach (string table in tables)
                {
                    Log.DebugStart("Copying table to " + target, table);
                    CreateTable ct = new CreateTable(table, target);
                    // Each pass overwrites scmd, which discards the role and database script built
                    // above.
                    scmd = ct.GetCommand(sqlConSrc);

                    if (ApprovalTrackerConstants.DatabaseStatusProduction.Contains(Environments.CurrentDatabaseStatus))
                    {
                        SQLUtils.CopyTable(sqlConSrc, table, sqlCon, table, null);
                    }
                }

                sqlConSrc.Close();
                sqlConSrc.Dispose();

                CreateTable ctview = new CreateTable(ApprovalTrackerConstants.TableApprovalTracker, target);
                // Assignment again replaces everything collected so far. Only the two table
                // scripts and the role grants that follow are run.
                scmd = ctview.GetCommand(sqlCon);

                CreateTable ct2 = new CreateTable("ApprovalTrackerResultsApprovers", target);
                scmd += ct2.GetCommand(sqlCon);


                sqlCon.Close();
                sqlCon.Dispose();


                //give proper permissions
                scmd += " EXEC sp_addrolemember N'EBR_APT_Owner', N" + MyDBUtils.MakeSafe(roles[0]) + "; ";//add users we need to 
                foreach (string user in additionalRoles)
                {
                    scmd += " EXEC sp_addrolemember N'EBR_APT_Owner', N" + MyDBUtils.MakeSafe(user) + "; ";//add users we need to 
                }

                Log.DebugScope("Copying table to " + target);
            }


            //Populate tables cause seriously
            if (ApprovalTrackerConstants.DatabaseStatusProduction.Contains(Environments.CurrentDatabaseStatus))
            {
                SqlConnection fromCon = new SqlConnection(connectionStringNoCatalog.Replace(ApprovalTrackerConstants.DBCurrent, source));//True cause we need to copy data after we create the table
                SqlConnection toCon = new SqlConnection(connectionStringNoCatalog.Replace(ApprovalTrackerConstants.DBCurrent, target));//True cause we need to copy data after we create the table

                // Runs the script before opening toCon. RunScript opens the connection itself if
                // it is closed.
                RunScript(toCon, scmd, true, null);

                if (toCon.State == ConnectionState.Closed)
                    toCon.Open();
                SQLUtils.TransferData(fromCon, toCon);

                fromCon.Close();
                fromCon.Dispose();

                toCon.Close();
                toCon.Dispose();
            }
            else
            {
                RunScript(new SqlConnection(connectionStringNoCatalog.Replace(ApprovalTrackerConstants.DBCurrent, target)), scmd, true, null);
            }
            Log.DebugScope("New Database " + target);
            return true;
        }        
        
        public static void LogCommand(SqlCommand cmd)
        {
            try
            {
                string requestID = "";
                if (cmd.Connection.ConnectionString.ToLower().Contains("requestid"))
                {//ugly
                    // Takes the value after "requestid=" up to the next ';', e.g.
                    // "...;RequestId=42;..." gives "42". A key with no '=' throws and only the
                    // closing log scope is written.
                    requestID = cmd.Connection.ConnectionString.Substring(cmd.Connection.ConnectionString.ToLower().IndexOf("requestid")).Split(';')[0].Split('=')[1];
                }
                Log.DebugStart("SQLUtils.LogCommand", "RequestID: " + requestID + "\r\n" + cmd.CommandText.Replace("\t", " "), logDataBase: false);
                Log.DebugScope("SQLUtils.LogCommand");
            }
            catch(Exception ex)
            {//Ha ha stack overflow
                Log.DebugScope("SQLUtils.LogCommand");

            }
        }

        /// <summary>
        /// Sends the command to the logging service together with the request and environment
        /// </summary>
        /// <param name="command"></param>
        public static void LogCommand(string command)
        {
            FENDETOWebServices.FENDETOWebRequest("Main.API", "/LogCommand", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("source", FENDETOConstantsFramework.RequestID), new KeyValuePair<string, string>("environment", Environments.CurrentEnvironment.ToString()), new KeyValuePair<string, string>("command", command) });
        }
        
        /// <summary>
        /// Takes the script and runs a query, can choose to continue on error or not (if current connection represents a transaction, that is honored)
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="scriptContents"></param>
        /// <param name="continueOnError"></param>
        /// <returns></returns>
        public static bool RunScript(SqlConnection sqlCon, string scriptContents
            , bool continueOnError = false
            //the following sets up an informationmessage in order to catch and display print statements in Sql
            //it remains null to ignore that functionality though, so in the cases where outputs are not needed this is ignored. little ugly
            , SQLUtils.ScriptStatus scriptStatus = null
            , int timeoutSeconds = 1500)
        {
            bool result = false;
            try
            {
                // Splitting on every ';' also splits semicolons inside string literals or
                // procedure bodies, and each piece is sent as its own command.
                List<string> scripts = SplitStatements(scriptContents);
                foreach (string script in scripts)
                {
                    if (sqlCon.State == System.Data.ConnectionState.Closed)
                    {//This is pretty bad
                        sqlCon.Open();
                    }
                    using (SqlCommand sqlCmd = new SqlCommand(script, sqlCon))
                    {
                        sqlCmd.CommandTimeout = timeoutSeconds;
                        string err;
                        if (scriptStatus != null)
                        {
                            scriptStatus.status = "";
                            // A new handler is added for every statement and never removed, so
                            // later messages append once for each handler added so far.
                            sqlCon.InfoMessage += delegate (object o, SqlInfoMessageEventArgs e)
                            {
                                scriptStatus.status += e.Message + "\r\n";
                            };
                        }                            
                        MyDBUtils.NonQueryCommand(sqlCmd, out err, false);
                        // With continueOnError true, errors are neither shown nor counted, and the
                        // script keeps going in both cases.
                        if (String.IsNullOrEmpty(err) == false && continueOnError == false)
                        {
                            new MessageForm(null, "RunScript\r\n" + script + "\r\n" + err, "Query Error!", MessageForm.mftMessageBoxType.OK);                            
                        }
                        else if (scriptStatus != null)
                        {
                            scriptStatus.queriesCompleted += 1f;
                        }
                    }
                }
                // True means the loop finished, not that every statement succeeded.
                result = true;
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: TablePermissions.RunScript - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return result;
        }

        private static List<string> SplitStatements(string scriptContents)
        {
            string[] statements = scriptContents.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            
            return new List<string>(statements);
        }


        private static string RunScalarScript(string scriptContents, DBObjectType dbObject, string item, string property)
        {
            return SQLUtils.DBObjectString(dbObject, item, property)
                + MyDBUtils.MakeSafe(property) + ";";
        }
        
        /// <summary>
        /// For the extended property, pass Null for sql data reader to get the item added to the extended property, but not to be returned
        /// Pass and SqlDataReaderto get the value returned
        /// </summary>
        /// <param name="item"></param>
        /// <param name="dbObject"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="sqlCon"></param>
        public static string GetExtendedProperty(string dbObject, SQLUtils.DBObjectType dbObjectType, string property, SqlConnection sqlCon, SqlCommand sqlCommand = null)
        {
            try
            {
                SqlCommand sqlCmd = sqlCon.CreateCommand();
                if (sqlCommand != null)
                    sqlCmd = sqlCommand;
                // The object is the item whose property is read.
                sqlCmd.CommandText = RunScalarScript(dbObject, dbObjectType, dbObject, property);
                // Convert.ToString never returns null here, so a missing value comes back as an
                // empty string rather than through the null branch.
                object o = Convert.ToString(sqlCmd.ExecuteScalar());
                if(o == null)
                    return "";
                return Convert.ToString(o);
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: SQLUtils.GetExtendedProperty - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return "";
        }

        private static void SetExtendedPropertyScript(string item, DBObjectType dbObject, string property, string value, SqlConnection sqlCon, SqlCommand existingCommand, string contextExtension)
        {
            try
            {
                string exists =
                $@"USE {Environments.CurrentDatabase.MakeSqlBrackets()}; select objtype ='" + dbObject.ToString().ToUpper() + @"'
                , objname = " + item.MakeSqlSafe() + @"
                , name = " + property.MakeSqlSafe() + @"
                , value = convert(sql_variant," + value.MakeSqlSafe() + @")
                , level0type =  'SCHEMA' 
                , level0name = 'dbo' 
                " + contextExtension + @"
                , case when exists (
                    SELECT *
                    FROM sys.extended_properties 
                    WHERE class_desc = 'DATABASE'
                    AND major_id = 0
                    AND minor_id = 0 
                    AND [name] = " + property.MakeSqlSafe() + @")
                THEN 'T' ELSE 'F' END as ExistingResult;";

                // The script is only a SELECT. With the three-argument call no status is
                // collected, so the result rows are discarded.
                RunScript(sqlCon, exists, false);
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: ViewUtils.SetViewDescription - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
        }

        /// <summary>
        /// Set the view description
        /// </summary>
        /// <param name="item"></param>
        /// <param name="dbObject"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        /// <param name="sqlCon"></param>
        public static bool SetExtendedProperty(string dbObject, SQLUtils.DBObjectType dbObjectType, string property, string value, SqlConnection sqlCon, SqlCommand sqlCommand = null)
        {
            SetExtendedPropertyScript(dbObject, dbObjectType, property, value, sqlCon, sqlCommand, null);
            // Always returns false whatever happened.
            return false;
        }

        /// <summary>
        /// Get the existing comment on a view - personally, I think it should go on the table, personally
        /// </summary>
        /// <param name="view"></param>        
        public static string GetViewDescription(string view, SqlConnection sqlCon, SqlCommand sqlCommand = null)
        {
            return SQLUtils.GetExtendedProperty(view, SQLUtils.DBObjectType.View, SQLViewUtils.DescriptionProperty, sqlCon, sqlCommand);
        }        

        /// <summary>
        /// Returns true if the current user holds a permission matching the given securable, class and permission
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="securable">for view the view name, for table the table name, for database database, for apps the app name</param>        
        /// <returns></returns>
        public static bool GetPermissionForCurrentUser(SqlConnection sqlCon, SqlCommand existingCommand, string securable, string securableClass, string permission)
        {
            string allPermissions = $@"Use {Environments.CurrentEnvironment.DatabaseObject.Database.MakeSqlBrackets()}; 
            Select count(*) as TheCount
	            from (select database_permissions.*, Coalesce(OBJECT_NAME(major_id), [name]) as object_name
		            from sys.database_permissions
            Left	JOIN SYS.ANNOTATIONS ON MAJOR_ID = ANNOTATIONS.ANNOTATION_ID
		            ) as sys_with_names
	            WHERE 
		            dp.major_id Like Case When isnull({securable.MakeSqlSafe()}, '') like '' then dp.major_id  Else {securable.MakeSqlSafe()} End
		            AND dp.[class_desc] LIKE Case When isnull({securableClass.MakeSqlSafe()}, '') like '' then dp.[class_desc] Else {securableClass.MakeSqlSafe()} End
		            AND dp.[object_name] LIKE Case When isnull({permission.MakeSqlSafe()}, '') like '' then dp.[object_name] Else {permission.MakeSqlSafe()} End
                ";

            int ret = -1;
            SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(allPermissions, sqlCon, existingCommand);            

            while (rdr.Read())
            {
                ret = MyDBUtils.GetSafeInt(rdr, "TheCount");
            }
            return ret > 0;
        }

        /// <summary>
        /// Utility class to store table permissions
        /// </summary>
        public class Permissions
        {
            bool create = false;
            bool read = false;
            bool update = false;
            bool delete = false;

            public bool Create { get { return create; } set { create = value; } }
            public bool Read { get { return read; } set { read = value; } }
            public bool Update { get { return update; } set { update = value; } }
            public bool Delete { get { return delete; } set { delete = value; } }

            public Permissions()
            {
            }

            public void Reset()
            {
                create = false;
                read = false;
                update = false;
                delete = false;
            }
        }

        /// <summary>
        /// This method checks all permissions against each role starting with the most specifc (INSERT, UPDATE, SELECT, DELETE) and then stepping back
        /// until all true permissions are uncovered
        /// </summary>
        /// <param name="objectName">Object i.e. view/database to get permissions on</param>
        /// <returns>bool[insert, update, select, delete] returns 0 if false, 1 if true and -1 if could not be determined</returns>
        public static SQLUtils.Permissions GetPermissionsForCurrentUser(SqlConnection sqlCon, SqlCommand existingCommand, string objectName)
        {
            // Create is filled from the INSERT column, Read from SELECT.
            SQLUtils.Permissions ret = new SQLUtils.Permissions();
            try
            {
            //no - use the built in SQL functions ....                
                string permissions = "USE " + MyDBUtils.MakeSafeBrackets(Environments.CurrentEnvironment.DatabaseObject.Database) + "; SELECT HAS_PERMS_BY_NAME(" + MyDBUtils.MakeSafe(objectName) + @", 'OBJECT', 'INSERT') AS 'INSERT', 
HAS_PERMS_BY_NAME(" + MyDBUtils.MakeSafe(objectName) + @", 'OBJECT', 'UPDATE') AS 'UPDATE', 
HAS_PERMS_BY_NAME(" + MyDBUtils.MakeSafe(objectName) + @", 'OBJECT', 'SELECT') AS 'SELECT', 
HAS_PERMS_BY_NAME(" + MyDBUtils.MakeSafe(objectName) + @", 'OBJECT', 'DELETE') AS 'DELETE';";

                SqlDataReader rdr = MyDBUtils.DataReaderFromCommand(permissions, sqlCon, existingCommand);
                {
                    while (rdr.Read())
                    {
                        // HAS_PERMS_BY_NAME returns NULL for an unknown object. The int cast then
                        // throws and the method returns null.
                        ret.Create = (int)rdr.GetValue(0) == 1;
                        ret.Update = (int)rdr.GetValue(1) == 1;
                        ret.Read = (int)rdr.GetValue(2) == 1;
                        ret.Delete = (int)rdr.GetValue(3) == 1;
                        return ret;
                    }
                }
                return ret;
            }
            catch (Exception ex)
            {
                if (FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, "Error: SQLUtils.GetPermissionsForCurrentUser - " + ex.Message, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            // Null is returned only after an exception. Callers must handle it alongside a
            // Permissions object that is all false.
            return null;
        }

        
        /// <summary>
        /// Function to get a list of all tables although maybe it should just move to common utils
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <returns>All of the tables</returns>
        private static List<string> GetAllTables(SqlConnection sqlCon)
        {
            string scmd = "use " + MyDBUtils.MakeSafeBrackets(Environments.CurrentEnvironment.DatabaseObject.Database) + "; SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME";
            return MyDBUtils.ReadListCommand(scmd, sqlCon, null);
        }
        

        /// <summary>
        /// Transfer data between two columns
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static bool TransferData(SqlConnection from, SqlConnection to)
        {
            List<string> tables = SQLUtils.GetAllTables(from);
            foreach (string table in tables)
            {//Go through all tables and dump everuything
                try
                {//Any table failing will be skipped
                    using (SqlDataAdapter dataAdapter = new SqlDataAdapter())
                    {
                        using (SqlCommand toComm = to.CreateCommand())
                        {

                            using (SqlCommand fromComm = from.CreateCommand())
                            {
                                fromComm.CommandText = "SELECT * FROM " + MyDBUtils.MakeSafeBrackets(table);
                                dataAdapter.SelectCommand = fromComm;

                                SqlCommandBuilder commandBuilder = new SqlCommandBuilder(dataAdapter);
                                // The first call makes the builder read the source schema before
                                // Fill.
                                commandBuilder.GetInsertCommand(true);

                                DataTable dataTable = new DataTable();
                                dataTable.TableName = table;
                                dataAdapter.Fill(dataTable);

                                toComm.CommandText = commandBuilder.GetInsertCommand(true).CommandText;
                                // The parameters are copied from a fresh insert command so they
                                // can belong to toComm. Source columns map to identically named
                                // target parameters.
                                toComm.Parameters.AddRange(commandBuilder.GetInsertCommand(true).Parameters.Cast<SqlParameter>().ToArray());

                                dataAdapter.InsertCommand = toComm;
                                dataAdapter.Update(dataTable);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Duplicate-key failures are logged at debug level. The rest of that table's
                    // rows are lost, and the loop moves on to the next table.
                    if (ex.Message.ToLower().StartsWith("violation of primary key"))
                    {
                        Log.Debug("SQLUtils.TransferData", "PK already existed in database: " + ex.Message + "\r\n ... table [" + table + "]");
                    }
                    else
                        Log.Error("SQLUtils.TransferData", ex.Message + "\r\n ... table [" + table + "]" + "\r\n" + ex.StackTrace);
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Get the database locations, data and logs
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="database">Unsafe string</param>
        /// <returns>Key = Type; Value = location + file name</returns>
        public static Dictionary<string, string> GetDBLocations(SqlConnection sqlCon, string database)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();

            database = MyDBUtils.MakeSafe(database);
            string get = MyDBUtils.ReadStringCommand($@"
                    SELECT physical_name
                    FROM sys.master_files f INNER JOIN sysdatabases d ON
                    f.database_id = d.dbid WHERE types = 0 and d.name = " + database + "+'';", sqlCon);
            string[] f = get.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            // Exactly two entries give Data and Log. Any other count of one or more records only
            // the first entry as Data.
            if (f.Length == 2)
            {
                ret["Log"] = f[1];
            }
            if (f.Length >= 1)
                ret["Data"] = f[0];
            return ret;
        }

        public static bool CopyTable(SqlConnection fromCon, string tableFrom, SqlConnection toCon, string tableTo, SqlTransaction transactionTo = null)
        {
            string query = "SELECT * FROM " + MyDBUtils.MakeSafeBrackets(tableFrom);
            SqlCommand commandSourceData = new SqlCommand(query, fromCon);

            SqlDataReader reader = commandSourceData.ExecuteReader();

            // The default options keep the destination's own identity values and do not check
            // constraints.
            SqlBulkCopy bulkData = new SqlBulkCopy(toCon, SqlBulkCopyOptions.Default, transactionTo);
            bulkData.DestinationTableName = MyDBUtils.MakeSafeBrackets(tableTo);
            // log errors
            try
            {
                bulkData.WriteToServer(reader);
            }
            catch (Exception ex)
            {
                if(FENDETOConstantsFramework.ShowExceptionMessages)
                    new MessageForm(null, ex.Message, "Copy From " + tableFrom + " to " + tableTo, MessageForm.mftMessageBoxType.OK);
            }
            finally
            {
                reader.Close();
            }

            // Returns true even when the bulk write failed and only a message was shown.
            return true;
        }        

        /// <summary>
        /// Execute a command 
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="commandText"></param>
        /// <returns>0 if no error, -1 if error</returns>
        public static int ExecuteCommand(SqlConnection sqlCon, string commandText)
        {
            int ret = -1;
            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                
                    // A timeout of 0 lets the command run without limit.
                    sqlCmd.CommandTimeout = 0;
                sqlCmd.Connection = sqlCon;
                sqlCmd.CommandText = commandText;
                sqlCmd.ExecuteNonQuery();
                ret = 0;
            }
            catch (Exception ex)
            {
                new MessageForm(MessageForm.GetFirstLiveForm(), "SQLUtils.ExecuteCommand Error: " + ex.Message + "\r\n" + commandText, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return ret;
        }

        /// <summary>
        /// Calls a delegate for every row read from the result of the query in commandText.
        /// Potentially avoids lots of individual database calls.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="commandText"></param>
        /// <param name="visitor">Delegate is called for every row. If it returns false, subsequent reads are ignored.</param>
        /// <returns></returns>
        public static bool ReadSqlCommandResults(string connectionString, string commandText, SQLUtils.ReaderDelegate visitor)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                return ReadSqlCommandResults(connection, commandText, visitor);
            }
        }

        /// <summary>
        /// Calls a delegate for every row read from the result of the query in commandText.
        /// Potentially avoids lots of individual database calls.
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="commandText"></param>
        /// <param name="visitor">Delegate is called for every row. If it returns false, subsequent reads are ignored.</param>
        /// <returns></returns>
        public static bool ReadSqlCommandResults(SqlConnection sqlCon, string commandText, SQLUtils.ReaderDelegate visitor)
        {
            bool ret = false;
            try
            {
                if (sqlCon.State == ConnectionState.Closed)
                    sqlCon.Open();
                SqlCommand sqlCommand = new SqlCommand(commandText, sqlCon);
                    sqlCommand.CommandTimeout = 0;
                    using (SqlDataReader reader = sqlCommand.ExecuteReader())
                    {
                        // Stops at the first false from the visitor. Rows left unread are
                        // discarded when the reader is disposed.
                        while (reader.Read() && visitor(reader))
                        {
                        }
                        
                    }
                ret = true;
            }
            catch (Exception ex)
            {
                new MessageForm(MessageForm.GetFirstLiveForm(), "SQLUtils.ReadSqlCommandResults Error: " + ex.Message + "\r\n" + commandText, "Error!", MessageForm.mftMessageBoxType.OK);
            }
            return ret;
        }

        /// <summary>
        /// Returns results in the form of a string; -1 if failure
        /// </summary>
        /// <param name="sqlCon"></param>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static object ReadScalar(SqlConnection sqlCon, string commandText, bool skipDebugBreak = false, bool rethrowException = false)
        {
            object ret = null;
            try
            {
                SqlCommand sqlCommand = new SqlCommand(commandText, sqlCon);
                    sqlCommand.CommandTimeout = 0;
                    ret = sqlCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                if (!skipDebugBreak)
                    new MessageForm(MessageForm.GetFirstLiveForm(), "SQLUtils.ReadScalar Error: " + ex.Message + "\r\n" + commandText, "Error!", MessageForm.mftMessageBoxType.OK);
                if (rethrowException)
                    throw ex;
            }
            return ret;
        }
        
        public enum DBObjectType { Database, View, Table, Role }  // types allowed for the expdended property

    }
}
