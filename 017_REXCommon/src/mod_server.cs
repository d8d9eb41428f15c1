/*
 * Forwards calls to a REX.Application COM server through a late-bound COMObject wrapper. Every
 * public member first calls Create, which builds the wrapper on demand. If the class cannot be
 * instantiated, Create runs REX.exe /regserver from the engine folder, waits for it to exit and
 * tries once more. While the server is still unavailable, members return null, false, -1 or
 * nothing instead of invoking it. REXApplicationServer2015 overrides only Create, targeting
 * another class ID and a REX.exe under the 2015 engine path.
 */
namespace REX.Common
{
	using System;
	using System.Diagnostics;
	using System.Windows.Forms;

	using Autodesk.REX;
	using Autodesk.REX.Framework;

	public class REXApplicationServer
	{
		// MEMBER VARIABLES
		// ================
		protected COMObject AREXAppRef = null;

		// MEMBER METHODS
		// ==============
		public object Connect( string Name )
		{
			return Connect( Name, "", 600 * 1000 );
		}

		public object Connect( string Name, string Arguments )
		{
			return Connect( Name, Arguments, 600 * 1000 );
		}
		
		/// <summary>
		/// Arguments are packed in the order the server's Connect takes them: name, arguments, wait
		/// time. The server's return value is passed back unconverted.
		/// </summary>
		public object Connect( string Name, string Arguments, long WaitTime )
		{
			if( !Create() ) return null;	

			object[] OnArg = new object[3];
			OnArg[0]	    = Name;
			OnArg[1]	    = Arguments;
			OnArg[2]	    = WaitTime;
			return AREXAppRef.Invoke( "Connect", OnArg );
		}

		public bool RegisterCOMObject( string Name, object Obj )
		{
			if( !Create() ) return false;	

			object[] OnArg = new object[2];
			OnArg[0]		= Name;
			OnArg[1]		= Obj;
			// The server's result is cast directly to bool, so a non-boolean result throws
			// InvalidCastException here.
			return (bool)AREXAppRef.Invoke( "RegisterObject", OnArg );
		}

		public void UnRegisterCOMObject( string Name )
		{
			if( !Create() ) return;	

			object[] OnArg = new object[1];
			OnArg[0]		= Name;
			AREXAppRef.Invoke( "UnRegisterObject", OnArg );
		}		

		public object GetObject( string Name )
		{
			if( !Create() ) return null;	

			object[] OnArg = new object[1];
			OnArg[0]		= Name;
			return AREXAppRef.Invoke( "GetObject", OnArg );
		}

		public object WaitForObject( string Name, long WaitTime )
		{
			if( !Create() ) return null;	

			object[] OnArg = new object[2];
			OnArg[0]		= Name;
			OnArg[1]		= WaitTime;
			return AREXAppRef.Invoke( "WaitForObject", OnArg );
		}

		public void BreakWaiting()
		{
			if( !Create() ) return;	
			Connect( "break" );
		}

		public int Language
		{
			get	
			{ 
				// -1 signals that the server could not be created; otherwise the server's Language
				// value is cast to int.
				if( !Create() ) return -1;	
				return (int)AREXAppRef.Get( "Language" );
			}
			set
			{ 
				if( !Create() ) return;	
				AREXAppRef.Put( "Language", value );
			}	
		}

		public void ReleaseApplication()
		{
			if( !Create() ) return;
			AREXAppRef.Invoke( "ReleaseApplication" );
		}

		// COM Objects
		public object CreateServerObjectByCLSID( string ClassID )
		{
			if( !Create() ) return null;
			// Braces are added only when the ID does not already start with "{": "ABC" becomes
			// "{ABC}" and "{ABC}" is passed unchanged. A null ClassID throws on StartsWith.
			if( !ClassID.StartsWith("{")) ClassID = "{" + ClassID + "}";
			
			object[] OnArg = new object[1];
			OnArg[0]		= ClassID;
			return AREXAppRef.Invoke( "CreateServerObjectByCLSID", OnArg );
		}

		public object CreateServerObjectByProgID( string ProgID )
		{
			if( !Create() ) return null;
			object[] OnArg = new object[1];
			OnArg[0]		= ProgID;
			return AREXAppRef.Invoke( "CreateServerObjectByProgID", OnArg );
		}

		public object CreateObjectByCLSID( string ClassID )
		{
			if( !Create() ) return null;
			if( !ClassID.StartsWith("{")) ClassID = "{" + ClassID + "}";
			
			object[] OnArg = new object[1];
			OnArg[0]		= ClassID;
			return AREXAppRef.Invoke( "CreateObjectByCLSID", OnArg );
		}

		public object CreateObjectByProgID( string ProgID )
		{
			if( !Create() ) return null;
			object[] OnArg = new object[1];
			OnArg[0]		= ProgID;
			return AREXAppRef.Invoke( "CreateObjectByProgID", OnArg );
		}

		// INTERNAL MEMBER METHODS
		// =======================
		protected virtual bool Create()
		{
			// The wrapper is rebuilt whenever it or its underlying object is missing, so a failed
			// earlier attempt is retried on the next call.
			if( (AREXAppRef == null) || (AREXAppRef.Object == null) )
			{
        AREXAppRef = new COMObject();
				// If creation fails, REX.exe is run with /regserver and waited for before one more
				// attempt. A second failure is logged under Engine and not retried in this call.
				if( !AREXAppRef.CreateClassId("{6ABAD803-7346-4A0F-B7A9-320B103C3DF8}") )
				{
          string ApplicationPath = System.IO.Path.Combine(new REXEnvironment(REXConst.ENG_DedicatedVersionName).GetPath(REXEnvironment.PathType.Engine), @"REX.exe");
          using( System.Diagnostics.Process Proc = System.Diagnostics.Process.Start(ApplicationPath, @"/regserver") )
            Proc.WaitForExit();
          if( !AREXAppRef.CreateClassId("{6ABAD803-7346-4A0F-B7A9-320B103C3DF8}") )
          {
            REXLogger.Set("Engine");
            REXLogger.Log(REXLogger.Level.Error,"Can't create REX.Application COM server!");	
          }
				}
			}
			// Success is judged only by whether the wrapper now holds an object.
			return (AREXAppRef.Object != null);
		}
	}

	public class REXApplicationServer2015 : REXApplicationServer
	{
		// INTERNAL MEMBER METHODS
		// =======================
		protected override bool Create()
		{
			if( (AREXAppRef == null) || (AREXAppRef.Object == null) )
			{
				AREXAppRef = new COMObject();
				if (!AREXAppRef.CreateClassId("{BAB78A1C-56DF-430E-A3EF-E31C887F175E}"))
				{
					// The path is built for version 2015, and any occurrence of the dedicated
					// version name in it is also replaced by "2015", so REX.exe comes from the
					// 2015 engine folder.
					string ApplicationPath = System.IO.Path.Combine(new REXEnvironment("2015").GetPath(REXEnvironment.PathType.Engine).Replace(REXConst.ENG_DedicatedVersionName, "2015"), @"REX.exe");
					using (Process Proc = System.Diagnostics.Process.Start(ApplicationPath, @"/regserver"))
						Proc.WaitForExit();
					if (!AREXAppRef.CreateClassId("{BAB78A1C-56DF-430E-A3EF-E31C887F175E}"))
					{
						REXLogger.Set("Engine");
						REXLogger.Log(REXLogger.Level.Error, "Can't create REX.Application COM server!");
					}
				}
			}
			return (AREXAppRef.Object != null);
		}
	}
}
