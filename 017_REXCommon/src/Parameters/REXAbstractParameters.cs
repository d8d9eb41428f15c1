/*
 * Declares the contract a host-specific parameter store must meet, generic over the host
 * application type and its element type. An implementation is set up against an application with a
 * callback that supplies the extension name. It then maps elements to and from integer ids, reads
 * and writes typed parameter values, and finds which extension ids are stored on the current
 * selection or on a given element. Lookup overloads with a ref argument also hand back the host
 * element they found.
 */
using System.Collections.Generic;
using Autodesk.REX.Framework;

namespace REX.Common.Parameters
{
	public abstract class REXAbstractParameters<TApplication, TElement>
	{
        public abstract bool Setup(TApplication App, DelegateGetExtensionName GetExtensionName);
        public abstract bool Exists(TApplication App);
        public abstract bool Valid();

        public abstract bool ValidParameter(TElement Element, REXParameter.ParameterType ParameterType);

        public abstract TElement GetProjectElement();

        public abstract TElement GetElement(int Id);
        public abstract int GetElementId(TElement Element);
        
        public abstract bool Multiselection();
        public abstract bool Multiselection(bool HostsOnly);
        public abstract bool NoSelection();

        public abstract bool IsExtensionsData(TElement Element);

        public abstract string GetExtensionIdFromSelection();
        public abstract string GetExtensionIdFromSelection(ref TElement HostElementRet);
        public abstract string GetExtensionIdFromElement(TElement Element, ref TElement HostElementRet);
        public abstract string GetExtensionIdFromElement(TElement Element, ref TElement HostElementRet, bool RecognizeHost);

        /// <summary>
        /// The plural lookups return a list of ids rather than a single one.
        /// </summary>
        public abstract string[] GetExtensionsIdFromSelection();
        public abstract List<string> GetExtensionsListIdFromSelection(ref List<TElement> HostElementsRet);
        public abstract List<string> GetExtensionsIdFromElement(TElement Element, ref List<TElement> HostElementsRet);
        public abstract List<string> GetExtensionsIdFromElement(TElement Element, ref List<TElement> HostElementsRet, bool RecognizeHost);
        
        /// <summary>
        /// Value is passed by ref, so an implementation may change the caller's string as well as
        /// returning success.
        /// </summary>
        public abstract bool SetValue(TElement Element, REXParameter.ParameterType Type, ref string Value);
        public abstract string GetValue(TElement Element, REXParameter.ParameterType Type);
    }
}
