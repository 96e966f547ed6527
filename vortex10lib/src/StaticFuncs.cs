namespace vortex10lib
{
    public static class StaticFuncs
    {
        /// <summary>
        /// Separator between a grid row's variable name and its check spec ("name|type,min,max").
        /// </summary>
        public const string delim = "|";
    }
}
