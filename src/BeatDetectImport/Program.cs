/*
 * Command-line entry point that takes an input file, an output file and an integer sensitivity,
 * checks them, runs BeatDetection and reports the outcome in a message box. The static constructor
 * configures log4net from BeatDetectImport.log.config next to the executable before Main runs.
 * Each failed check shows a message and returns without running detection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace BeatDetectImport
{
    class Program
    {
        static readonly ILog Log;

        static Program()
        {
            Log = LogManager.GetLogger(typeof(Program));
            string configFile = Path.GetDirectoryName( Application.ExecutablePath ) + "\\BeatDetectImport.log.config";
            XmlConfigurator.Configure(new FileInfo( configFile ));
        }

        static void Main(string[] args)
        {
            // Adds log4net's basic console configuration on top of the XML configuration from the
            // static constructor.
            BasicConfigurator.Configure();

            string argTxt = "BeatDetectImport\n\nNumber of arguments=" + args.Length + "\n\n";
            for(int i = 0; i < args.Length; i++) {
                argTxt += "  arg[" + i + "]=" + args[i] + "\n";
            }

            Log.Info("================================================================================");
            Log.Info(argTxt);
            Log.Info("================================================================================");

            // Arguments after the third are ignored.
            if( args.Length < 3) {
                MessageBox.Show("Error! Missing arguments!");
                return;
            }

            // Quotes are removed from the two paths only; the sensitivity text is parsed as given.
            string inFile = Utilities.RemoveQuotes(args[0]);
            string outFile = Utilities.RemoveQuotes(args[1]);

            int sensitivity;

            // Text such as "abc" is rejected here; BeatDetect later replaces any value of zero or
            // more with -40.
            if(!Int32.TryParse(args[2], out sensitivity)){
                MessageBox.Show("Error! Invalid argument!");
                return;
            }

            // Only the input path is checked; BeatDetect creates or overwrites the output file.
            if(!File.Exists(inFile)) {
                MessageBox.Show("Error! The input file: \n\n" + inFile + "\n\ndoesn't exist! Please specify another source file to import!");
                return;
            }

            BeatDetect bd = new BeatDetect(Log);

            if(bd.BeatDetection(inFile, outFile, sensitivity)) {
                MessageBox.Show("Beat Detection from:\n\n"+inFile+"\n\nto\n\n"+outFile+"\n\ncompleted.");
            } else {
                MessageBox.Show("Beat Detection encountered an error.  Check the BeatDetectImport.log in your APPDATA folder.");
            }
        }
    }
}
