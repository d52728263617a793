using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;

namespace Braletia.Tools
{
	/// <summary>
	/// Helpers for debug output.
	/// GetStackFrame walks the stack from its caller and skips every frame whose method name is in
	/// s_listBadStackFunctionNames (async and task plumbing), so the returned frame names the real calling function.
	/// </summary>
	public class Debug
	{
		#region actual debug and trace logging functions
		/// <summary>
		/// Called DebugLog to not conflict with preexisting Debug.Log()
		/// </summary>
		/// <param name="Message"></param>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static void DebugLog(string Message)
		{
			System.Diagnostics.Debug.WriteLine(Message);
		}

		/// <summary>
		///  Get informative cooler function friendly name
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static StackFrame GetStackFrame()
		{
			// Starts at 2 so the walk skips this method and its direct caller, landing on the
			// caller's caller.
			int iStackIter = 2;
			StackFrame stackFrameCalledFrom = null;
			string szStackFrameNameContents = "";
			do
			{
				// Each pass moves one frame further up; false skips file and line info, so only
				// the method is read.
				stackFrameCalledFrom = new StackFrame(iStackIter++, false);
				szStackFrameNameContents = stackFrameCalledFrom.GetMethod().Name.ToString();

			} while (s_listBadStackFunctionNames.Contains(szStackFrameNameContents));

			return stackFrameCalledFrom;
		}

		/// <summary>
		/// Matching is by bare method name, so a real user method named Run or Start is skipped as
		/// well.
		/// </summary>
		public static List<string> s_listBadStackFunctionNames = new List<string>()
		{
			"MoveNext",
			"InvokeMoveNext",
			"RunInternal",
			"Run",
			"Start",
			"InvokeAction",
			"RunCallback",
			"FinishContinuations",
			"FinishStageThree",
			"TrySetResult",
			"SetResult",
			""
		};
		#endregion
	}
}
