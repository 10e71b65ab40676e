/*
 * Tests the device-side models and sessions one at a time against the devices that answer at
 * loopback addresses. These are the search model, the file upload sessions, the telnet client and
 * its batch runner, the video node, the web volume calls, and the ID, MAC, IP and P2P generators.
 * xUnit creates a new instance for every test, so the constructor runs Lab.Init before each one.
 * Results are checked through return values, events and the request lines in Lab.Log.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeTro.Model;
using VELRIDEX.Common;
using Xunit;

namespace AutoConfigTool.Tests
{
    public class DeviceTests
    {
        public DeviceTests() { Lab.Init(); }

        [Fact]
        public void DeviceInfoModel_lists_the_found_devices_and_counts_their_finds()
        {
            DeviceInfoModel model = DeviceInfoModel.Instance;
            model.StartSearch();
            Assert.Equal(1, model.Update());
            // find_count is read between two searches so the test can check that the second search
            // raises it by exactly one.
            int before = model.Info("T-IPC-3").find_count;
            model.StartSearch();
            model.Update();

            System.Data.DataRow row = model.DeviceRow("T-NVR-1");
            Assert.Equal("127.0.0.41", row["aszIP"]);
            Assert.Equal("QV_NVR", row["aszDevMDL"]);
            Assert.Equal("在线", row["Status"]);
            Assert.Equal(before + 1, model.Info("T-IPC-3").find_count);
            // An unknown ID gives an info with find_count 0 instead of throwing.
            Assert.Equal(0, model.Info("no-such-id").find_count);
        }

        /// <summary>
        /// progress subscribes to the session's Progress event, runs start, and waits up to 10
        /// seconds for a call where total equals step. It returns the last (total, step) pair and
        /// the number of calls. A failure reported as 0 and 0 also satisfies total == step, so it
        /// ends the wait as well.
        /// </summary>
        static void progress(FileSession session, Action start, out int[] last, out int calls)
        {
            int[] seen = null;
            int count = 0;
            ManualResetEvent done = new ManualResetEvent(false);
            session.Progress += (id, total, step) =>
            {
                Assert.Equal("T-IPC-3", id);
                seen = new[] { total, step };
                count++;
                if (total == step) done.Set();
            };
            start();
            Assert.True(done.WaitOne(10000));
            last = seen;
            calls = count;
        }

        [Fact]
        public void UpgradeSession_posts_the_file_with_progress_and_reports_a_failure_as_total_0()
        {
            string file = Path.Combine(Lab.Folder, "firmware.bin");
            File.WriteAllBytes(file, new byte[300 * 1024]);
            UpgradeSession upgrade = new UpgradeSession { ID = "T-IPC-3" };
            int[] last;
            int calls;
            progress(upgrade, () => upgrade.Upgrade("127.0.0.33", file), out last, out calls);
            // A 300 KiB upload ends with total and step both 307200, and more than one progress
            // call shows that progress is reported along the way.
            Assert.Equal(new[] { 300 * 1024, 300 * 1024 }, last);
            Assert.True(calls > 1);
            Assert.Contains("127.0.0.33 HTTP POST /web/cgi-bin/hi3510/upgrade.cgi (" , Lab.Log);

            RestoreSession restore = new RestoreSession { ID = "T-IPC-3" };
            // A file that does not exist makes the restore fail, and the failure is reported as
            // the pair 0, 0.
            progress(restore, () => restore.Restore("127.0.0.33", Path.Combine(Lab.Folder, "missing.bin")), out last, out calls);
            Assert.Equal(new[] { 0, 0 }, last);
        }

        [Fact]
        public void QVTelnet_logs_in_and_reads_each_reply_up_to_the_prompt()
        {
            QVTelnet telnet = new QVTelnet("127.0.0.151");
            // Each read waits for the given word, or for the timeout in seconds.
            Assert.Contains("login:", telnet.recvDataWaitWord("login:", 3));
            telnet.sendData("root");
            Assert.Contains("password:", telnet.recvDataWaitWord("password:", 3));
            telnet.sendData("secret");
            telnet.recvDataWaitWord("#", 3);
            telnet.sendData("ls /");
            Assert.Contains("ls /", telnet.recvDataWaitWord("#", 3));
            // A word that never comes ends at the timeout with what did arrive.
            DateTime start = DateTime.Now;
            Assert.Equal("", telnet.recvDataWaitWord("never", 1));
            Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(1));
        }

        [Fact]
        public void QVTelnetCmd_runs_its_batch_and_reports_each_reply()
        {
            // Two queued commands give two Message calls before Finish. The last command, reboot,
            // is still sent and logged.
            QVTelnetCmd cmd = new QVTelnetCmd { IP = "127.0.0.152" };
            var replies = new System.Collections.Generic.List<string>();
            ManualResetEvent finished = new ManualResetEvent(false);
            cmd.Message += msg => replies.Add(msg);
            cmd.Finish += msg => finished.Set();
            cmd.Add("echo one");
            cmd.Add("reboot");
            cmd.Execute();
            Assert.True(finished.WaitOne(20000));
            Assert.Equal(2, replies.Count);
            Assert.Contains("reboot", replies[1]);
            Assert.Contains("127.0.0.152 TELNET reboot", Lab.Log);
        }

        [Fact]
        public void LordeTroNode_streams_frames_until_stopped()
        {
            LordeTroNode node = new LordeTroNode();
            // Login must return 0 for the address before streaming starts.
            Assert.Equal(0, node.Login("127.0.0.41"));
            int frames = 0;
            node.OnVideoStream += (data, length, timestamp) => Interlocked.Increment(ref frames);
            node.Start("127.0.0.41");
            // After Stop, the count must not change over the next 200 ms, so no frame callback is
            // still arriving. Interlocked keeps the count exact while callbacks run on another
            // thread.
            Thread.Sleep(400);
            node.Stop();
            int seen = frames;
            Thread.Sleep(200);
            Assert.True(seen > 2);
            Assert.Equal(seen, frames);
            // Started again on the same address, it streams again.
            node.Start("127.0.0.41");
            Thread.Sleep(400);
            node.Stop();
            Assert.True(frames > seen);
        }

        [Fact]
        public void IPCWebModel_reads_back_the_volumes_it_set()
        {
            // The log check expects the password base64-encoded and then URL-escaped: admin
            // becomes YWRtaW4=, and = becomes %3D.
            IPCWebModel.SetUserName("admin");
            IPCWebModel.SetPassword("admin");
            IPCWebModel.SetAudioInVolume("127.0.0.37", 7);
            IPCWebModel.SetAudioOutVolume("127.0.0.37", 3);
            Assert.Equal(7, IPCWebModel.GetAudioInVolume("127.0.0.37"));
            Assert.Equal(3, IPCWebModel.GetAudioOutVolume("127.0.0.37"));
            Assert.Contains("-checkname=admin&-checkpasswd=YWRtaW4%3D", Lab.Log);
        }

        [Fact]
        public void DevIDModel_cuts_the_vendor_pads_the_number_and_counts_up()
        {
            // The vendor is cut to 20 characters, then the date and the serial padded to SNLength
            // follow: 98 with length 4 gives 0098. With SNLength 20 the parts add up to 20 + 8 +
            // 20 = 48 characters, but the ID is capped at 32.
            DevIDModel ids = new DevIDModel { SN = 98, SNLength = 4 };
            ids.Vendor = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string date = DateTime.Now.ToString("yyyyMMdd");
            Assert.Equal("ABCDEFGHIJKLMNOPQRST" + date + "0098", ids.NextID());
            Assert.Equal("ABCDEFGHIJKLMNOPQRST" + date + "0099", ids.NextID());
            ids.SNLength = 20;
            Assert.Equal(32, ids.NextID().Length);
        }

        [Fact]
        public void MacModel_carries_into_the_next_byte_and_IPModel_wraps_at_the_end()
        {
            // NextVal returns the current value and then adds one with carry: 68:FF:FF is returned
            // first and 69:00:00 next. All FF wraps around to all zeros.
            MacModel mac = new MacModel { Mac = "00:19:21:68:FF:FF" };
            Assert.Equal("00:19:21:68:FF:FF", mac.NextVal());
            Assert.Equal("00:19:21:69:00:00", mac.NextVal());
            mac.Mac = "FF:FF:FF:FF:FF:FF";
            mac.NextVal();
            Assert.Equal("00:00:00:00:00:00", mac.NextVal());

            IPModel ip = new IPModel();
            ip.SetBegin("127.0.0.254");
            ip.SetEnd("127.0.1.0");
            Assert.Equal(new[] { "127.0.0.254", "127.0.0.255", "127.0.1.0", "127.0.0.254" },
                Enumerable.Range(0, 4).Select(i => ip.NextVal()));
        }

        [Fact]
        public void P2PVendor_reads_the_vendors_and_the_ID_file()
        {
            // NoP2P is a key in Vendors, and an unknown transport name falls back to that same
            // entry.
            Assert.Contains(P2PVendor.NoP2P(), P2PVendor.Vendors.Keys);
            P2PVendor scc = P2PVendor.ByVendorName("SCC");
            Assert.Equal("scc_tran", scc.tran_name);
            Assert.Equal("p2p.example.com", scc.server);
            Assert.Equal("pw07", P2PVendor.IDs["SCC0000007"]);
            Assert.Same(scc, P2PVendor.ByTranName("scc_tran"));
            Assert.Same(P2PVendor.Vendors[P2PVendor.NoP2P()], P2PVendor.ByTranName("unknown_tran"));
        }
    }
}
