/*
 * Extends the general storage contract with operations that tie stored data to a host Revit
 * Element and to the project. Setup has three overloads: one takes a REXExtension, and two take a
 * Revit Application with a DelegateGetExtensionName callback, one of them adding a Remove flag.
 * The element-level load, save and remove calls take either a DataOperationType or a name paired
 * with a Stream or an object.
 */
using Autodesk.Revit.DB;
using Autodesk.REX.Framework;
using System.IO;
using REX.Common.Parameters;
using Autodesk.Revit.UI;

namespace REX.Common.Revit.Storage
{
    public interface IREXStorage<T> : IREXStorageGeneral<T>
    {
        bool Setup(REXExtension extension);

        bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp, DelegateGetExtensionName GetExtensionName);

        bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp, DelegateGetExtensionName GetExtensionName, bool Remove);

        bool ClearHost(T element);

        Element GetHost(T element);

        int GetHostId(T element);

        bool SetHostId(T hostElement, T element);

        bool IsDynamicUpdateEnabled(T element);

        void EnableDynamicUpdate(T element, bool enable);

        bool IsModuleDynamicUpdateEnabled();

        void EnableModuleDynamicUpdate(bool enable);

        bool LoadFromHost(T element);

        bool LoadFromHost(T element, REXSystem.DataOperationType operationType);

        bool LoadFromHost(T element, REXSystem.DataOperationType operationType, bool header);

        object LoadFromHost(T element, string name);

        bool LoadFromHost(T element, string name, Stream data);

        bool RemoveFromHost(T element);

        bool RemoveFromHost(T element, string name);

        bool SaveToHost(T element);

        bool SaveToHost(T element, REXSystem.DataOperationType operationType);

        bool SaveToHost(T element, string name, Stream data);

        bool SaveToHost(T element, string name, object obj);

        /// <summary>
        /// Unlike the other SaveToHost overloads, this one takes a Revit Element rather than T and
        /// adds a saveData flag.
        /// </summary>
        bool SaveToHost(Element element, REXSystem.DataOperationType operationType, bool saveData);

        /// <summary>
        /// These project-level counterparts take only a DataOperationType and no element argument.
        /// </summary>
        bool LoadFromProject(REXSystem.DataOperationType operationType);

        bool RemoveFromProject(REXSystem.DataOperationType operationType);

        bool SaveToProject(REXSystem.DataOperationType operationType);

    }
}
