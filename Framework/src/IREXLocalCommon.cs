namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The machine-level services of the common library (REX.Foundation's REXLocalCommon): where this
    /// machine keeps catalogues and databases.
    /// </summary>
    public interface IREXLocalCommon
    {
        IREXLocalRegionalSettings RegionalSettings { get; }
    }

    /// <summary>
    /// The second generation: the licence service.
    /// </summary>
    public interface IREXLocalCommon2 : IREXLocalCommon
    {
        IREXLicenseService LicenseService { get; }
    }

    /// <summary>
    /// Resolves the folders and files of catalogues and databases on this machine. A descriptor comes in
    /// with the name of the system-paths type of its folder in FullPath and goes out with the path found
    /// there, or empty text when nothing is there.
    /// </summary>
    public interface IREXLocalRegionalSettings
    {
        bool SetDataBasePath(REXCatalogues Catalogues);
        bool SetDataBasePath(REXCatalogue Catalogue);
        bool SetDataBasePath(REXDatabase DataBase);
        bool SetDataBasePath(ref REXDatabase DataBase);
    }

    /// <summary>
    /// The second generation: checks that a database file has the layout its catalogue needs.
    /// </summary>
    public interface IREXLocalRegionalSettings2 : IREXLocalRegionalSettings
    {
        bool ValidateDataBase(REXDatabase DataBase, REXCatalogue Catalogue);
    }

    /// <summary>
    /// The licence server as this machine reaches it: the level a module is licensed at.
    /// </summary>
    public interface IREXLicenseService
    {
        REXLevel Level(string Module);
    }
}
