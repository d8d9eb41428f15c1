/*
 * Two managed wrappers each hold one native object through a raw pointer. Each can adopt an
 * existing non-null pointer or get a new one from a Module1 factory call. Dispose and the
 * finalizer both funnel into ReleaseUnmanagedResources, which nulls the pointer once it has run,
 * so a second release returns early. Explicit disposal deletes the object directly. Finalization
 * hands the object to the hospice reached through Module1.qdp when one exists, deletes it only if
 * Module1.qdo returns true, and otherwise drops the pointer without deleting it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.IFC
{
	internal class IFCExtrusionDataProxy : IDisposable
	{
		protected unsafe global::IFCExtrusionData* m_pOwnedObject;

		internal unsafe IFCExtrusionDataProxy(global::IFCExtrusionData* @object)
		{
			// The field is stored before the null check, so if the constructor throws, the
			// finalizer sees a null pointer and its release does nothing.
			m_pOwnedObject = @object;
			if (@object == null)
			{
				FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIfcExtrusionProxy.cpp", 36, "Autodesk::Revit::Proxy::DB::IFC::IFCExtrusionDataProxy::IFCExtrusionDataProxy");
				throw new ArgumentNullExceptionProxy(functionId, "object");
			}
		}

		internal unsafe IFCExtrusionDataProxy()
		{
			m_pOwnedObject = (global::IFCExtrusionData*)global::Module1.ljm();
			// Keeps this instance reachable until after the pointer from Module1.ljm has been
			// stored in the field.
			GC.KeepAlive(this);
		}

		~IFCExtrusionDataProxy()
		{
			Dispose(false);
		}

		private void ReleaseOnDispose()
		{
			ReleaseUnmanagedResources(disposing: true);
		}

		private void ReleaseOnFinalize()
		{
			ReleaseUnmanagedResources(disposing: false);
		}

		/// <summary>
		/// disposing true comes from Dispose and frees the object here; false comes from the
		/// finalizer, which chooses among the hospice, direct deletion, or neither.
		/// </summary>
		internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			global::IFCExtrusionData* ownedObject = m_pOwnedObject;
			if (ownedObject == null)
			{
				return;
			}
			if (disposing)
			{
				// Module1.ppe is called on the object before its 56-byte storage is deleted; the
				// finalizer's delete branch repeats this same order.
				global::Module1.ppe(ownedObject);
				global::Module1.@delete(ownedObject, 56uL);
			}
			else if (global::Module1.qdp() != null)
			{
				// When qdp is non-null, the finalizer does not delete here; it passes the pointer
				// through pod and mni to the hospice.
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				global::Module1.mni(hospice, m_pOwnedObject);
			}
			else if (global::Module1.qdo())
			{
				// Re-reads the field and runs the same ppe-then-delete sequence as the disposing
				// branch.
				ownedObject = m_pOwnedObject;
				if (ownedObject != null)
				{
					global::Module1.ppe(ownedObject);
					global::Module1.@delete(ownedObject, 56uL);
				}
			}
			// Reached on every path past the null check, even when no branch deleted anything, so
			// this wrapper never touches the object again.
			m_pOwnedObject = null;
		}

		protected unsafe global::IFCExtrusionData* getNativeObject()
		{
			return m_pOwnedObject;
		}

		/// <summary>
		/// Returns null once the object has been released, so a pointer taken from here must not be
		/// used after Dispose.
		/// </summary>
		internal unsafe global::IFCExtrusionData* getNativeObjectAsIFCExtrusionData()
		{
			return m_pOwnedObject;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseUnmanagedResources(true);
				return;
			}
			ReleaseUnmanagedResources(false);
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppressing finalization after the release keeps the finalizer from running a
			// second, finalizer-path release on an already-null pointer.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
	/// <summary>
	/// Follows the same ownership pattern for a 48-byte native object, but there is no ppe step
	/// before deletion, and finalization passes the pointer to the hospice through mnl.
	/// </summary>
	internal class IFCExtrusionCalculatorOptionsProxy : IDisposable
	{
		protected unsafe global::CanExportExtrusionInfo* m_pOwnedObject;

		internal unsafe IFCExtrusionCalculatorOptionsProxy(global::CanExportExtrusionInfo* @object)
		{
			m_pOwnedObject = @object;
			if (@object == null)
			{
				FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIfcExtrusionProxy.cpp", 294, "Autodesk::Revit::Proxy::DB::IFC::IFCExtrusionCalculatorOptionsProxy::IFCExtrusionCalculatorOptionsProxy");
				throw new ArgumentNullExceptionProxy(functionId, "object");
			}
		}

		internal unsafe IFCExtrusionCalculatorOptionsProxy(ExporterIFCProxy exporterIFC, IFCExtrusionAxesProxy extrusionAxes, XYZProxy customAxis, double scale)
		{
			// Module1.ljn builds the native object from the exporter, axes, custom axis and scale
			// arguments, and this wrapper owns the result.
			m_pOwnedObject = (global::CanExportExtrusionInfo*)global::Module1.ljn(exporterIFC, extrusionAxes, customAxis, scale);
			GC.KeepAlive(this);
		}

		~IFCExtrusionCalculatorOptionsProxy()
		{
			Dispose(false);
		}

		private void ReleaseOnDispose()
		{
			ReleaseUnmanagedResources(disposing: true);
		}

		private void ReleaseOnFinalize()
		{
			ReleaseUnmanagedResources(disposing: false);
		}

		internal unsafe virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			global::CanExportExtrusionInfo* ownedObject = m_pOwnedObject;
			if (ownedObject == null)
			{
				return;
			}
			if (disposing)
			{
				// Deleted directly with its 48-byte size, with no cleanup call before it, unlike
				// the 56-byte wrapper above.
				global::Module1.@delete(ownedObject, 48uL);
			}
			else if (global::Module1.qdp() != null)
			{
				global::Module1.mnl(global::Module1.pod(global::Module1.qdp()), m_pOwnedObject);
			}
			else if (global::Module1.qdo())
			{
				global::Module1.@delete(m_pOwnedObject, 48uL);
			}
			m_pOwnedObject = null;
		}

		protected unsafe global::CanExportExtrusionInfo* getNativeObject()
		{
			return m_pOwnedObject;
		}

		internal unsafe global::CanExportExtrusionInfo* getNativeObjectAsCanExportExtrusionInfo()
		{
			return m_pOwnedObject;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseUnmanagedResources(true);
				return;
			}
			ReleaseUnmanagedResources(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
