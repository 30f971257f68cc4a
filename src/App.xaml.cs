using System.Windows;

namespace FleetLauncher
{
	public partial class App : Application
	{
	}
}
