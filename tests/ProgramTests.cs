using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace ECU_INTERFACE.Tests
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The page must be exactly this string; a near match with extra text does not shut the
        /// program down.
        /// </summary>
        private const string Token = "REMOTE_CONTROL_TOKEN_PLACEHOLDER";
        /// <summary>
        /// Each test gets a fresh HOME, so a language saved in one test never reaches another.
        /// </summary>
        private readonly string ev = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public void Dispose()
        {
            if (Directory.Exists(ev))
            {
                Directory.Delete(ev, true);
            }
        }

        /* The built ECU_INTERFACE.exe under mono, as a user starts it, in a new HOME, through http_proxy at the given port. */
        private Process Baslat(int vekil_portu, params string[] args)
        {
            ProcessStartInfo bilgi = new ProcessStartInfo("mono", "ECU_INTERFACE.exe " + string.Join(" ", args));
            bilgi.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            bilgi.UseShellExecute = false;
            bilgi.RedirectStandardOutput = true;
            bilgi.StandardOutputEncoding = Encoding.UTF8;
            bilgi.EnvironmentVariables["HOME"] = ev;
            // Turkish and Cyrillic texts need UTF-8 output to match the UTF-8 decoding set above.
            bilgi.EnvironmentVariables["LANG"] = "C.UTF-8";
            // The program reaches the vendor's site through this proxy port, so the test decides
            // whether that site answers.
            bilgi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + vekil_portu;
            return Process.Start(bilgi);
        }

        private int Calistir(int vekil_portu, out string cikti, params string[] args)
        {
            using (Process program = Baslat(vekil_portu, args))
            {
                // All output is read before WaitForExit, because a full pipe would block the child
                // and the wait would never end.
                cikti = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                return program.ExitCode;
            }
        }

        private static int BosPort()
        {
            // The port is released at once, so nothing listens on it and the site counts as
            // unreachable.
            TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();
            return port;
        }

        /* Stands for the vendor's site behind the proxy: one HTTP response with the given page per connection. */
        private int SiteIleCalistir(string sayfa, out string cikti)
        {
            TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            new Thread(() =>
            {
                // Stopping the listener in the finally below makes AcceptTcpClient throw, which
                // ends this thread.
                try
                {
                    while (true)
                    {
                        using (TcpClient baglanti = dinleyici.AcceptTcpClient())
                        {
                            NetworkStream akis = baglanti.GetStream();
                            StreamReader okuyucu = new StreamReader(akis);
                            while (okuyucu.ReadLine() != "") { }
                            // Content-Length counts characters, which equals bytes only for ASCII
                            // pages.
                            byte[] cevap = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + sayfa.Length + "\r\nConnection: close\r\n\r\n" + sayfa);
                            akis.Write(cevap, 0, cevap.Length);
                        }
                    }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            try
            {
                return Calistir(((IPEndPoint)dinleyici.LocalEndpoint).Port, out cikti);
            }
            finally
            {
                dinleyici.Stop();
            }
        }

        [Fact]
        public void Secilen_dil_kaydedilir_ve_metinleri_gosterilir()
        {
            string cikti;
            Assert.Equal(0, Calistir(BosPort(), out cikti, "2"));
            // The leading newline makes entry 0 come after the "Opened remotely" line.
            Assert.Contains("\n0\tView Parameters\n", cikti);

            // With no argument, the language saved by the previous run in this HOME is used.
            Calistir(BosPort(), out cikti);
            Assert.Contains("\n0\tView Parameters\n", cikti);
            Assert.DoesNotContain("Parametre izle", cikti);

            /* The reader leaves after the first line, as with "| head -1": the choice is kept all the same. */
            using (Process program = Baslat(BosPort(), "3"))
            {
                program.StandardOutput.ReadLine();
                program.StandardOutput.Close();
                program.WaitForExit();
            }
            Calistir(BosPort(), out cikti);
            Assert.Contains("\n0\tНаблюдать параметры\n", cikti);
        }

        [Fact]
        public void Kayitsiz_ya_da_gecersiz_dil_Turkce_okunur()
        {
            string cikti;
            Calistir(BosPort(), out cikti);
            Assert.Contains("\n0\tParametre izle\n", cikti);

            Calistir(BosPort(), out cikti, "9");
            Assert.Contains("\n0\tParametre izle\n", cikti);
            Assert.Contains("\n490\tOBD Ayarları EKÜ'ye Yükleniyor...", cikti);
            // Entry 139 has no Turkish text, so it is never printed.
            Assert.DoesNotContain("\n139\t", cikti);

            Calistir(BosPort(), out cikti, "-1");
            Assert.Contains("\n0\tParametre izle\n", cikti);
        }

        [Fact]
        public void Site_ulasilamazsa_program_kapanmaz_ve_uzaktan_acilmadi_der()
        {
            string cikti;
            Assert.Equal(0, Calistir(BosPort(), out cikti, "2"));
            Assert.StartsWith("Opened remotely by the vendor: no\n", cikti);
            Assert.DoesNotContain("shut", cikti);
        }

        [Fact]
        public void Site_token_verirse_program_uzaktan_kapatilir()
        {
            string cikti;
            Assert.Equal(1, SiteIleCalistir(Token, out cikti));
            Assert.Equal("The vendor has shut this program down remotely.\n", cikti);
        }

        [Fact]
        public void Site_baska_sayfa_verirse_program_calisir_ve_uzaktan_acilmadi_der()
        {
            string cikti;
            Assert.Equal(0, SiteIleCalistir("REMOTE_CONTROL_TOKEN_PLACEHOLDEX and more", out cikti));
            Assert.StartsWith("Opened remotely by the vendor: no\n0\tParametre izle\n", cikti);
        }
    }
}
