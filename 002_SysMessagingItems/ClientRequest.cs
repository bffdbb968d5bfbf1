namespace TORTEZA.SysMessagingItems
{
    // Client to Server Message
    public class ClientRequest
    {
        /// <summary>
        /// Const values are compiled into every assembly that reads them, so changing one means
        /// rebuilding all those assemblies.
        /// </summary>
        public const string INDEX = ":INDEX";
        public const string RESET = ":ResetVariables";
        public const string LOAD_DLL = ":LoadDll";
        public const string SEARCH = ":Search";
        public const string CREATE = ":CreateInstance";
        public const string IS_INSTANTIATED = ":IsSearchObjectInstantiated";
        public const string GETLIST_OF_FIELDS = ":GetListOfFieldsForIndexing";
        public const string GETLIST_FROM_XML = ":GetDllNameAndCategoryFromXmlFile"; //xml file to dll name and (in book editor) the search category only
        public const string PARAMS = ":PARAMS";
    }
}
