// The Resource class that a Xamarin.Android build generates from Resources/ (only the ids the code uses).
namespace DebateTimer.Droid
{
	public partial class Resource
	{
		public partial class Layout
		{
			public const int Tabbar = 0x7f0b0000;
			public const int Toolbar = 0x7f0b0001;
		}

		public partial class Style
		{
			public const int MainTheme = 0x7f0f0000;
		}
	}
}
