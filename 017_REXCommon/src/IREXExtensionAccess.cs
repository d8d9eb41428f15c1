/*
 * Contracts for extension access objects: a base with Initialize, Create, Update and Destroy,
 * extended first by an event hook and then by Detach. IREXExtensionAccessUnitsControl has the same
 * Setup and Update signatures as REXUnitsControl.
 */
using Autodesk.Common.AResourcesControl;

namespace REX.Common
{
    public interface IREXExtensionAccess
    {
        void Initialize();
        bool Create();
        void Update();
        bool Destroy();
    }

    //--------------------------------------------------------------------------
    public interface IREXExtensionAccess2: IREXExtensionAccess
    {
        bool Event(REXAccess.REXAccessEvent Ev);
    }
    //--------------------------------------------------------------------------
    public interface IREXExtensionAccess3 : IREXExtensionAccess2
    {
        void Detach();
    }
    //--------------------------------------------------------------------------

    public interface IREXExtensionAccessUnitsControl
    {
        bool Setup();
        void Update();
    }
}
