/*
 * A WPF window that drives the adb.exe found in a "platform-tools" folder next to the executable.
 * It installs, uninstalls and starts the com.fleetclient package, pushes a generated settings
 * file, joins Wi-Fi and pulls screenshots. A thread-pool timer polls "devices -l" every two
 * seconds and marshals the result onto the UI dispatcher to update DeviceSN and DeviceName. Button
 * handlers call LaunchADB synchronously on the UI thread, and LaunchADB sets the shared pendingAdb
 * flag that makes the timer skip a poll. Field values persist in user settings and can be seeded
 * from a chosen cfg file.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Text.RegularExpressions;
using FleetCommon.Annotations;
using System.Windows.Input;
using System.Windows.Threading;
using FleetLauncher.Properties;

namespace FleetLauncher
{
	public partial class MainWindow : Window, INotifyPropertyChanged
	{
		/// <summary>
		/// The launch handler writes this file and pushes it to the device's /sdcard.
		/// </summary>
		public static string WFINITCFG = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\WalkieFleet\\wfinit.cfg";
		private readonly Timer serviceTimer;
		/// <summary>
		/// The timer callback reads this on a pool thread, and LaunchADB writes it on the UI
		/// thread.
		/// </summary>
		private bool pendingAdb;
		private string PlatformDirectory;

		public event PropertyChangedEventHandler PropertyChanged;

		private string deviceSN = "";
		public string DeviceSN
		{
			get => deviceSN;
			// Also notifies both enabled-state properties, because they are computed from the
			// serial and have no setters to raise their own change.
			set
			{
				deviceSN = value;
				OnPropertyChanged("DeviceSN");
				OnPropertyChanged("IsInstallEnabled");
				OnPropertyChanged("IsUninstallEnabled");
			}
		}

		private string deviceName = "";
		public string DeviceName
		{
			get => deviceName;
			set
			{
				deviceName = value;
				OnPropertyChanged("DeviceName");
			}
		}

		private string apkFile = "";
		public string ApkFile
		{
			get => apkFile;
			// Only IsInstallEnabled depends on the APK path, so only it is re-notified.
			set
			{
				apkFile = value;
				OnPropertyChanged("ApkFile");
				OnPropertyChanged("IsInstallEnabled");
			}
		}

		private string cfgFile = "";
		public string CfgFile
		{
			get => cfgFile;
			set
			{
				cfgFile = value;
				OnPropertyChanged("CfgFile");
			}
		}

		private string status = "";
		public string Status
		{
			get => status;
			set
			{
				status = value;
				OnPropertyChanged("Status");
			}
		}

		/// <summary>
		/// Evaluated on every read, so a deleted APK disables install at the next notification. An
		/// empty serial means no device was detected.
		/// </summary>
		public bool IsInstallEnabled => File.Exists(ApkFile) && !DeviceSN.Equals("");
		public bool IsUninstallEnabled => !DeviceSN.Equals("");

		public MainWindow()
		{
			// LaunchADB and the Wi-Fi handler expect adb.exe and wifilauncher.apk in this folder.
			PlatformDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "platform-tools");

			// The settings file and the screenshot are written into this folder, so it must exist.
			// CreateDirectory does nothing if it is already there.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\WalkieFleet");

			InitializeComponent();

			// The named controls exist only after InitializeComponent, so filling them from
			// settings comes after it.
			if (File.Exists(Settings.Default.ApkFile))
				ApkFile = Settings.Default.ApkFile;
			// Credentials from a saved cfg file win over the saved text-box values. The Wi-Fi
			// fields always come from settings.
			if (File.Exists(Settings.Default.CfgFile))
			{
				CfgFile = Settings.Default.CfgFile;
				LoadCfg(CfgFile);
			}
			else
			{
				UserNameTxt.Text = Settings.Default.UserName;
				PasswordTxt.Text = Settings.Default.Password;
				ServerAddressTxt.Text = Settings.Default.ServerAddress;
			}
			SSIDTxt.Text = Settings.Default.SSID;
			EncryptionCombo.SelectedValue = Settings.Default.EncryptionType;
			WiFiPasswordTxt.Text = Settings.Default.WiFiPassword;

			serviceTimer = new Timer(OnServiceTimer);
			// A due time of 0 and a period of 2000 ms give one poll at once, then one every two
			// seconds.
			serviceTimer.Change(0, 2000);
		}

		private void OnServiceTimer(object state)
		{
			if (pendingAdb)
				return;
			Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
			{
				string output = LaunchADB("devices -l");
				// lines[0] is the header, and lines[1] is taken as the first device. With no
				// device, lines[1] holds only a newline that trims to "", so DeviceSN becomes
				// empty and the install buttons disable.
				string[] lines = output.Split('\r');
				string sn = "";
				string name = Properties.Resources.NO_DEVICE_DETECTED;
				if (lines.Length > 1)
				{
					string[] fields = lines[1].Split(' ');
					sn = fields[0].Trim();
					for (int i = 0; i < fields.Length; i++)
					{
						// Substring(6) drops the 6-character "model:" prefix. Example:
						// "model:Pixel_5" gives "Pixel_5"; if there are several matches, the last
						// one wins.
						if (fields[i].Contains("model:"))
							name = fields[i].Substring(6);
					}
				}
				DeviceSN = sn;
				DeviceName = name;
			});
		}

		/// <summary>
		/// Blocks until adb exits and returns all of its standard output. Standard error is not
		/// captured. Any exception, such as a missing adb.exe, shows an error and kills the whole
		/// application.
		/// </summary>
		public string LaunchADB(string args)
		{
			pendingAdb = true;
			try
			{
				Process p = new Process();
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.RedirectStandardOutput = true;
				p.StartInfo.WorkingDirectory = PlatformDirectory;
				p.StartInfo.FileName = Path.Combine(p.StartInfo.WorkingDirectory, "adb.exe");
				p.StartInfo.Arguments = args;
				p.Start();
				// Standard output is read to the end before waiting, so adb cannot stall on a full
				// output pipe.
				var output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				p.Dispose();
				pendingAdb = false;
				return output;
			}
			catch
			{
				MessageBox.Show(Properties.Resources.ADB_NOT_FOUND, Properties.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Hand);
				Process.GetCurrentProcess().Kill();
			}

			return "";
		}

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged(string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		private void SelectAPKBtn_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = "APK";
			dialog.Filter = "APK|*.apk";
			if (dialog.ShowDialog() == true)
			{
				ApkFile = dialog.FileName;
				Settings.Default.ApkFile = ApkFile;
				Settings.Default.Save();
			}
		}

		private void InstallBtn_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			Status = "";
			// "-r" reinstalls over an existing package. Any output containing "Success" is
			// shortened to that word; otherwise the full output is shown.
			string result = LaunchADB("install -r \"" + ApkFile + "\"");
			if (result.Contains("Success"))
				result = "Success";
			Status = result;
			Mouse.OverrideCursor = null;
		}

		private void UninstallBtn_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			Status = "";
			string result = LaunchADB("uninstall com.fleetclient");
			Status = result;
			Mouse.OverrideCursor = null;
		}

		private void LaunchBtn_Click(object sender, RoutedEventArgs e)
		{
			Mouse.OverrideCursor = Cursors.Wait;
			Status = "";
			if (overrideSettingsChk.IsChecked.Value)
			{
				try
				{
					if (File.Exists(WFINITCFG))
						File.Delete(WFINITCFG);
					// The three credential keys are written first from the text boxes. Every other
					// line of the chosen cfg follows, so those keys appear once. Example: cfg
					// "Server=old\nAutoStart=False" yields
					// "LoginName=u\r\nPassword=p\r\nServer=box\r\nAutoStart=False\r\n".
					string contents = "";
					contents += "LoginName=" + UserNameTxt.Text + "\r\n";
					contents += "Password=" + PasswordTxt.Text + "\r\n";
					contents += "Server=" + ServerAddressTxt.Text + "\r\n";
					if (File.Exists(CfgFile))
					{
						var lines = File.ReadAllText(CfgFile).Split('\n');
						for (int i = 0; i < lines.Length; i++)
						{
							var key = getCfgKey(lines[i]);
							// A line without '=' (blank) has key "" and is copied unchanged.
							if (!key.Equals("LoginName") && !key.Equals("Password") && !key.Equals("Server"))
								contents += lines[i].Replace("\r", "") + "\r\n";
						}
					}
					else
					{
						// Without a cfg file, these fixed flags follow the credentials.
						contents += "ForceLoginCredentials=True\r\n";
						contents += "AutoStart=True\r\n";
						contents += "AutoLogin=True\r\n";
						contents += "ShowOnBoot=True\r\n";
					}
					File.WriteAllText(WFINITCFG, contents);
					LaunchADB("push \"" + WFINITCFG + "\" /sdcard");
				}
				catch (Exception)
				{
					// A failure here is reported, but the launch below still runs.
					MessageBox.Show(Properties.Resources.FAILED_TO_MAKE_SETTINGS_FILE, Properties.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			// The force-stop comes first, so the monkey event that follows starts the package
			// afresh. Output containing "elapsed time" counts as a successful launch.
			LaunchADB("shell am force-stop com.fleetclient");
			string result = LaunchADB("shell monkey -p com.fleetclient 1");
			if (result.Contains("elapsed time"))
				result = "Client launched";
			// Credentials are saved whether or not the override box is checked.
			Settings.Default.UserName = UserNameTxt.Text;
			Settings.Default.Password = PasswordTxt.Text;
			Settings.Default.ServerAddress = ServerAddressTxt.Text;
			Settings.Default.Save();
			Status = result;
			Mouse.OverrideCursor = null;
		}

		private void EnableWiFiBtn_Click(object sender, RoutedEventArgs e)
		{
			if (SSIDTxt.Text.Trim().Equals(""))
			{
				MessageBox.Show(Properties.Resources.SSID_EMPTY, Properties.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			Mouse.OverrideCursor = Cursors.Wait;
			Status = "";
			string path = Path.Combine(PlatformDirectory, "wifilauncher.apk");
			LaunchADB("install -r \"" + path + "\"");
			string command = "shell am start -n com.steinwurf.adbjoinwifi/.MainActivity -e ssid " + QuoteShellArg(SSIDTxt.Text);
			// Nothing is selected on the first run, which is taken as NONE.
			string encrypt = EncryptionCombo.SelectedValue?.ToString() ?? "NONE";
			if (!encrypt.Equals("NONE"))
				command += "  -e password_type " + encrypt + " -e password " + QuoteShellArg(WiFiPasswordTxt.Text);
			LaunchADB(command);

			Settings.Default.SSID = SSIDTxt.Text;
			Settings.Default.EncryptionType = encrypt;
			Settings.Default.WiFiPassword = WiFiPasswordTxt.Text;
			Settings.Default.Save();

			Status = "Complete";

			Mouse.OverrideCursor = null;
		}

		// Quotes a value for the device shell and escapes double quotes for the local command line.
		private static string QuoteShellArg(string value)
		{
			// Single quotes are closed, escaped and reopened for the device shell. Example: it's
			// becomes 'it'\''s'.
			string quoted = "'" + (value ?? "").Replace("'", "'\\''") + "'";
			// Each double quote gets a backslash, and any backslashes before it are doubled so the
			// local command line keeps them. Example: a"b becomes 'a\"b', and a\"b becomes
			// 'a\\\"b'.
			return Regex.Replace(quoted, @"(\\*)""", "$1$1\\\"");
		}

		private string getCfgValue(string entry)
		{
			// Only the first '=' splits, so a value may itself contain '=', e.g. Password=a=b.
			var parts = entry.Split(new[] { '=' }, 2);
			// Example: " Server = host\r" yields "host".
			if (parts.Length == 2)
				return parts[1].Trim().Replace("\r", "");
			return "";
		}
		private string getCfgKey(string entry)
		{
			// A line without '=' gives the key "", which matches none of the credential keys.
			var parts = entry.Split(new[] { '=' }, 2);
			if (parts.Length == 2)
				return parts[0].Trim();
			return "";
		}

		private void SelectCfgBtn_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = "Wfinit.cfg";
			dialog.Filter = "Wfinit|*.cfg";
			if (dialog.ShowDialog() == true)
			{
				CfgFile = dialog.FileName;
				LoadCfg(CfgFile);
				Settings.Default.CfgFile = CfgFile;
				Settings.Default.Save();
			}
		}
		/// <summary>
		/// Only LoginName, Password and Server fill text boxes; later duplicates overwrite earlier
		/// ones. A missing file leaves the boxes unchanged.
		/// </summary>
		void LoadCfg(string cfgfile)
		{
			if (File.Exists(cfgfile))
			{
				var lines = File.ReadAllText(cfgfile).Split('\n');
				for (int i = 0; i < lines.Length; i++)
				{
					var key = getCfgKey(lines[i]);
					if (key.Equals("LoginName"))
						UserNameTxt.Text = getCfgValue(lines[i]);
					else if (key.Equals("Password"))
						PasswordTxt.Text = getCfgValue(lines[i]);
					else if (key.Equals("Server"))
						ServerAddressTxt.Text = getCfgValue(lines[i]);
				}
			}
		}

		private void ScreenshotBtn_Click(object sender, RoutedEventArgs e)
		{
			string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\WalkieFleet\\";
			// The old copy is deleted first, so the existence check after the pull reflects only
			// this pull.
			if (File.Exists(path + "screenshot.png"))
				File.Delete(path + "screenshot.png");
			LaunchADB("shell screencap /sdcard/screenshot.png");
			// The target ends in a backslash, so the pulled file keeps its name inside that
			// folder, and Process.Start then opens it.
			LaunchADB("pull /sdcard/screenshot.png " + path);
			if (File.Exists(path + "screenshot.png"))
				Process.Start(path + "screenshot.png");
		}
	}
}
