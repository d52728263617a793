/*
 * Checks code shared by the pages without any UI. A 12-second CTimer is run in real time to check
 * alarms, pausing, resuming, resetting and the order of its events.
 * App.EnsureTimerDurationWithinLimits is checked for clamping, and CSettingsProperty for how it
 * turns text and numbers into typed values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Braletia.Tools.Settings;
using DebateTimer;
using Xunit;

namespace DebateTimer.Tests
{
    public class SharedCodeTests
    {
        [Fact]
        public void Timer_counts_down_on_the_master_clock_and_raises_each_alarm_once()
        {
            var timer = new CTimer("Speech", TimeSpan.FromSeconds(12));
            // One alarm at 10 seconds remaining fires about 2 seconds after the start.
            timer.Alarms.Add(new CTimerAlarm("10 seconds remain", TimeSpan.FromSeconds(10), eTimerNotificationType.Alarm, null));
            var events = new List<eCTimerEvent>();
            var alarms = new List<string>();
            // The timer raises its events away from the test thread, so the handler and the test's
            // checks use the same lock.
            timer.Events += (sender, e) =>
            {
                lock (events)
                {
                    events.Add(e.Event);
                    if (e.Event == eCTimerEvent.Alarm)
                        foreach (CTimerAlarm alarm in (CTimerAlarm[])e.Context) alarms.Add(alarm.Name);
                }
            };

            timer.Start();
            // Waits up to 6 seconds for the first alarm; by then between 9 and 10 seconds should
            // remain.
            SpinWait.SpinUntil(() => { lock (events) return alarms.Count > 0; }, 6000);
            Assert.InRange(timer.RemainingDuration.TotalSeconds, 9, 10);
            Assert.Equal(new[] { "10 seconds remain" }, alarms);
            Assert.Contains(eCTimerEvent.Tick, events);

            // While paused, the remaining time stays the same over 2.2 seconds.
            timer.Pause();
            TimeSpan held = timer.RemainingDuration;
            Thread.Sleep(2200);
            Assert.Equal(held, timer.RemainingDuration);
            Assert.Equal(eCTimerState.Paused, timer.State);

            // After resuming, the time counts down again, and the alarm already passed is not
            // raised a second time.
            timer.Resume();
            Thread.Sleep(2200);
            Assert.True(timer.RemainingDuration < held);
            Assert.Single(alarms);

            timer.Reset();
            Assert.Equal(TimeSpan.FromSeconds(12), timer.RemainingDuration);
            Assert.Equal(eCTimerState.NotStarted, timer.State);
            // Tick and Alarm events are left out, so only the control events are checked, each
            // once and in the order they were called.
            Assert.Equal(new[] { eCTimerEvent.Start, eCTimerEvent.Pause, eCTimerEvent.Resume, eCTimerEvent.Reset },
                events.FindAll(x => x != eCTimerEvent.Tick && x != eCTimerEvent.Alarm));
        }

        [Fact]
        public void Timer_durations_are_clamped_to_the_application_limits()
        {
            // Durations are clamped to between zero and 59:59. For example, 2 hours becomes 59:59,
            // -5 seconds becomes zero, and 4 minutes stays as it is. The CTimer constructor
            // applies the same clamp.
            Assert.Equal(new TimeSpan(0, 59, 59), App.EnsureTimerDurationWithinLimits(new TimeSpan(2, 0, 0)));
            Assert.Equal(TimeSpan.Zero, App.EnsureTimerDurationWithinLimits(TimeSpan.FromSeconds(-5)));
            Assert.Equal(new TimeSpan(0, 4, 0), App.EnsureTimerDurationWithinLimits(new TimeSpan(0, 4, 0)));
            Assert.Equal(new TimeSpan(0, 59, 59), new CTimer("Long", new TimeSpan(3, 0, 0)).Duration);
        }

        [Fact]
        public void Settings_property_reads_durations_and_enums_from_text()
        {
            // A TimeSpan accepts "hh:mm:ss" text. A number, or text made only of digits, counts as
            // milliseconds, so 240000 is 4 minutes and "1500" is 1.5 seconds.
            Assert.Equal(new TimeSpan(0, 4, 0), new CSettingsProperty("a", typeof(TimeSpan), "00:04:00").Value);
            Assert.Equal(TimeSpan.FromMilliseconds(240000), new CSettingsProperty("c", typeof(TimeSpan), 240000).Value);
            Assert.Equal(TimeSpan.FromMilliseconds(1500), new CSettingsProperty("b", typeof(TimeSpan), "1500").Value);
            // Enum names must match case exactly: "Poetry" parses, while "poetry" gives null.
            Assert.Equal(eSpeechType.Poetry, new CSettingsProperty("d", typeof(eSpeechType), "Poetry").Value);
            Assert.Null(new CSettingsProperty("e", typeof(eSpeechType), "poetry").Value);
            // A value that cannot be converted gives null, and Clone keeps that null.
            Assert.Null(new CSettingsProperty("g", typeof(System.Net.IPAddress), "no address").Clone().Value);
            Assert.Equal("00:04:00", new CSettingsProperty("f", typeof(TimeSpan), 240000).SerializeValue());
        }
    }
}
