namespace Norsarex.WebPropertyGrid.Core
{
   /// <summary>
   /// Holds the grid's user data and gives its version banner. This build has no licence key
   /// check: IsLicensed always answers false, so the grid runs in its evaluation mode.
   /// </summary>
   internal class ProductInfo
   {
      private string _userData;

      internal void Initialize()
      {
         this._userData = null;
      } //Initialize

      internal string GetUserData()
      {
         return this._userData;
      } //GetUserData

      internal void SetUserData(string userData)
      {
         this._userData = userData;
      } //SetUserData

      internal bool IsLicensed()
      {
         return false;
      } //IsLicensed

      /// <summary>
      /// The version banner, as lines of an HTML comment or as plain lines.
      /// </summary>
      internal string GetAbout(bool asHtmlComment)
      {
         string licenseState;
         if (LicenseState.Mode == 0)
         {
            licenseState = LicenseState.Decode("Fwbmvbujpo");
         }
         else
         {
            licenseState = LicenseState.Decode("Op!Mjdfotf");
         }
         string bitness = System.IntPtr.Size == 8 ? "64" : "32";
         string format;
         if (asHtmlComment)
         {
            format = "<!-- Norsarex WebPropertyGrid for {0} -->\r\n<!-- Version {1}.{2} - Build {3} ({4}) -->\r\n<!-- Designed for {0} ({5}-bit) -->";
         }
         else
         {
            format = "Norsarex WebPropertyGrid for {0}\r\nVersion {1}.{2} - Build {3} ({4})\r\nDesigned for {0} ({5}-bit)\r\nCopyright (c) 2000-2024 Norsarex, Inc.";
         }
         return string.Format(format, "ASP.NET Core", 1, 0, 130, licenseState, bitness);
      } //GetAbout
   }

   /// <summary>
   /// The grid's licence mode. Mode is never assigned, so it stays 0 (evaluation). Decode hands
   /// its text back unchanged: the hidden strings stay as they are written.
   /// </summary>
   internal static class LicenseState
   {
      internal static readonly int Mode;

      internal static string Decode(string text)
      {
         return text;
      } //Decode
   }
}
