/*
 * Builds the usage tracker once for both tests as a class fixture. The fixture points
 * XDG_CONFIG_HOME at a fresh temp folder, so persisted XML files land under it. It starts an
 * HttpListener whose background thread queues each posted body into Posts, then initializes
 * logging and the tracker factory before creating the tracker. Each test sets the participation
 * state, tracks events and calls Stop to persist them, then starts sending and reads Posts with
 * timeouts. Dispose closes the listener, restores or removes the participation-state registry
 * value and deletes the temp folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading;
using JalreTix;
using JalreTix.Analytics;
using JalreTix.Analytics.interfaces;
using Microsoft.Win32;
using Xunit;
using State = JalreTix.Consts.Analytics.ParticipationState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalreTix.Tests
{
    /// <summary>
    /// Starts the tracker as the desktop does (logging back end, factory, SetInstanceWithProxy),
    /// with the user's application-data folder in a temp folder and the collecting server's
    /// stand-in on 127.0.0.1 at the URL of App.config.
    /// </summary>
    public class UsageTrackerFixture : IDisposable
    {
        const string Key = @"SOFTWARE\Solbetia\Solbetia DesignXpert\UsageTracking";
        /// <summary>
        /// Captured when the fixture is built, before any test changes it; it is null when the key
        /// or the value is absent.
        /// </summary>
        readonly object _savedState = Registry.CurrentUser.OpenSubKey(Key)?.GetValue("ParticipationState");
        readonly string _home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// A BlockingCollection lets the tests wait for a post with TryTake and a timeout instead
        /// of sleeping.
        /// </summary>
        public readonly BlockingCollection<string> Posts = new BlockingCollection<string>();
        public readonly IUsageTracker Tracker;
        /// <summary>
        /// The folder where the tests look for the tracker's persisted XML files, under the temp
        /// home.
        /// </summary>
        public string Repository { get { return Path.Combine(_home, "Solbetia", "DesignXpert", "UsageTracking"); } }

        public UsageTrackerFixture()
        {
            // Must be set before the tracker is created below, for its files to land under _home.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _home);
            // The listener only receives posts whose URL falls under this prefix.
            _listener.Prefixes.Add("http://127.0.0.1:18054/usage/");
            _listener.Start();
            // A background thread does not keep the test process alive once the tests end.
            new Thread(Serve) { IsBackground = true }.Start();

            // Logging is set up first, and the factory is registered before SetInstanceWithProxy
            // creates the tracker.
            ElterixLogger.InitManager(new RecordingLoggerFactory());
            UsageTrackerFactory.SetFactory(new UsageTrackerDefaultFactory());
            Tracker = UsageTracker.SetInstanceWithProxy(new WebProxy());
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext blocks; closing the listener in Dispose makes it throw one of these
                // two exceptions, which ends the thread.
                try { context = _listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                    Posts.Add(reader.ReadToEnd());
                // Closing the response without setting a status sends the default 200.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
            // If no state existed before the tests, the whole key is removed; otherwise the saved
            // value is written back.
            if (_savedState == null) Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            else using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key)) key.SetValue("ParticipationState", _savedState);
            Directory.Delete(_home, true);
        }
    }

    public class UsageTrackerTests : IClassFixture<UsageTrackerFixture>
    {
        readonly UsageTrackerFixture _fixture;
        public UsageTrackerTests(UsageTrackerFixture fixture) { _fixture = fixture; }

        [Fact]
        public void TrackedEventsArePersistedAtStopAndSentToTheServer()
        {
            IUsageTracker tracker = _fixture.Tracker;
            tracker.SetParticipationState(State.Anonymous);
            tracker.TrackOneTimeEvent(Consts.Analytics.Category.Export, Consts.Analytics.Event.ExportProjectToXML);
            string id = tracker.TrackEventStart(Consts.Analytics.Category.Project, Consts.Analytics.Event.NewProject);
            tracker.TrackEventStop(Consts.Analytics.Category.Project, Consts.Analytics.Event.NewProject, id, true);
            // Stop persists the tracked events as a single XML file, which the assertions below
            // read.
            tracker.Stop();

            string file = Assert.Single(Directory.GetFiles(_fixture.Repository, "*.xml"));
            string xml = File.ReadAllText(file);
            Assert.Contains("<TrackEventValueInfo", xml);
            Assert.Contains("Name=\"Export project to XML\"", xml);
            Assert.Contains("<TrackEventPeriodInfo", xml);

            tracker.StartSendingUsageTrackingData();
            string events, stop;
            // Two posts are expected in order, first the events and then the stop, each within 20
            // seconds.
            Assert.True(_fixture.Posts.TryTake(out events, 20000));
            Assert.True(_fixture.Posts.TryTake(out stop, 20000));
            Assert.Contains("\"type\":\"startApp\"", events);
            Assert.Contains("\"type\":\"eventValue\",\"session\":", events);
            Assert.Contains("\"name\":\"Export project to XML\"", events);
            Assert.Contains("\"type\":\"eventPeriod\"", events);
            Assert.Contains("\"name\":\"New project\"", events);
            Assert.Contains("\"type\":\"stopApp\"", stop);
            // Polls up to 5 seconds for the tracker to delete the file after a successful send.
            for (int i = 0; i < 50 && File.Exists(file); i++) Thread.Sleep(100);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void OptedOutUserRecordsAndSendsNothing()
        {
            IUsageTracker tracker = _fixture.Tracker;
            tracker.SetParticipationState(State.Anonymous);
            tracker.TrackOneTimeEvent(Consts.Analytics.Category.Export, "Before opting out");
            // Events tracked after switching Off are left out of the persisted file.
            tracker.SetParticipationState(State.Off);
            tracker.TrackOneTimeEvent(Consts.Analytics.Category.Export, "After opting out");
            tracker.Stop();

            string file = Assert.Single(Directory.GetFiles(_fixture.Repository, "*.xml"));
            Assert.Contains("Before opting out", File.ReadAllText(file));
            Assert.DoesNotContain("After opting out", File.ReadAllText(file));
            Assert.False(tracker.IsUsageTrackerEnabled());

            tracker.StartSendingUsageTrackingData();
            string post;
            // With participation Off, nothing is posted within 3 seconds, and the file stays in
            // place.
            Assert.False(_fixture.Posts.TryTake(out post, 3000));
            Assert.True(File.Exists(file));
            // The tests share the fixture's repository, so this file is removed for Assert.Single
            // to see only the next test's own file.
            File.Delete(file);
        }
    }
}
