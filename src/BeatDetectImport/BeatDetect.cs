/*
 * Runs the external aubiotrack.exe on an input file and writes each non-empty line it prints to
 * standard output into an output file, counting those lines as beats. BeatDetection opens the
 * writer, starts the process with both streams redirected and waits for it to exit. Two event
 * handlers share the writer, count and retVal fields with it. Any non-empty line on standard error
 * turns the result false.
 */
using System;
using System.Diagnostics;
using System.IO;
using log4net;

namespace BeatDetectImport
{
    public class BeatDetect
    {
        private ILog Log;
        private int count;
        private StreamWriter writer;
        private bool retVal;

        public BeatDetect(ILog log)
        {
            Log = log;
        }

        public bool BeatDetection(string inFile, string outFile, int sensitivity)
        {
            Log.Info("BeatDetection: Starting");

            // Zero or any positive value is replaced, so 5 becomes "-s -40"; negative values pass
            // through unchanged.
            if(sensitivity >= 0) {
                sensitivity = -40;
            }

            try {
                // The false argument overwrites an existing output file rather than appending to
                // it.
                writer = new StreamWriter(outFile, false);
            } catch(Exception ex) {
                Log.Error("BeatDetectImport Output File Open Exception: ", ex);
                return false;
            }

            Process myProcess = new Process {
                StartInfo = {
                    FileName = "aubiotrack.exe",
                    Arguments = " -i \"" + inFile + "\" -s " + sensitivity.ToString(),
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                }
            };

            myProcess.ErrorDataReceived += new DataReceivedEventHandler(worker_ErrorDataReceived);
            myProcess.OutputDataReceived += new DataReceivedEventHandler(worker_OutputDataReceived);

            // Set before Start because the error handler may clear it while the process runs.
            retVal = true;

            myProcess.Start();
            myProcess.BeginErrorReadLine();
            myProcess.BeginOutputReadLine();

            // Blocks with no timeout until aubiotrack.exe exits.
            myProcess.WaitForExit();

            if(writer != null) {
                writer.Close();
            }

            Log.InfoFormat("BeatDetectImport found {0} beats", count);

            Log.Info("BeatDetection: Done");

            return retVal;
        }

        private void worker_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if(!string.IsNullOrEmpty(e.Data)) {
                Log.Info("BeatDetectImport: Error received!  - " + e.Data);
                // One error line is enough to report failure, even if beats were also written.
                retVal = false;
            }
        }

        private void worker_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if(!string.IsNullOrEmpty(e.Data)) {
                // Each non-empty output line is written as is and counted as one beat.
                writer.WriteLine(e.Data);
                count++;
            }
        }

    }
}
