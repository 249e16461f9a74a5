/*
 * Runs BeatDetect.BeatDetection end to end: each test writes inputs into its own temporary
 * directory, calls it with an input path, an output path and a threshold, then checks the Boolean
 * result, the beat times written one per line, or the error text in the log under ApplicationData.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using log4net;
using log4net.Config;
using Xunit;

namespace BeatDetectImport.Tests
{
    public class BeatDetectTests : IDisposable
    {
        private readonly BeatDetect detect = new BeatDetect(LogManager.GetLogger(typeof(BeatDetectTests)));
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own GUID-named directory.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WritesOneBeatTimeALineAtTheClicks()
        {
            string input = Path.Combine(dir, "clicks.wav");
            string output = Path.Combine(dir, "beats.txt");
            WriteClickTrack(input);

            // 0 stands for aubiotrack's -40 dB silence threshold: at 0 dB it would find no beat
            Assert.True(detect.BeatDetection(input, output, 0));

            // Invariant parsing means the output must use a dot decimal separator whatever the
            // locale.
            double[] beats = File.ReadAllLines(output).Select(l => double.Parse(l, CultureInfo.InvariantCulture)).ToArray();
            // Eight seconds hold sixteen clicks; five detected beats suffice.
            Assert.True(beats.Length >= 5);
            for(int i = 0; i < beats.Length; i++) {
                // each beat lies within 50 ms of a click, the clicks half a second apart
                Assert.True(Math.Abs(beats[i] * 2 - Math.Round(beats[i] * 2)) < 0.1, "beat at " + beats[i]);
                Assert.True(i == 0 || beats[i] > beats[i - 1]);
            }
        }

        [Fact]
        public void FailsOnInputAubiotrackCannotRead()
        {
            // Text content under a .wav name makes the failure come from decoding, not from a
            // missing file.
            Assert.False(detect.BeatDetection(WriteTextAsWav(), Path.Combine(dir, "beats.txt"), -40));
        }

        [Fact]
        public void LogsTheErrorsToBeatDetectImportLogInApplicationData()
        {
            // Loads the log4net configuration beside the test assembly so the error reaches the
            // log file.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BeatDetectImport.log.config")));
            string input = WriteTextAsWav();

            detect.BeatDetection(input, Path.Combine(dir, "beats.txt"), -40);

            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BeatDetectImport.log");
            // ReadWrite sharing lets the read succeed while another handle keeps the file open for
            // writing.
            using(StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
                Assert.Contains("BeatDetectImport: Error received!  - Error: could not open input file " + input, reader.ReadToEnd());
            }
        }

        [Fact]
        public void FailsWhenOutputCannotBeOpened()
        {
            // The missing subdirectory is never created, so the output cannot be opened.
            Assert.False(detect.BeatDetection("clicks.wav", Path.Combine(dir, "missing", "beats.txt"), -40));
        }

        private string WriteTextAsWav()
        {
            string path = Path.Combine(dir, "text.wav");
            File.WriteAllText(path, "no audio");
            return path;
        }

        private static void WriteClickTrack(string path)
        {
            const int rate = 44100, samples = rate * 8;
            using(BinaryWriter w = new BinaryWriter(File.Create(path))) {
                w.Write("RIFF".ToCharArray());
                // RIFF size: 36 header bytes after this field plus two data bytes per sample.
                w.Write(36 + samples * 2);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(rate);
                w.Write(rate * 2);
                w.Write((short)2);
                w.Write((short)16);
                w.Write("data".ToCharArray());
                w.Write(samples * 2);
                // Each click spans 88 of every 22050 samples, flipping sign every 22 samples,
                // roughly 1 kHz.
                for(int i = 0; i < samples; i++) {
                    // a 2 ms square-wave click every half second
                    w.Write((short)(i % (rate / 2) < 88 ? (i / 22 % 2 == 0 ? 20000 : -20000) : 0));
                }
            }
        }
    }
}
