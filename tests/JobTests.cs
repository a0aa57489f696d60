using System;
using System.IO;
using System.Linq;
using Crestron.Logos.SplusLibrary;
using Example;
using Xunit;

namespace Tests
{
    /// <summary>One host, refreshed once with a LiveCore that has preset 5 available, the master
    /// preset of screen 2 enabled and preset index 5 selected. A refresh takes about 5 s.</summary>
    public class RefreshedHost
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host;

        public RefreshedHost()
        {
            host = new Host(new[] { "4,1PSval", "1,1PSose", "5PSmet" }, output);
            RefreshOutput = Type("REFRESH_ALL");
        }

        public string RefreshOutput { get; }

        /// <summary>Types the lines and returns what they printed.</summary>
        public string Type(params string[] lines)
        {
            // The writer collects everything the host has printed, so only the text after this
            // mark belongs to these lines.
            int start = output.ToString().Length;
            foreach (string line in lines)
                host.Type(line);
            return output.ToString().Substring(start);
        }
    }

    public class JobTests : IClassFixture<RefreshedHost>
    {
        readonly RefreshedHost host;

        public JobTests(RefreshedHost host)
        {
            this.host = host;
        }

        internal static void InOrder(string output, params string[] expected)
        {
            // WriteLine ends each line with Environment.NewLine, so splitting on it gives the bare
            // lines compared below.
            string[] lines = output.Split(Environment.NewLine);
            int at = 0;
            foreach (string line in expected)
            {
                // The search starts just past the previous match, and a miss gives -1 + 1 = 0,
                // which fails the assert. For example, with lines a, b, c and expected a, c, at
                // becomes 1 and then 3.
                at = Array.IndexOf(lines, line, at) + 1;
                Assert.True(at > 0, $"Not found in order: {line}\n{output}");
            }
        }

        [Fact]
        public void RefreshReadsTheLiveCoreThenReportsReady()
        {
            string output = host.RefreshOutput;
            // The stored zero-based values come back one-based on the signals: PSmet 5 is expected
            // as preset feedback 6, screen index 1 as element 2, and preset index 4 as element 5.
            InOrder(output, new[] { "REFRESH_IN_PROGRESS_FB = 1", "MESSAGE_TXT[1] = Module Master presets initializing" }
                .Concat(new[] { @"TO_LIVECORE[1] = PSmet\n", @"TO_LIVECORE[1] = 0PSprf\n", "MAIN_MASTER_PRESET_FB = 6", @"TO_LIVECORE[1] = PSloa\n" })
                .Concat(new[] { @"TO_LIVECORE[1] = PSmet\n", @"TO_LIVECORE[1] = 1PSprf\n", "PREVIEW_MASTER_PRESET_FB = 6", @"TO_LIVECORE[1] = PSloa\n" })
                .Concat(new[] { @"TO_LIVECORE[1] = 1,PSose\n", "MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[2] = 1", @"TO_LIVECORE[1] = 7,PSose\n" })
                .Concat(new[] { @"TO_LIVECORE[1] = 0,PSval\n", @"TO_LIVECORE[1] = 4,PSval\n", "MASTER_PRESET_AVAILABLE_FB[5] = 1", @"TO_LIVECORE[1] = 143,PSval\n" })
                .Concat(new[] { "MESSAGE_TXT[1] = Module Master presets initialized", "NEXT_MODULE_REFRESH_OS = 1", "NEXT_MODULE_REFRESH_OS = 0", "REFRESH_IN_PROGRESS_FB = 0" })
                .ToArray());
            // Value outputs report only changes, so exactly one report means only the preset
            // stored as available changed from 0.
            Assert.Single(output.Split(Environment.NewLine), line => line.StartsWith("MASTER_PRESET_AVAILABLE_FB"));
            Assert.Single(output.Split(Environment.NewLine), line => line.StartsWith("MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB"));
        }

        [Fact]
        public void EnableSendsTheZeroBasedScreenAndRefusesOneBeyondTheCount()
        {
            // The count of 4 makes screen 3 valid, and it is sent zero-based as 2. Screen 5 lies
            // beyond the count.
            InOrder(host.Type("NB_SCREEN_AVAILABLE_FB 4", "MASTER_PRESET_FOR_SCREENX_ENABLE_PB 3"),
                @"TO_LIVECORE[1] = 2,1PSose\n", "MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[3] = 1");
            Assert.Equal("MESSAGE_TXT[1] = Screen not valid" + Environment.NewLine, host.Type("MASTER_PRESET_FOR_SCREENX_ENABLE_PB 5"));
        }

        [Fact]
        public void DisableClearsTheScreenStatus()
        {
            // The screen is enabled first so that disabling it is a real change and gets reported.
            host.Type("NB_SCREEN_AVAILABLE_FB 4", "MASTER_PRESET_FOR_SCREENX_ENABLE_PB 3");
            InOrder(host.Type("MASTER_PRESET_FOR_SCREENX_DISABLE_PB 3"),
                @"TO_LIVECORE[1] = 2,0PSose\n", "MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[3] = 0");
        }

        [Fact]
        public void MainPresetChainsPresetDestinationAndLoad()
        {
            InOrder(host.Type("NB_SCREEN_AVAILABLE_FB 1", "MAIN_MASTER_PRESET_SET 5"),
                @"TO_LIVECORE[1] = 4PSmet\n", @"TO_LIVECORE[1] = 0PSprf\n", "MAIN_MASTER_PRESET_FB = 5",
                @"TO_LIVECORE[1] = 1PSloa\n", "MASTER_PRESET_LOADING_FB = 1", "MASTER_PRESET_LOADING_FB = 0",
                @"TO_LIVECORE[1] = 0,0,PIpid\n0,1,PIpid\n0,0,PIwus\n0,1,PIwus\n", "MAIN_MASTER_PRESET_FB = 0");
            string refused = "MESSAGE_TXT[1] = Module Master presets not initialized OR asked preset not available" + Environment.NewLine;
            // Presets 0 and 145 are each refused with the same message.
            Assert.Equal(refused + refused, host.Type("MAIN_MASTER_PRESET_SET 0", "MAIN_MASTER_PRESET_SET 145"));
        }

        [Fact]
        public void PreviewPresetLoadsOnPreview()
        {
            InOrder(host.Type("PREVIEW_MASTER_PRESET_SET 7"),
                @"TO_LIVECORE[1] = 6PSmet\n", @"TO_LIVECORE[1] = 1PSprf\n", "PREVIEW_MASTER_PRESET_FB = 7",
                @"TO_LIVECORE[1] = 1PSloa\n", "PREVIEW_MASTER_PRESET_FB = 0");
        }

        [Fact]
        public void PreviewPresetWithTakeLoadsAndTakes()
        {
            string output = host.Type("PREVIEW_MASTER_PRESET_SET_TAKE 7");
            InOrder(output, @"TO_LIVECORE[1] = 6PSmet\n", @"TO_LIVECORE[1] = 1PSprf\n", "PREVIEW_MASTER_PRESET_FB = 7",
                @"TO_LIVECORE[1] = 1PSlot\n", "PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB[1] = 1",
                "PREVIEW_MASTER_PRESET_SET_TAKE_IN_PROGRESS_FB[1] = 0", "PREVIEW_MASTER_PRESET_FB = 0");
            // With take, PSlot replaces PSloa, so no plain load is ever sent.
            Assert.DoesNotContain("PSloa", output);
        }
    }

    public class UnrefreshedTests
    {
        [Fact]
        public void BeforeAnyRefreshNothingIsSent()
        {
            var output = new StringWriter();
            Host.Run(new[] { "4,1PSval" }, new StringReader("MASTER_PRESET_FOR_SCREENX_ENABLE_PB 1\nMASTER_PRESET_FOR_SCREENX_DISABLE_PB 1\n"
                + "MAIN_MASTER_PRESET_SET 5\nPREVIEW_MASTER_PRESET_SET 5\nPREVIEW_MASTER_PRESET_SET_TAKE 5\n"), output);
            string screen = "MESSAGE_TXT[1] = Module Master presets not initialized" + Environment.NewLine;
            string preset = "MESSAGE_TXT[1] = Module Master presets not initialized OR asked preset not available" + Environment.NewLine;
            Assert.Equal(screen + screen + preset + preset + preset, output.ToString());
        }

        [Fact]
        public void AReplyInTwoPiecesIsParsedOnceItsLineEnds()
        {
            var output = new StringWriter();
            var host = new Host(new string[0], output);
            BufferInput fromLiveCore = ((InOutArray<BufferInput>)host.Signal("FROM_LIVECORE"))[1];
            // With no CR LF yet, nothing is parsed and nothing is printed.
            fromLiveCore.Drive("PSose2,");
            Assert.Equal("", output.ToString());
            // This completes the first reply and adds a second one. Screen index 2 maps to element
            // 3 and preset index 0 to element 1.
            fromLiveCore.Drive("1\r\nPSval0,1\r\n");
            JobTests.InOrder(output.ToString(), "MASTER_PRESET_FOR_SCREENX_ENABLE_STATUT_FB[3] = 1", "MASTER_PRESET_AVAILABLE_FB[1] = 1");
        }
    }
}
