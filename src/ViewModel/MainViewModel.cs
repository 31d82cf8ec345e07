/*
 * Serves as the main window's view model. It builds the menu and button commands, restores saved
 * timers while it is being constructed, and sends each command either to the selected
 * TimerViewModel or to every entry in TimerViewManager.Timers. Each timer gets its own TimerView.
 * The number TimerViewManager hands back is stored on the view model and passed back later to
 * hide, show, deactivate or delete that view. Creating, activating, deactivating, hiding, showing
 * and deleting timers all end with DataSaver.SaveData.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MultiTimerZ.Model;
using MultiTimerZ.Utils;
using Newtonsoft.Json;
using NLog;
using System.IO;
using MultiTimerZ.Properties;



namespace MultiTimerZ.ViewModel
{
	public class MainViewModel : ViewModelBase
	{
		#region newishstuff


		#region logging

		/// <summary>
		/// Shared NLog logger for every instance; Load writes its progress, each raw line and any
		/// failure here.
		/// </summary>
		private static Logger _logger = LogManager.GetCurrentClassLogger();

		#endregion

		/// <summary>
		/// The order matters here: all commands and the alarm box exist before Load runs. On a
		/// first run, the two default timers are added only after Load has restored whatever was
		/// saved.
		/// </summary>
		public MainViewModel()
		{
			// Called before any command, view or timer is created.
			Pfoertner.PruefeAusweis();

			#region commands
			//Menu commands
			NewAlarmClockCommand = new RelayCommand(
				() => NewAlarmClock(), () => CanNewAlarmClock());

			

			// The menu's new countdown starts at 0:00:00, unlike the ten-minute countdown created
			// on first run.
			NewCountdownCommand = new RelayCommand(
				() => NewCountdown(0, 0, 0), () => CanNewCountdown());

			// Saving has no wrapper method; the lambda calls DataSaver.SaveData directly.
			SaveCommand = new RelayCommand(
				() => DataSaver.SaveData(), () => CanSave());

			LoadCommand = new RelayCommand(
				() => Load(), () => CanLoad());

			DeactivateCommand = new RelayCommand(
				() => Deactivate(), () => CanDeactivate());

			HideCommand = new RelayCommand(
				() => Hide(), () => CanHide());

			UnhideCommand = new RelayCommand(
				() => Unhide(), () => CanUnhide());

			ToggleVisibilityCommand = new RelayCommand(
				() => ToggleVisibility(), () => CanToggleVisibility());

			ToggleActivityCommand = new RelayCommand(
				() => ToggleActivity(), () => CanToggleActivity());

			ToggleStartStopCommand = new RelayCommand(
				() => ToggleStartStop(), () => CanToggleStartStop());

			ActivateCommand = new RelayCommand(
				() => Activate(), () => CanActivate());


			DeleteCommand = new RelayCommand(
				() => Delete(), () => CanDelete());

			ResetAllCommand = new RelayCommand(
				() => ResetAll(), () => CanResetAll());

			StartAllCommand = new RelayCommand(
				() => StartAll(), () => CanStartAll());

			StopAllCommand = new RelayCommand(
				() => StopAll(), () => CanStopAll());

			SettingsCommand = new RelayCommand(
				() => EditSettings(), () => CanEditSettings());

			UpdateCheckCommand = new RelayCommand(
				() => CheckForUpdates(), () => CanCheckForUpdates());

			AboutCommand = new RelayCommand(
				() => ShowAbout(), () => CanAbout());

			ManualCommand = new RelayCommand(
				() => ShowManual(), () => CanManual());

			ResetTimerCommand = new RelayCommand(
				() => ResetTimer(), () => CanResetTimer());

			StartTimerCommand = new RelayCommand(
				() => StartTimer(), () => CanStartTimer());

			StopTimerCommand = new RelayCommand(
				() => StopTimer(), () => CanStopTimer());

			OnExitCommand = new RelayCommand(
				() => ExitProgram(), () => CanExitProgram());

			// Typed with CancelEventArgs so the handler can set Cancel and keep the window open.
			OnClosingCommand = new RelayCommand<CancelEventArgs>(OnClosingCommandExecuted);

			// One AlarmboxView is created here and stored in AlarmboxManager before any timer is
			// loaded.
			AlarmboxManager.AlarmBox = new MultiTimerZ.View.AlarmboxView();
			#endregion

			Load();
			// For example, NewCountdown(0, 10, 0) gives a countdown with hours 0, minutes 10,
			// seconds 0.
			if (Globals.FirstRun)
			{
				NewAlarmClock();
				NewCountdown(0, 10, 0);
			}
	
		}

		#region commandStuff

		#region checkForUpdates

		private bool CanCheckForUpdates() { return true; }

		private void CheckForUpdates()
		{
			// Resolved against the application's base directory rather than the working directory.
			string updaterLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"MultiTimerZ_updater.exe");
			// Close only releases this Process object's resources; it does not wait for the
			// updater or end it.
			System.Diagnostics.Process.Start(updaterLocation, "/checknow").Close();
		}
		#endregion

		#region exit
		
		private bool CanExitProgram() { return true; }

		private void ExitProgram()
		{
			// The flag is recorded before the shared shutdown path runs.
			_exitViaMenu = true;
			ExitApplication();
		}

		#endregion

		#region stuffthatwasinsideintelliview

		#region toggleStartStop

		private bool CanToggleStartStop(){ return true;	}

		/// <summary>
		/// Its can-execute always returns true, so the null check lives here. Starting goes through
		/// StartTimer, which also activates an inactive timer.
		/// </summary>
		private void ToggleStartStop()
		{
			if (SelectedItem == null) return;
			if (SelectedItem.CurrentMultiTimer.IsRunning)
				StopTimer();
			else
				StartTimer();
		}

		#endregion

		#endregion

		#region windows

		#region about

		private bool CanAbout() { return true; }

		private bool CanManual() { return true; }

		/// <summary>
		/// A new AboutView is created on every call and kept in AboutViewManager; ShowDialog blocks
		/// until the dialog closes.
		/// </summary>
		private void ShowAbout()
		{
			AboutViewManager.About = new MultiTimerZ.View.AboutView();
			AboutViewModel avm = new AboutViewModel();
			AboutViewManager.About.DataContext = avm;
			AboutViewManager.About.ShowDialog();
		}

		#endregion

		#region manual

		private void ShowManual()
		{
			// The help folder is resolved against the current working directory.
			string helpFileFolder = Path.Combine(Directory.GetCurrentDirectory(), "Helpfiles");

			var uri = new Uri(string.Format("file:///{0}/MultiTimerZManual.html", helpFileFolder));
			// The file URI string goes to Process.Start, so the system's associated handler opens
			// the manual.
			System.Diagnostics.Process.Start(uri.ToString());
		}

		#endregion

		#endregion
		#region timer

		#region StopTimer

		/// <summary>
		/// Returns false with no selection and otherwise only while the timer runs, so this and
		/// CanStartTimer are never both true for the same timer.
		/// </summary>
		private bool CanStopTimer()
		{
			if (SelectedItem == null)
				return false;
			return SelectedItem.CurrentMultiTimer.IsRunning;
		}

		private void StopTimer()
		{
			SelectedItem.CurrentMultiTimer.Stop();
		}

		#endregion

		#region StartTimer

		private bool CanStartTimer()
		{
			if (SelectedItem == null)
				return false;
			return !SelectedItem.CurrentMultiTimer.IsRunning;
		}

		/// <summary>
		/// Expects SelectedItem to be non-null, which CanStartTimer and ToggleStartStop both
		/// ensure. Activate gives the timer a view and saves before Start is called.
		/// </summary>
		private void StartTimer()
		{
			//important to check first before the timer is started
			if (!SelectedItem.CurrentMultiTimer.Active)
				Activate();
			SelectedItem.CurrentMultiTimer.Start();
		}

		#endregion

		#region ResetTimer

		/// <summary>
		/// Reset is allowed for any selection, whether the timer is running, stopped, active or
		/// inactive.
		/// </summary>
		private bool CanResetTimer()
		{
			if (SelectedItem == null)
				return false;
			return true;
		}

		private void ResetTimer()
		{
			SelectedItem.CurrentMultiTimer.Reset();
		}

		#endregion

		#endregion

		#region settings

		#region editSettings

		private bool CanEditSettings(){return true;}

		private void EditSettings()
		{
			// Same pattern as ShowAbout: a fresh modal window with its own view model each time.
			SettingsViewManager.Settings = new MultiTimerZ.View.SettingsView();
			SettingsViewModel svm = new SettingsViewModel();
			SettingsViewManager.Settings.DataContext = svm;
			SettingsViewManager.Settings.ShowDialog();
		}

		#endregion

		#endregion

		#region all

		#region StartAll

		private bool CanStartAll()
		{
			return true;
		}

		/// <summary>
		/// Inactive timers are skipped, so StartAll and StopAll only touch timers that have a view.
		/// </summary>
		private void StartAll()
		{
			foreach (TimerViewModel tvm in TimerViewManager.Timers)
			{
				if (tvm.CurrentMultiTimer.Active)
					tvm.CurrentMultiTimer.Start();
			}
		}

		#endregion

		#region StopAll

		private bool CanStopAll()
		{
			return true;
		}

		private void StopAll()
		{
			foreach (TimerViewModel tvm in TimerViewManager.Timers)
			{
				if (tvm.CurrentMultiTimer.Active)
					tvm.CurrentMultiTimer.Stop();
			}
		}

		#endregion

		#region ResetAll

		private bool CanResetAll(){ return true; }

		/// <summary>
		/// Unlike StartAll and StopAll, this resets every timer, active or not.
		/// </summary>
		private void ResetAll()
		{
			foreach (TimerViewModel tvm in TimerViewManager.Timers)
			{
				tvm.CurrentMultiTimer.Reset();
			}
		}

		#endregion

		#endregion

		#region intelliView

		#region deactivate

		private bool CanDeactivate()
		{
			if (SelectedItem == null) return false;
			return SelectedItem.CurrentMultiTimer.Active;
		}

		/// <summary>
		/// Unhide runs first, so the hidden state is cleared (and saved) before the timer is
		/// deactivated; SaveData therefore runs twice.
		/// </summary>
		private void Deactivate()
		{
			Unhide();
			SelectedItem.CurrentMultiTimer.Deactivate();
			TimerViewManager.DeactivateTimerview(SelectedItem.TimerViewNumber);
			DataSaver.SaveData();
		}

		#endregion

		#region CanDelete

		private bool CanDelete()
		{
			if (SelectedItem == null)
				return false;
			return true;
		}

		/// <summary>
		/// The timer is stopped before removal. Active timers are removed by their view number,
		/// inactive ones by passing the view model itself.
		/// </summary>
		private void Delete()
		{

			SelectedItem.CurrentMultiTimer.Stop();
			if (SelectedItem.CurrentMultiTimer.Active)
				TimerViewManager.DeleteTimer(SelectedItem.TimerViewNumber);
			else
				TimerViewManager.DeleteInactiveTimer(SelectedItem);
			DataSaver.SaveData();
		}

		#endregion

		#region CanActivate

		private bool CanActivate()
		{
			if (SelectedItem == null)
				return false;
			return !SelectedItem.CurrentMultiTimer.Active;
		}

		/// <summary>
		/// The timer's model is activated first, then a new TimerView bound to SelectedItem is
		/// registered. The number ActivateTimerView returns replaces the old TimerViewNumber before
		/// saving.
		/// </summary>
		private void Activate()
		{
			SelectedItem.CurrentMultiTimer.Activate();
			MultiTimerZ.View.TimerView tv = new MultiTimerZ.View.TimerView();
			TimerViewModel tvm = SelectedItem;
			tv.DataContext = tvm;
			tvm.TimerViewNumber = TimerViewManager.ActivateTimerView(tv);
			DataSaver.SaveData();
		}
		#endregion

		#region hideUnhideToggleVisibilityUnhideAllHideAll

		#region hideCommands
		/// <summary>
		/// Only active, visible timers can be hidden; CanUnhide mirrors this with Hidden. A
		/// Collapsed timer would disable both.
		/// </summary>
		private bool CanHide()
		{
			if (SelectedItem == null)
				return false;
			return SelectedItem.Visibility == Visibility.Visible && SelectedItem.CurrentMultiTimer.Active;
		}

		private bool CanUnhide()
		{
			if (SelectedItem == null)
				return false;
			return SelectedItem.Visibility == Visibility.Hidden && SelectedItem.CurrentMultiTimer.Active;
		}

		private bool CanToggleVisibility()
		{
			if (SelectedItem == null) return false;
			return SelectedItem.CurrentMultiTimer.Active;
		}

		private bool CanToggleActivity() 
		{
			return true;
		}
		#endregion
		#region hideCommands

		private void Hide()
		{
			SelectedItem.CurrentMultiTimer.Hide();
			TimerViewManager.HideTimerview(SelectedItem.TimerViewNumber);
			DataSaver.SaveData();
		}
		private void Unhide()
		{
			SelectedItem.CurrentMultiTimer.Show();
			TimerViewManager.ShowTimerview(SelectedItem.TimerViewNumber);
			DataSaver.SaveData();
		}

		/// <summary>
		/// Any state other than Hidden, including Collapsed, leads to Hide.
		/// </summary>
		private void ToggleVisibility()
		{
			if (SelectedItem == null) return;
			if (SelectedItem.Visibility == Visibility.Hidden)
				Unhide();
			else
				Hide();
		}

		/// <summary>
		/// CanToggleActivity always returns true, so the null check is done here.
		/// </summary>
		private void ToggleActivity()
		{
			if (SelectedItem == null) return;
			if (SelectedItem.CurrentMultiTimer.Active)
				Deactivate();
			else
				Activate();
		}
		#endregion

		#endregion

		#endregion

		#region load

		private bool CanLoad(){ return true; }
		/// <summary>
		/// Reads %AppData%\MultiTimerZ\timers.dat one line at a time, each line holding one JSON
		/// SaveableObject, and builds a registered TimerView per line. Any exception ends the loop:
		/// timers already added stay, and the error is logged and shown in a message box.
		/// </summary>
		private void Load()
		{
			try
			{
				// The upgrade runs only while CallUpgradeSettings is true; the flag is cleared and
				// saved right away so later starts skip it.
				if (Settings.Default.CallUpgradeSettings)
				{
					Settings.Default.Upgrade();
					Settings.Default.CallUpgradeSettings = false;
					Settings.Default.Save();
				}
				string Location = Path.Combine(Environment.GetFolderPath
				(Environment.SpecialFolder.ApplicationData), @"MultiTimerZ\timers.dat");

				_logger.Info("Loading timers.dat.");

				// A missing file is not an error: nothing is loaded and the window size below is
				// never applied.
				if (!File.Exists(Location))
				{
					_logger.Warn("File timers.dat not found.");
					return;
				}
				var lines = File.ReadAllLines(Location);
				_logger.Info("Timers.dat loaded.");
				_logger.Info("Lines: " + lines.Length);
				foreach (var line in lines)
				{
					_logger.Debug(line);
					// A line that deserializes to null makes the next access to so.Timer throw,
					// which ends the loop in the catch block below.
					MultiTimerZ.Model.SaveableObject so = JsonConvert.DeserializeObject<SaveableObject>(line, new MultiTimerCreationConverter());
					MultiTimerZ.View.TimerView tv = new MultiTimerZ.View.TimerView();
					TimerViewModel tvm = new TimerViewModel(so.Timer);
					tvm.BackgroundColor = so.BackgroundColor;
					tv.DataContext = tvm;
					// The view is registered before position and visibility are copied from the
					// saved object.
					tvm.TimerViewNumber = TimerViewManager.AddTimerview(tv);
					tvm.Left = so.Left;
					tvm.Top = so.Top;
					tvm.Visibility = so.Visibility;
					// Reset runs before the start check, so with both settings on, active timers
					// start from their reset values.
					if (Settings.Default.ResetAtStartup)
						tvm.CurrentMultiTimer.Reset();

					if (Settings.Default.RunAtStartup)
					{
						if (tvm.CurrentMultiTimer.Active == true)
						{
							tvm.CurrentMultiTimer.Start();
						}
					}
					// Inactive timers are still registered through AddTimerview and get a number,
					// then are deactivated.
					if (!(so.Timer.Active))
						TimerViewManager.DeactivateTimerview(tvm.TimerViewNumber);
					_logger.Trace(tvm.CurrentMultiTimer.Name);
					// This runs once per loaded line and gives the same result each time; with an
					// empty file it never runs.
					if (Settings.Default.MainWindowMaximized == true)
					{
						Application.Current.MainWindow.WindowState = WindowState.Maximized;
					}
					else
					{
						Application.Current.MainWindow.Height = Settings.Default.MainWindowHeight;
						Application.Current.MainWindow.Width = Settings.Default.MainWindowWidth;
					}
					// If the stored height is below 50 (for example 0), the window falls back to
					// 320 by 770.
					if (Application.Current.MainWindow.Height < 50)
					{
						Application.Current.MainWindow.Height = 320;
						Application.Current.MainWindow.Width = 770;
					}

				}
			}
			catch (Exception e)
			{
				_logger.Error("Error loading Timers.dat: " + e);
				MessageBox.Show(e.ToString());
			}
		}

		#endregion


		#region save

		private bool CanSave()
		{
			return true;
		}

		#endregion

		public override void Cleanup()
		{
		}

		/// <summary>
		/// With CloseToTray on, closing is cancelled and the window is minimized instead. The
		/// timers running at that moment are collected first and have Start called again, and
		/// window settings are saved.
		/// </summary>
		private void OnClosingCommandExecuted(CancelEventArgs cancelEventArgs)
		{
			if (Settings.Default.CloseToTray)
			{
				// ToList captures the running timers before anything else changes.
				var runningTimers = TimerViewManager.Timers.Where(timer => timer.CurrentMultiTimer.IsRunning).Select(timer => timer.CurrentMultiTimer).ToList();
				cancelEventArgs.Cancel = true;
				foreach (MultiTimer mt in runningTimers)
				{
					mt.Start();
				}
				ApplicationShutdown.SaveWindowSettings();
				Application.Current.MainWindow.WindowState = System.Windows.WindowState.Minimized;
			}
			else
			{
				// Without CloseToTray, closing the window ends the program the way the Exit menu
				// does, window settings included.
				ExitApplication();
			}
		}

		/// <summary>
		/// Shared by the Exit menu and by closing without CloseToTray; window settings are saved
		/// before shutdown starts.
		/// </summary>
		private void ExitApplication()
		{
			ApplicationShutdown.SaveWindowSettings();
			ApplicationShutdown.Shutdown();

		}

		#region commandsandothers

		#region newpublicstuff

		public RelayCommand NewCountdownCommand { get; private set; }
		public RelayCommand NewAlarmClockCommand { get; private set; }
		public RelayCommand SaveCommand { get; private set; }
		public RelayCommand LoadCommand { get; private set; }
		public RelayCommand<CancelEventArgs> OnClosingCommand { get; set; }
		public RelayCommand OnExitCommand { get; set; }
		public RelayCommand StartTimerCommand { get; set; }
		public RelayCommand StopTimerCommand { get; set; }
		public RelayCommand ResetTimerCommand { get; set; }
		public RelayCommand ActivateCommand { get; set; }
		public RelayCommand DeactivateCommand { get; set; }
		public RelayCommand DeleteCommand { get; set; }
		public RelayCommand HideCommand { get; set; }
		public RelayCommand UnhideCommand { get; set; }
		public RelayCommand ResetAllCommand { get; set; }
		public RelayCommand StartAllCommand { get; set; }
		public RelayCommand StopAllCommand { get; set; }
		public RelayCommand SettingsCommand { get; set; }
		public RelayCommand UpdateCheckCommand { get; set; }
		public RelayCommand AboutCommand { get; set; }
		public RelayCommand ManualCommand { get; set; }

		public RelayCommand ToggleVisibilityCommand { get; set; }
		public RelayCommand ToggleActivityCommand { get; set; }
		public RelayCommand ToggleStartStopCommand { get; set; }


		private bool _exitViaMenu = false;

		#endregion
		


		#region nontimers

		#region newtimerstuff
		
		/// <summary>
		/// Targets the current hour and minute with seconds set to 0; for example, at 14:37:52 the
		/// target becomes 14:37:00. The view is registered through AddTimerview and the result is
		/// saved.
		/// </summary>
		private void NewAlarmClock()
		{
			MultiTimerZ.Model.AlarmClock ac = new MultiTimerZ.Model.AlarmClock();
			ac.TargetValueHours = System.DateTime.Now.Hour;
			ac.TargetValueMinutes = System.DateTime.Now.Minute;
			ac.TargetValueSeconds = 0;
			ac.Name = "Alarm clock";
			MultiTimerZ.View.TimerView tv = new MultiTimerZ.View.TimerView();
			TimerViewModel tvm = new TimerViewModel(ac);
			tv.DataContext = tvm;
			tvm.TimerViewNumber = TimerViewManager.AddTimerview(tv);
			DataSaver.SaveData();
		}

		public bool CanNewAlarmClock()
		{
			return true;
		}

		private void NewCountdown(int hours = 0, int minutes = 0, int seconds = 0)
		{
			MultiTimerZ.Model.CountdownTimer ct = new MultiTimerZ.Model.CountdownTimer();
			ct.TargetValueHours = hours;
			ct.TargetValueMinutes = minutes;
			ct.TargetValueSeconds = seconds;
			ct.Name = "Countdown";
			MultiTimerZ.View.TimerView tv = new MultiTimerZ.View.TimerView();
			TimerViewModel tvm = new TimerViewModel(ct);
			tv.DataContext = tvm;
			tvm.TimerViewNumber = TimerViewManager.AddTimerview(tv);
			DataSaver.SaveData();
		}

		public bool CanNewCountdown()
		{
			return true;
		}
		#endregion
		/// <summary>
		/// Exposes TimerViewManager's collection itself for binding, not a copy.
		/// </summary>
		public ObservableCollection<TimerViewModel> TimerList
		{
			get
			{
				return TimerViewManager.Timers;
			}
		}

		private bool _resetAtStartup;
		/// <summary>
		/// The getter re-reads the stored setting each time, overwriting the field. The setter
		/// raises PropertyChanged only when the value changes, but writes and saves the setting on
		/// every call.
		/// </summary>
		public bool ResetAtStartup
		{
			get
			{
				_resetAtStartup = Settings.Default.ResetAtStartup;
				return _resetAtStartup;
			}
			set
			{
				Set(() => ResetAtStartup, ref _resetAtStartup, value);
				Settings.Default.ResetAtStartup = _resetAtStartup;
				Settings.Default.Save();
			}
		}

		private bool _runAtStartup;
		/// <summary>
		/// Same pattern as ResetAtStartup, backed by Settings.Default.RunAtStartup.
		/// </summary>
		public bool RunAtStartup
		{
			get
			{
				_runAtStartup = Settings.Default.RunAtStartup;
				return _runAtStartup;
			}
			set
			{
				Set(() => RunAtStartup, ref _runAtStartup, value);
				Settings.Default.RunAtStartup = _runAtStartup;
				Settings.Default.Save();
			}
		}

		private TimerViewModel _selectedItem;

		/// <summary>
		/// The target of every per-timer command; null means nothing is selected.
		/// </summary>
		public TimerViewModel SelectedItem
		{
			get
			{
				return _selectedItem;
			}
			set
			{
				Set(() => SelectedItem, ref _selectedItem, value);
			}
		}




		#endregion
		#endregion
		#endregion
		#endregion

		#region original

		private readonly IDataService _dataService;
		


		/// <summary>
		/// The <see cref="WelcomeTitle" /> property's name.
		/// </summary>
		public const string WelcomeTitlePropertyName = "WelcomeTitle";

		private string _welcomeTitle = string.Empty;

		/// <summary>
		/// Gets the WelcomeTitle property.
		/// Changes to that property's value raise the PropertyChanged event. 
		/// </summary>
		public string WelcomeTitle
		{
			get
			{
				return _welcomeTitle;
			}

			set
			{
				// Equal values return early, so no PropertyChanged is raised for them.
				if (_welcomeTitle == value)
				{
					return;
				}

				_welcomeTitle = value;
				RaisePropertyChanged(WelcomeTitlePropertyName);
			}
		}



		#endregion


	}
}
