/*
 * Tests the tray UI's view models, some against the updater service run by ServiceFixture and some
 * on their own. The settings tests read SettingData from the service, change it through a view
 * model, save it back and poll until a reload shows the change. The status tests feed service
 * status events straight to InfoStatusVm and check the flags and messages its bindings read. The
 * fixture is shared by every test in the class and the assembly runs its tests one at a time, so
 * settings saved by one test are still there for the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Contract;
using UpdaterClientUI.Infra;
using UpdaterClientUI.ViewModels;
using UpdaterServiceSetting;
using Xunit;

namespace UpdaterClientUI.Tests
{
    public class ViewModelTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture _service;

        public ViewModelTests(ServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void InfoStatusShowsTheRegisteredApplicationAndTheUpdateTheServiceFound()
        {
            // With manual updates the service only checks the update server on registration, and
            // the tray shows what it found.
            SettingData settings = _service.Ui.GetDataSetting();
            settings.ScheduleInfo.Mode = ScheduleMode.Manual;
            _service.Ui.SaveUiData(settings);
            Assert.True(_service.RegisterApplication());

            // Polls until the service has recorded an available version for this application, and
            // the status view model is built from that snapshot.
            SettingData data = ServiceFixture.WaitFor(() => _service.Ui.GetDataSetting(),
                d => d.InfoCollectionList.Any(c => c.AppId == _service.AppId && c.AvailableVersion != null));
            var status = new InfoStatusVm(data.InfoCollectionList);

            VersionInfoVm app = status.TreeListCollection.Single(c => c.AppId == _service.AppId);
            Assert.Equal("DesignXpert", app.Name);
            Assert.Equal("1.0.0.0", app.CurrentVersion);
            Assert.StartsWith("2.0.0.0", app.AvailableVersion);
            Assert.Equal(VersionInfoVm.UPDATE_AVAILABLE, app.Status);
        }

        [Fact]
        public void TheScheduleSavedToTheServiceIsWhatTheNextLoadShows()
        {
            SettingData data = _service.Ui.GetDataSetting();
            // A view model made from the loaded schedule starts unchanged, and setting its mode,
            // day and time makes HasChanged true.
            var scheduler = new SchedulerVm(data.ScheduleInfo);
            Assert.False(scheduler.HasChanged);

            scheduler.Mode = ScheduleMode.Schedule;
            scheduler.WeeklyDay = DailySchedule.Tuesday;
            scheduler.Time = new DateTime(2024, 1, 1, 14, 30, 0);
            Assert.True(scheduler.HasChanged);
            // The main window's Save copies the schedule view model into the settings it sends.
            data.ScheduleInfo.Mode = scheduler.Mode;
            data.ScheduleInfo.Time = scheduler.Time;
            data.ScheduleInfo.WeekDaily = scheduler.WeeklyDay;
            _service.Ui.SaveUiData(data);

            // Waits until the saved mode comes back, then checks the day and the time of day. A
            // view model made from the saved settings again reports no change.
            var reloaded = new SchedulerVm(ServiceFixture.WaitFor(() => _service.Ui.GetDataSetting(), d => d.ScheduleInfo.Mode == ScheduleMode.Schedule).ScheduleInfo);
            Assert.Equal(DailySchedule.Tuesday, reloaded.WeeklyDay);
            // Only the time of day is compared, so the date given above does not matter.
            Assert.Equal(new TimeSpan(14, 30, 0), reloaded.Time.TimeOfDay);
            Assert.False(reloaded.HasChanged);
        }

        [Fact]
        public void ACustomProxySavedToTheServiceIsTheProxyUsedForDownloads()
        {
            SettingData data = _service.Ui.GetDataSetting();
            // The original proxy settings are kept so that the test can save them back at the end.
            ProxyInfo original = data.ProxyInfo;
            var proxy = new ProxyVm(data.ProxyInfo);
            Assert.False(proxy.EnableCustomSettings); // the system (IE) proxy by default

            proxy.Mode = ProxyMode.Custom;
            proxy.ProxyAddress = "127.0.0.1";
            proxy.Port = 3128;
            Assert.True(proxy.EnableCustomSettings);
            Assert.True(proxy.HasChanged);
            // A new ProxyInfo is built from the view model's mode, address, port and type before
            // it is saved.
            data.ProxyInfo = new ProxyInfo { Mode = proxy.Mode, ProxyAddress = proxy.ProxyAddress, Port = proxy.Port, Type = proxy.Type };
            _service.Ui.SaveUiData(data);

            ProxyInfo saved = ServiceFixture.WaitFor(() => _service.Ui.GetDataSetting(), d => d.ProxyInfo.Mode == ProxyMode.Custom).ProxyInfo;
            var reloaded = new ProxyVm(saved);
            Assert.Equal(3128, reloaded.Port);
            // Type is copied from the view model without being set in this test, and it comes back
            // as Http.
            Assert.Equal(ProxyType.Http, reloaded.Type);
            // GetWebProxy gives a WebProxy whose address combines the saved address and port with
            // the http scheme.
            var webProxy = (WebProxy)saved.GetWebProxy();
            Assert.Equal(new Uri("http://127.0.0.1:3128"), webProxy.Address);
            data.ProxyInfo = original; // the other tests reach the update server directly
            _service.Ui.SaveUiData(data);
        }

        [Fact]
        public void ServiceStatusEventsDriveTheStatusPanel()
        {
            var id = Guid.NewGuid();
            // The status view model is built from a plain list with no service involved, and later
            // events are matched to its item by AppId.
            var status = new InfoStatusVm(new List<ClientVersionInfo> { new ClientVersionInfo { AppId = id, Name = "DesignXpert", AvailableVersion = "2.0.0.0" } });
            var app = status.TreeListCollection.Single();

            status.OnServiceStatusEvent(id, ServiceStatus.DownloadStarted, null);
            Assert.True(app.IsDownloading);
            Assert.True(status.StatusPanelVisibilty);
            Assert.Equal("Downloading", status.ProgressStatus);

            // A failure clears the downloading flag, marks an error and hides the panel, and a
            // user message is shown in its place.
            status.OnServiceStatusEvent(id, ServiceStatus.DownloadFailed, null);
            Assert.False(app.IsDownloading);
            Assert.True(app.HasError);
            Assert.False(status.StatusPanelVisibilty);
            Assert.Equal("Download failed", status.UserMessage);
            Assert.True(status.UserMessageVisibility);

            // An event for an application the tray does not list changes nothing.
            status.OnServiceStatusEvent(Guid.NewGuid(), ServiceStatus.BuildStarted, "Installing");
            Assert.False(app.IsBuilding);
        }

        [Fact]
        public void TheEndOfEachStageIsAnnouncedToTheBindings()
        {
            var id = Guid.NewGuid();
            var status = new InfoStatusVm(new List<ClientVersionInfo> { new ClientVersionInfo { AppId = id, Name = "DesignXpert", AvailableVersion = "2.0.0.0" } });
            var app = status.TreeListCollection.Single();
            var changed = new List<string>();
            // Every PropertyChanged name is recorded, so the counts below show how often each flag
            // was announced.
            app.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Three stages are run in order, each started and then completed, for the one listed
            // application.
            foreach (var step in new[] { ServiceStatus.DownloadStarted, ServiceStatus.DownloadCompleted, ServiceStatus.BuildStarted,
                                         ServiceStatus.BuildCompleted, ServiceStatus.ConsumeStarted, ServiceStatus.ConsumeCompleted })
                status.OnServiceStatusEvent(id, step, null);

            // Each stage flag is announced twice over its start and completion events.
            Assert.Equal(2, changed.Count(name => name == "IsDownloading"));
            Assert.Equal(2, changed.Count(name => name == "IsBuilding"));
            Assert.Equal(2, changed.Count(name => name == "IsConsuming"));
        }
    }
}
