namespace DebateTimer
{
   #region class: IAppVersion

   /// <summary>
   /// Interface that every platform must implement. 
   /// </summary>
   public interface IAppVersion
   {
      System.Guid     Id            { get; }
      string          Name          { get; } 
      int             VerMajor      { get; } 
      int             VerMinor      { get; } 
      int             VerRevision   { get; } 
      int             Build         { get; } 
      bool            IsBeta        { get; } 
      bool            IsDebug       { get; }
   }

   #endregion



   #region class: IBaseUrl

   public enum eBaseUrlLocation
   {
      Unknown = 0,
      Help,
   }


   /// <summary>
   /// Each platform supplies its own file locations, so shared code asks by location rather than
   /// building paths.
   /// </summary>
   public interface IBaseUrl
   {
      /// <summary>
      /// Unknown is zero, so an unset location is distinct from Help.
      /// </summary>
      string  Get(eBaseUrlLocation myLocation);

      /// <summary>
      /// ONLY USED BY UWP. SINCE UWP DOESN'T USE BASEURL CORRECTLY.
      /// </summary>
      string  GetTextFileContent(string myPath);
   }

   #endregion
}
