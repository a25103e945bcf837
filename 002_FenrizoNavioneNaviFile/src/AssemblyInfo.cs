using System.Reflection;
using System;
using System.Resources;
using System.Security;
using System.Security.Permissions;

// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyTitle("NaviFile")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("Example Software Co.")]
[assembly: AssemblyProduct("Fenrizo.Navione.NaviFile")]
[assembly: AssemblyCopyright("Copyright © Example Software Co. 2008")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.1.0")]
[assembly: NeutralResourcesLanguage("zh-CN")]
[assembly: SecurityPermission(SecurityAction.RequestMinimum, UnmanagedCode = true)]
