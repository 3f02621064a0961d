namespace POMaker.Class
{
    /// <summary>
    /// The sync report's status texts, in the language of the report's other choices.
    /// </summary>
    public static class LangStrings
    {
        public static string SyncedStatusPrintedMenu => "Menu imprimé";

        public static string SyncedStatusWaitingMenu => "En attente de menu";
    }
}
