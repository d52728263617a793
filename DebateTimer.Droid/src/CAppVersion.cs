/*
 * Version details are filled once, when the object is constructed, by RefreshDetails. It reads the
 * package version code from the Android PackageManager and splits it into major, minor and
 * revision numbers. Name comes from the executing assembly and Build from the revision of the
 * shared App assembly. If the outer block throws, every property not yet set keeps its earlier
 * value, and IsBeta and IsDebug end up false in every case.
 */
using System;
using System.Reflection;

using Android.App;
using Android.Content.PM;

[assembly: Xamarin.Forms.Dependency(typeof(DebateTimer.Droid.CAppVersion))]
namespace DebateTimer.Droid
{
    // ***************************************************************
    /// <summary>
    /// Implementation to return the Application Version (for the splash screen)
    /// </summary>
    // ***************************************************************
    public class CAppVersion : IAppVersion
    {
        public Guid Id { get; private set; } = Guid.NewGuid();
        public string Name { get; private set; }
        public int VerMajor { get; private set; }
        public int VerMinor { get; private set; }
        public int VerRevision { get; private set; }
        public int Build { get; private set; }
        public bool IsBeta { get; private set; }
        public bool IsDebug { get; private set; }

        public CAppVersion()
        {
            RefreshDetails();
        }

        public void RefreshDetails()
        {
            // ---------------------------------------------------------
            // We want to use the ID from the AssemblyInfoAndroid
            // ---------------------------------------------------------

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                try
                {
                    Guid uuid;
                    String androidID = "{6D9B932F-1A52-4EA1-BD30-859FD9FF835B}"; // <Guid("6D9B932F-1A52-4EA1-BD30-859FD9FF835B")>

                    if (Guid.TryParse(androidID, out uuid))
                    {
                        Id = uuid;
                    }
                }
                catch
                {
                    // If TryParse simply fails, Id keeps the random Guid from its initializer.
                    // Only an exception sets it to Guid.Empty.
                    Id = Guid.Empty;
                }

                // ---------------------------------------------------------
                // Parse the package version code
                // ---------------------------------------------------------
                var context = global::Android.App.Application.Context;
                Android.Content.PM.PackageInfo info = context.PackageManager.GetPackageInfo(context.PackageName, 0);

                int iVersionCode = info.VersionCode;
                string strVersionNumber = info.VersionName;

                // The version code is packed as major in bits 20–31, minor in bits 8–19 and
                // revision in bits 0–7. For example, 0x00201203 gives major 2, minor 0x12 (18) and
                // revision 3.
                VerMajor = (int)(0xFFF00000 & iVersionCode) >> 20;
                VerMinor = (0x000FFF00 & iVersionCode) >> 8;
                VerRevision = (0x000000FF & iVersionCode);

                // ---------------------------------------------------------
                // Parse Assembly Name
                // ---------------------------------------------------------
                AssemblyName assemblyName = assembly.GetName();

                Name = assemblyName.Name;

                try
                {
                    AssemblyName assMainApp = Assembly.GetAssembly(typeof(App)).GetName();
                    // If the App assembly or its version cannot be read, Build becomes -1 while
                    // the other values are kept.
                    Build = assMainApp.Version.Revision;
                }
                catch
                {
                    Build = -1;
                }
            }
            catch { }

            // These are set whether or not the parsing above succeeded.
            IsBeta = false;
            IsDebug = false;
        }
    }
}
