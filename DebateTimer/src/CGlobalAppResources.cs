using Xamarin.Forms;

namespace DebateTimer
{
  // this is the cheezy way of doing this, but it works in real life

  public class CGlobalAppResources
  {
    public static object MainActivity  { get; set; }
    public static INavigation NavigationRoot { get; set; }
    public static Page MainPage { get; set; }

    //--------------------------------------------
    public static void RunOnUIThread ( System.Action myAction )
    {
      Device.BeginInvokeOnMainThread ( myAction );
    }

    //--------------------------------------
    public static System.Threading.Tasks.Task<object> RunOnUIThread ( System.Func<object,System.Threading.Tasks.Task<object>> myFunction, object myObject )
    {
      // The returned task completes only after myFunction has run on a pool thread started from
      // the UI thread; if myFunction throws, the task faults with its exception.
      System.Threading.Tasks.TaskCompletionSource<object> tcs = new System.Threading.Tasks.TaskCompletionSource<object>();
      Device.BeginInvokeOnMainThread ( async () =>
      {
        try
        {
          tcs.SetResult ( await System.Threading.Tasks.Task.Run ( () => myFunction ( myObject ) ) );
        }
        catch ( System.Exception ex )
        {
          tcs.SetException ( ex );
        }
      } );

      return tcs.Task;
    }

    //------------------------------------------------
    public static void RunOnUIThread ( System.Action<object> myAction, object myParameter )
    {
      // Queued on the main thread; the call returns before myAction runs.
      Device.BeginInvokeOnMainThread ( () =>
      {
        myAction ( myParameter );
      } );
    }
  }
}
