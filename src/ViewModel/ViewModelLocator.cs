/*
 * Wires the MVVM Light container: the static constructor points CommonServiceLocator at
 * SimpleIoc.Default and registers the data service and view models once, before any property can
 * be read. Each property then resolves its view model from the container, and SimpleIoc hands back
 * the same cached default instance on every call, so views that share this locator share view
 * models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using MultiTimerZ.Design;
using MultiTimerZ.Model;

namespace MultiTimerZ.ViewModel
{
    
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // The designer gets DesignDataService, while a running program gets DataService behind
            // IDataService.
            if (ViewModelBase.IsInDesignModeStatic)
            {
                SimpleIoc.Default.Register<IDataService, DesignDataService>();
            }
            else
            {
                SimpleIoc.Default.Register<IDataService, DataService>();
            }
            
            // View Models

            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<TimerViewModel>();
            SimpleIoc.Default.Register<AlarmboxViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel>();
            SimpleIoc.Default.Register<AboutViewModel>();

        }
        
        public MainViewModel Main
        {
            get
            {
                // This instance is created on the first read and reused after that.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public AlarmboxViewModel AlarmBox
        {
            get
            {
                return ServiceLocator.Current.GetInstance<AlarmboxViewModel>();
            }
        }

        public TimerViewModel TimerViewModel
        {
            get
            {
                return ServiceLocator.Current.GetInstance<TimerViewModel>();
            }
        }

        public SettingsViewModel MTSettings
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SettingsViewModel>();
            }
        }

        public AboutViewModel About
        {
            get
            {
                return ServiceLocator.Current.GetInstance<AboutViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
