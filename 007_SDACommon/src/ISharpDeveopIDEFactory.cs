namespace SDACommon
{
    /// <summary>
    /// Provide an object that exposed by .Net Remoting service.
    /// </summary>
    public interface ISharpDeveopIDEFactory
    {
        /// <summary>
        /// If any SDA host is avaiable, return that host. Otherwise,
        /// create one, and then return it.
        /// </summary>
        /// <returns>ISharpDevleopIDE object.</returns>
        ISharpDeveopIDE GetSDAHost();
    }
}
