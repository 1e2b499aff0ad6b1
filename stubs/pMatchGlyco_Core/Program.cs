// Stand-in for pMatchGlyco_Core.exe, the engine that the Run button starts. It builds no library
// and searches nothing: it reads the parameter file that SaveParameters wrote and reports the
// tasks it names, so that Run can go through. The real engine takes its place in the output folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace pMatchGlyco_Core
{
    class Program
    {
        static int Main()
        {
            // redirectCMD writes the parameter file path as the first line of standard input and
            // drops the first line of output, so the path is echoed back first.
            string paramFile = (Console.ReadLine() ?? "").Trim();
            Console.WriteLine(paramFile);

            Dictionary<string, string> param = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines(paramFile))
                {
                    string tmpLine = line.Trim();
                    int index = tmpLine.IndexOf('=');
                    if (tmpLine.Length == 0 || tmpLine.StartsWith("[") || index == -1)
                        continue;
                    param[tmpLine.Substring(0, index).Trim()] = tmpLine.Substring(index + 1).Trim();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Cannot read the parameter file \"" + paramFile + "\": " + ex.Message);
                return 1;
            }

            if (Value(param, "construction") == "yes")
            {
                Console.WriteLine("Constructing " + Value(param, "output_speclib_filename") + " from "
                    + Value(param, "identification_number") + " identification file(s) and "
                    + Value(param, "library_dataset_number") + " spectra file(s)");
            }
            if (Value(param, "search") == "yes")
            {
                Console.WriteLine("Searching " + Value(param, "query_dataset_number") + " spectra file(s) against "
                    + Value(param, "input_speclib_filename") + " into " + Value(param, "output_result_filename"));
            }
            Console.WriteLine("Finish");
            return 0;
        }

        static string Value(Dictionary<string, string> param, string key)
        {
            string value;
            return param.TryGetValue(key, out value) ? value : "";
        }
    }
}
